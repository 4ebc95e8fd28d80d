/*
 * Edits the numbered individual slots of a Payee1095B record on top of the shared PayeesWindow
 * base, which is built from the payer record number and supplies CurrentPayee. The constructor
 * fills the origin-code and issuer-state pickers and sizes one grid column to the system's
 * vertical scrollbar width. Each delete button carries its slot number, 1 to 18, as a string Tag.
 * The click handler matches that Tag, sets the slot's name, Tin, Dob and months properties to
 * null, and then passes the same number to RemoveEmptyIndividuals on the payee.
 */
using QuaveNix.Payees;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    /// <summary>
    /// Interaction logic for Payee1095BsWindow.xaml
    /// </summary>
    public partial class Payee1095BsWindow : PayeesWindow<QuaveNix.Data.Payee1095B>
    {
        /// <summary>
        /// The payer record number goes straight to the base window, and this constructor keeps no
        /// copy of it.
        /// </summary>
        public Payee1095BsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            // Both lists are created with new inside the constructor, so each window gets its own
            // item source instances, built with the same true argument.
            this.originCodeComboBox.ItemsSource = new QuaveNix.Data.Payee1095B.OriginCodesList(true);
            this.issuerStateComboBox.ItemsSource = new QuaveNix.Data.StatesList(true);
            // The width is read from SystemParameters.VerticalScrollBarWidth, so it follows the
            // running system's scrollbar width rather than a fixed number.
            this.scrollbarColumn.Width = new GridLength(SystemParameters.VerticalScrollBarWidth);
        }

        /// <summary>
        /// One handler serves every delete button, and the slot is chosen only by the button's Tag.
        /// A Tag that is not one of the strings "1" to "18", or is not a string at all (the as cast
        /// then gives null), matches no branch and changes nothing.
        /// </summary>
        private void DeleteIndButton_Click(object sender, RoutedEventArgs e)
        {
            //find which one is dead
            Button clickedButton = sender as Button;
            //Wow this is BAD -- since the event only passes a Tag as arguments, we can only stringize it.
            //We could use an int but that would be completely unmaintainable, so...it's this pile of garbage now!
            if (clickedButton.Tag as string == "1")
            {
                // All four properties of slot 1 are cleared first, so RemoveEmptyIndividuals runs
                // only after the slot holds nulls throughout.
                CurrentPayee.Individual1Name = null;
                CurrentPayee.Individual1Tin = null;
                // default(DateTime?) is null, the same empty value the other three properties get.
                CurrentPayee.Individual1Dob = default(DateTime?);
                CurrentPayee.Individual1Months = null;
                // The number passed always equals the Tag just matched; for Tag "1" it is 1.
                CurrentPayee.RemoveEmptyIndividuals(1);
            }
            else if (clickedButton.Tag as string == "2")
            {
                // Each later branch repeats the same four clears and the same call for its own
                // slot. For Tag "2", only the Individual2 properties change and 2 is passed on.
                CurrentPayee.Individual2Name = null;
                CurrentPayee.Individual2Tin = null;
                CurrentPayee.Individual2Dob = default(DateTime?);
                CurrentPayee.Individual2Months = null;
                CurrentPayee.RemoveEmptyIndividuals(2);
            }
            else if (clickedButton.Tag as string == "3")
            {
                CurrentPayee.Individual3Name = null;
                CurrentPayee.Individual3Tin = null;
                CurrentPayee.Individual3Dob = default(DateTime?);
                CurrentPayee.Individual3Months = null;
                CurrentPayee.RemoveEmptyIndividuals(3);
            }
            else if (clickedButton.Tag as string == "4")
            {
                CurrentPayee.Individual4Name = null;
                CurrentPayee.Individual4Tin = null;
                CurrentPayee.Individual4Dob = default(DateTime?);
                CurrentPayee.Individual4Months = null;
                CurrentPayee.RemoveEmptyIndividuals(4);
            }
            else if (clickedButton.Tag as string == "5")
            {
                CurrentPayee.Individual5Name = null;
                CurrentPayee.Individual5Tin = null;
                CurrentPayee.Individual5Dob = default(DateTime?);
                CurrentPayee.Individual5Months = null;
                CurrentPayee.RemoveEmptyIndividuals(5);
            }
            else if (clickedButton.Tag as string == "6")
            {
                CurrentPayee.Individual6Name = null;
                CurrentPayee.Individual6Tin = null;
                CurrentPayee.Individual6Dob = default(DateTime?);
                CurrentPayee.Individual6Months = null;
                CurrentPayee.RemoveEmptyIndividuals(6);
            }
            else if (clickedButton.Tag as string == "7")
            {
                CurrentPayee.Individual7Name = null;
                CurrentPayee.Individual7Tin = null;
                CurrentPayee.Individual7Dob = default(DateTime?);
                CurrentPayee.Individual7Months = null;
                CurrentPayee.RemoveEmptyIndividuals(7);
            }
            else if (clickedButton.Tag as string == "8")
            {
                CurrentPayee.Individual8Name = null;
                CurrentPayee.Individual8Tin = null;
                CurrentPayee.Individual8Dob = default(DateTime?);
                CurrentPayee.Individual8Months = null;
                CurrentPayee.RemoveEmptyIndividuals(8);
            }
            else if (clickedButton.Tag as string == "9")
            {
                CurrentPayee.Individual9Name = null;
                CurrentPayee.Individual9Tin = null;
                CurrentPayee.Individual9Dob = default(DateTime?);
                CurrentPayee.Individual9Months = null;
                CurrentPayee.RemoveEmptyIndividuals(9);
            }
            else if (clickedButton.Tag as string == "10")
            {
                // Tags are compared as whole strings, so "10" matches only this branch and never
                // the earlier "1" branch.
                CurrentPayee.Individual10Name = null;
                CurrentPayee.Individual10Tin = null;
                CurrentPayee.Individual10Dob = default(DateTime?);
                CurrentPayee.Individual10Months = null;
                CurrentPayee.RemoveEmptyIndividuals(10);
            }
            else if (clickedButton.Tag as string == "11")
            {
                CurrentPayee.Individual11Name = null;
                CurrentPayee.Individual11Tin = null;
                CurrentPayee.Individual11Dob = default(DateTime?);
                CurrentPayee.Individual11Months = null;
                CurrentPayee.RemoveEmptyIndividuals(11);
            }
            else if (clickedButton.Tag as string == "12")
            {
                CurrentPayee.Individual12Name = null;
                CurrentPayee.Individual12Tin = null;
                CurrentPayee.Individual12Dob = default(DateTime?);
                CurrentPayee.Individual12Months = null;
                CurrentPayee.RemoveEmptyIndividuals(12);
            }
            else if (clickedButton.Tag as string == "13")
            {
                CurrentPayee.Individual13Name = null;
                CurrentPayee.Individual13Tin = null;
                CurrentPayee.Individual13Dob = default(DateTime?);
                CurrentPayee.Individual13Months = null;
                CurrentPayee.RemoveEmptyIndividuals(13);
            }
            else if (clickedButton.Tag as string == "14")
            {
                CurrentPayee.Individual14Name = null;
                CurrentPayee.Individual14Tin = null;
                CurrentPayee.Individual14Dob = default(DateTime?);
                CurrentPayee.Individual14Months = null;
                CurrentPayee.RemoveEmptyIndividuals(14);
            }
            else if (clickedButton.Tag as string == "15")
            {
                CurrentPayee.Individual15Name = null;
                CurrentPayee.Individual15Tin = null;
                CurrentPayee.Individual15Dob = default(DateTime?);
                CurrentPayee.Individual15Months = null;
                CurrentPayee.RemoveEmptyIndividuals(15);
            }
            else if (clickedButton.Tag as string == "16")
            {
                CurrentPayee.Individual16Name = null;
                CurrentPayee.Individual16Tin = null;
                CurrentPayee.Individual16Dob = default(DateTime?);
                CurrentPayee.Individual16Months = null;
                CurrentPayee.RemoveEmptyIndividuals(16);
            }
            else if (clickedButton.Tag as string == "17")
            {
                CurrentPayee.Individual17Name = null;
                CurrentPayee.Individual17Tin = null;
                CurrentPayee.Individual17Dob = default(DateTime?);
                CurrentPayee.Individual17Months = null;
                CurrentPayee.RemoveEmptyIndividuals(17);
            }
            else if (clickedButton.Tag as string == "18")
            {
                // Slot 18 is the last Tag handled, so a button tagged with any higher number falls
                // through every branch.
                CurrentPayee.Individual18Name = null;
                CurrentPayee.Individual18Tin = null;
                CurrentPayee.Individual18Dob = default(DateTime?);
                CurrentPayee.Individual18Months = null;
                CurrentPayee.RemoveEmptyIndividuals(18);
            }
        }
    }
}
