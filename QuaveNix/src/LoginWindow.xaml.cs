using System.Linq;
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix
{
    /// <summary>
    /// Asks for a user of the Users table when the database is secured, and keeps the user in
    /// Globals.User.
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A database that is not secured needs no login: true without showing the window.
        /// </summary>
        public bool? ShowDialogIfSecure()
        {
            if (QuaveNixContext.CheckIfSecurityIsEnabled(Settings.DatabaseName) == false)
            {
                return true;
            }
            return ShowDialog();
        }

        private void loginButton_Click(object sender, RoutedEventArgs e)
        {
            string userName = userNameTextBox.Text;
            string password = passwordBox.Password;
            using (var context = new QuaveNixContext())
            {
                var user = context.Users.FirstOrDefault(u => u.UserName == userName && u.UserPassword == password);
                if (user == null)
                {
                    MessageBox.Show(this, "The user name or password is not correct.");
                    return;
                }
                Globals.User = user;
            }
            DialogResult = true;
        }
    }
}
