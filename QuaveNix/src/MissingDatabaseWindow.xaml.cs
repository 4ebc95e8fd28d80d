/*
 * Offers the choices when the database to open is missing: the constructor picks the message, and
 * the two button handlers either create a new database file or accept an existing one. Each
 * successful path stores the chosen file in Settings.DatabaseName and then sets DialogResult to
 * true, which closes the window. Cancelling a file dialog leaves the window open, and an existing
 * file from an earlier year is refused with a message.
 */
using System;
using System.IO;
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix
{
    /// <summary>
    /// Shown when the database to open does not exist: create a new one, select another, or
    /// leave (ShowDialog is then not true and the caller shuts the program down).
    /// </summary>
    public partial class MissingDatabaseWindow : Window
    {
        public MissingDatabaseWindow(bool isNewYear)
        {
            // InitializeComponent must run first because it creates messageTextBlock, which the
            // lines below set.
            InitializeComponent();

            if (isNewYear)
            {
                messageTextBlock.Text = "There is no QUAVENIX database for the 2025 tax year yet. Create a new database, or select an existing one.";
            }
            else
            {
                messageTextBlock.Text = $"The database {Settings.DatabaseName} cannot be found. Create a new database, or select an existing one.";
            }
        }

        private void createButton_Click(object sender, RoutedEventArgs e)
        {
            // create a new database file
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "QUAVENIX Database (*.mdb)|*.mdb";
            dlg.AddExtension = true;
            // A file name that does not exist yet is accepted, since this dialog names a file to
            // be created.
            dlg.CheckFileExists = false;
            dlg.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"QuaveNix\2025\MagData2025.mdb");

            if (dlg.ShowDialog(this) == true)
            {
                Settings.DatabaseName = dlg.FileName;
                QuaveNixContext.CreateDatabase(dlg.FileName);
                DialogResult = true;
            }
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            // pick an existing database file
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Selecting accepts both .mdb and .accdb files, while creating offers only .mdb.
            dlg.Filter = "QUAVENIX Database (*.mdb)|*.mdb|QUAVENIX Database (*.accdb)|*.accdb";
            dlg.AddExtension = true;
            dlg.Multiselect = false;
            dlg.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"QuaveNix\2025\MagData2025.mdb");

            if (dlg.ShowDialog(this) == true)
            {
                // if this is not the current year
                if (QuaveNixContext.CheckIfCurrentYear(dlg.FileName) == false)
                {
                    // Returning here leaves Settings and DialogResult unchanged, so the window
                    // stays open and another file can be chosen.
                    MessageBox.Show(this, "This database is from a previous year.  Please create a new database and then import using the \"Previous Year's Data\" button.");
                    return;
                }

                // Only a file that passed the current-year check reaches this point.
                Settings.DatabaseName = dlg.FileName;
                DialogResult = true;
            }
        }
    }
}
