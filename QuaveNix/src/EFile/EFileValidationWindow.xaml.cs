/*
 * Defines a dialog that lists validation warnings for a filing's transmitter, payers and payees,
 * and lets the user go on anyway. A dictionary of items, each wrapping one checked object and its
 * messages, is assigned to Warnings. The window binds to itself, so the XAML reads Warnings and
 * each item's Group, Description and Warnings text. Assigning a different dictionary raises
 * PropertyChanged. The Ignore button ends the dialog with a true result.
 */
using Newtonsoft.Json;

using QuaveNix.Data;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;

namespace QuaveNix.EFile
{
    /// <summary>
    /// Interaction logic for EFileValidationWindow.xaml
    /// </summary>
    public partial class EFileValidationWindow : Window, INotifyPropertyChanged
    {
        #region Inner classes
        /// <summary>
        /// Keys are plain objects, and each value holds one checked object with its messages.
        /// </summary>
        public class ValidationItems : Dictionary<Object, ValidationItems.ValidationItem>
        {
            public class ValidationItem
            {
                public class ValidationDetails : List<ValidationDetails.ValidationDetail>
                {
                    public class ValidationDetail
                    {
                        public String Message { get; set; }
                        public IEnumerable<String> MemberNames { get; set; }
                    }
                }
                /// <summary>
                /// A payee reports its payer's number, name and EIN, so a payer and its payees
                /// share the same group label.
                /// </summary>
                public String Group
                {
                    get
                    {
                        if (Item is Transmit)
                            return "Transmitter";
                        else if (Item is Payer)
                        {
                            var payer = Item as Payer;
                            return String.Format("Payer: {0} {1}  {2}", payer.RecordNumber, payer.Name, payer.Ein);
                        }
                        else if (Item is Payee)
                        {
                            var payee = Item as Payee;
                            return String.Format("Payer: {0} {1}  {2}", payee.Payer.RecordNumber, payee.Payer.Name, payee.Payer.Ein);
                        }
                        else
                            return String.Empty;
                    }
                }
                /// <summary>
                /// Unlike Group, a payee shows its own name, number and TIN here, with the name and
                /// the identifiers on two lines.
                /// </summary>
                public String Description
                {
                    get
                    {
                        if (Item is Transmit)
                            return "Transmitter";
                        else if (Item is Payer)
                        {
                            var payer = Item as Payer;
                            return String.Format("{0}{1}{2} {3}", payer.Name, Environment.NewLine, payer.RecordNumber, payer.Ein);
                        }
                        else if (Item is Payee)
                        {
                            var payee = Item as Payee;
                            return String.Format("{0}{1}{2} {3}", payee.Name, Environment.NewLine, payee.RecordNumber, payee.Tin);
                        }
                        else
                            return String.Empty;
                    }
                }
                /// <summary>
                /// Joins the detail messages with newlines and gives an empty string when there are
                /// no details.
                /// </summary>
                public String Warnings
                {
                    get
                    {
                        var retval = String.Empty;
                        foreach (var detail in Details)
                        {
                            if (!String.IsNullOrEmpty(retval))
                                retval += Environment.NewLine;
                            retval += detail.Message;
                        }
                        return retval;
                    }
                }
                /// <summary>
                /// The object the messages refer to. Types other than Transmit, Payer and Payee get
                /// an empty Group and Description.
                /// </summary>
                public Object Item { get; set; }
                public ValidationDetails Details { get; } = new ValidationDetails();
            }
        }
        #endregion

        ValidationItems warnings;
        public ValidationItems Warnings
        {
            get { return warnings; }
            set
            {
                // Static Equals uses reference equality for this dictionary type, so reassigning
                // the same instance, or changing its contents in place, raises no notification.
                if (Equals(this.warnings, value)) return;

                this.warnings = value;
                this.OnPropertyChanged(nameof(Warnings));
            }
        }

        public EFileValidationWindow()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this window, which is why it implements
            // INotifyPropertyChanged.
            DataContext = this;
        }

        private void ignoreButton_Click(Object sender, RoutedEventArgs e)
        {
            // A true result tells a ShowDialog caller that the user chose to continue despite the
            // warnings.
            DialogResult = true;
            Close();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged (string propertyName)
        {
            // Only raise the event if there are listeners
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
            }
        }
    }
}
