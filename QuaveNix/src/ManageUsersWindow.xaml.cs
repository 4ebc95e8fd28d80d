/*
 * Lists user records from an Entity Framework context for editing and hides the ribbon menu from a
 * logged-in user whose IsAdmin is not "Y". The constructor finds the view source and starts an
 * asynchronous load. When the load finishes, the UI thread binds the view either to the context's
 * tracked local collection or to a one-record list. The Save, Cancel, Delete and Add buttons all
 * act on the same context. Closing saves first and then keeps the window open if no admin row
 * remains.
 */
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Threading.Tasks;

namespace QuaveNix
{
    /// <summary>
    /// Interaction logic for ManageUsersWindow.xaml
    /// </summary>
    public partial class ManageUsersWindow : Window
    {
        internal QuaveNix.Data.QuaveNixContext context;

        public ManageUsersWindow()
        {
            InitializeComponent();

            this.DataContext = this;

            // The view source has to be assigned before LoadContext, because the load's dispatched
            // callback writes to it.
            usersViewSource = (CollectionViewSource)FindResource("usersViewSource");
            LoadContext();

            // A null Globals.User is treated like an admin, and "y" counts the same as "Y".
            if (Globals.User != null && !string.Equals(Globals.User.IsAdmin, "Y", StringComparison.CurrentCultureIgnoreCase))
            {
                ribbonMenu.Visibility = Visibility.Collapsed;
            }
        }

        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            if ((sender as System.Windows.Controls.Ribbon.Ribbon).Visibility == Visibility.Visible)
            {
                // The ribbon template's first visual child is expected to be a Grid; if it is
                // anything else, nothing is resized.
                var grid = System.Windows.Media.VisualTreeHelper.GetChild(sender as DependencyObject, 0) as System.Windows.Controls.Grid;
                if (grid != null)
                {
                    grid.RowDefinitions[0].Height = new GridLength(0);
                }
            }
        }
        public QuaveNix.Data.User LoggedInUser => Globals.User;
 
        private void LoadContext()
        {
            // The context is built here and loaded off the UI thread. The view source is set through
            // the Dispatcher because it belongs to the window.
            context = new QuaveNix.Data.QuaveNixContext();
            // If the background load throws, an OnlyOnFaulted continuation shows the innermost
            // exception's message on the UI thread.
            Task.Run(() =>
            {

                // Load runs the query and fills context.Users.Local with the tracked entities.
                context.Users.Load();

                this.Dispatcher.Invoke(() =>
                {

                    if (Globals.User != null && !string.Equals(Globals.User.IsAdmin , "Y", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Non-admins get a separate list holding only the record whose
                        // RecordNumber matches their own.
                        usersViewSource.Source = context.Users.Where(u => u.RecordNumber == Globals.User.RecordNumber).ToList();

                    }
                    else
                        usersViewSource.Source = context.Users.Local;

                });

            }).ContinueWith(t => this.Dispatcher.Invoke(() => MessageBox.Show(t.Exception.GetBaseException().Message, "Error", MessageBoxButton.OK)), TaskContinuationOptions.OnlyOnFaulted);
        }
        public System.Windows.Data.CollectionViewSource usersViewSource { get; set; }

        protected virtual void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The save runs before the admin check, so the query below sees stored rows, and it
            // runs even when the close is then cancelled.
            context.SaveChanges();

            //protect the last Admin
            var admin = context.Users.FirstOrDefault(u => u.IsAdmin == "Y");
            if (admin == null)
            {
                MessageBox.Show("At least one 'Admin' user is required");
                e.Cancel = true;
            }

        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            context.SaveChanges();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            context.CancelChanges();
        }

        private void buttonDelete_Click(object sender, RoutedEventArgs e)
        {
            var user = usersViewSource.View.CurrentItem as User;
            if (user == null)
                return;

            // When nobody is logged in, the null-conditional gives null, so no user matches and
            // the flow goes on to confirmation.
            if (user.RecordNumber == Globals.User?.RecordNumber)
            {
                MessageBox.Show("Cannot delete your own user - please have another Admin perform this function", "Warning", MessageBoxButton.OK);
                return;
            }
            if (MessageBox.Show("Delete this User?" + Environment.NewLine + "(this change is permanent and cannot be un-done)", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The delete is saved straight away, so Cancel cannot bring the row back.
                context.Users.Remove(user);
                context.SaveChanges();
            }

        }

        private void buttonAddUser_Click(object sender, RoutedEventArgs e)
        {
            var user = new User();
            // Add puts the entity into Users.Local; when the view is built on that collection, the
            // new row appears there and MoveCurrentTo makes it the item the bound editors show.
            context.Users.Add(user);
            usersViewSource.View.MoveCurrentTo(user);

            textUserName.Focus();
        }
    }
}
