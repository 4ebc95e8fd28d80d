/*
 * Upgrade prompt explaining an edition limit, shown through one of two ShowDialog overloads that
 * fill messageTextBlock before calling the base Window.ShowDialog. The window is its own
 * DataContext, exposing the current edition, the unlimited edition and MaxPayees to XAML; its
 * button opens the store page for the stored email and closes.
 */
using System;
using System.Windows;
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Documents;

namespace QuaveNix
{
    /// <summary>
    /// Interaction logic for UpgradeWindow.xaml
    /// </summary>
    public partial class UpgradeWindow
    {
        #region Members

        public int NumberOfPayees { get; }
        public Utilities.Editions Edition { get; } = Utilities.CurrentEdition;
        public Utilities.Editions UnlimitedEdition { get; } = Utilities.Editions.Unlimited;
        /// <summary>
        /// Payee limit quoted in the payee-count message.
        /// </summary>
        public int MaxPayees { get; } = 100;

        #endregion

        #region Constructors

        public UpgradeWindow()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        #endregion

        #region EventHandlers

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The stored email is URL-encoded so characters such as @ or + survive as one query
            // value.
            Process.Start($"https://www.store.example/store?email={System.Web.HttpUtility.UrlEncode(Data.MagIni.Email)}");
            this.Close();
        }

        #region Event Handlers

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WpfWindowHelper.HideSysMenu(this);
        }

        #endregion

        /// <summary>
        /// Picks the message by kind: "TIN", "CL" or "DB"; any other kind leaves the XAML's default
        /// text. Assigning Text replaces existing inlines before the second line is appended.
        /// </summary>
        public new bool? ShowDialog(string kind)
        {
            if (kind == "TIN")
            {
                this.messageTextBlock.Text = $"QUAVENIX {Utilities.Editions.Trial} Edition does not support TIN Matching.";
                this.messageTextBlock.Inlines.Add(Environment.NewLine);
                this.messageTextBlock.Inlines.Add($"You must upgrade to {Utilities.Editions.Unlimited} Edition.");
            }

            if (kind == "CL")
            {
                this.messageTextBlock.Text = $"QUAVENIX {Utilities.Editions.Light} Edition does not support Command Line automation.";
                this.messageTextBlock.Inlines.Add(Environment.NewLine);
                this.messageTextBlock.Inlines.Add($"You must upgrade to {Utilities.Editions.Unlimited} Edition.");

                // Wider window for the longer command-line message; "DB" uses 350.
                Width = 450;

                // The command-line case also writes the message to standard output.
                Console.WriteLine(this.messageTextBlock.Text);
            }

            if (kind == "DB")
            {
                this.messageTextBlock.Text = $"QUAVENIX {Utilities.Editions.Light} Edition is limited to 1 database.";
                this.messageTextBlock.Inlines.Add(Environment.NewLine);
                this.messageTextBlock.Inlines.Add($"You must upgrade to {Utilities.Editions.Unlimited} Edition.");

                Width = 350;

            }

            // Without an owner the dialog centres on the screen.
            if (this.Owner == null)
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            return base.ShowDialog();
        }

        /// <summary>
        /// Appends to whatever messageTextBlock already holds rather than replacing it; e.g. 135
        /// payees gives "You have 135 payees which exceeds the 100 maximum allowed…", with both
        /// numbers in bold.
        /// </summary>
        public new bool? ShowDialog(int numberOfPayees)
        {
            Width = 550;

            this.messageTextBlock.Inlines.Add("You have ");
            this.messageTextBlock.Inlines.Add(new Bold(new Run(numberOfPayees.ToString())));
            this.messageTextBlock.Inlines.Add(" payees which exceeds the ");
            this.messageTextBlock.Inlines.Add(new Bold(new Run(MaxPayees.ToString())));
            this.messageTextBlock.Inlines.Add($" maximum allowed under QUAVENIX {Utilities.Editions.Light} Edition.");
            this.messageTextBlock.Inlines.Add(Environment.NewLine);
            this.messageTextBlock.Inlines.Add($"You must upgrade to {Utilities.Editions.Unlimited} Edition in order to E-File.");

            return base.ShowDialog();
        }

        #endregion
    }
}
