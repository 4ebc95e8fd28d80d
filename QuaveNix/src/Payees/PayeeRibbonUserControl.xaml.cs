using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuaveNix.Payees
{
    /// <summary>
    /// The ribbon of the payee windows; its buttons run the commands of the window it sits in.
    /// </summary>
    public partial class PayeeRibbonUserControl : UserControl
    {
        public PayeeRibbonUserControl()
        {
            InitializeComponent();
        }

        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            Grid firstChild = VisualTreeHelper.GetChild(sender as DependencyObject, 0) as Grid;
            if (firstChild != null)
            {
                firstChild.RowDefinitions[0].Height = new GridLength(0);
            }
        }
    }
}
