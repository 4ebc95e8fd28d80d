/*
 * Takes a license key from the user; a key that validates is saved and the window closes,
 * otherwise the window stays open with no message.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Licensing
{
    /// <summary>
    /// Interaction logic for LicenseWindow.xaml
    /// </summary>
    public partial class LicenseWindow : Window
    {
        public LicenseWindow()
        {
            InitializeComponent();
        }

        private void validateButton_Click(object sender, RoutedEventArgs e)
        {
            var license = LicenseManager.ValidateLicense(licenseKeyTextBox.Text);

            if (license != null)
            {
                LicenseManager.SaveLicense(license);
                this.Close();
            }
        }
    }
}
