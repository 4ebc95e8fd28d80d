/*
 * Sets up the Payee1095C editor window on top of PayeesWindow. The constructor fills a start-month
 * picker, then gives each group of thirteen combo boxes one shared code list: coverage codes and
 * other codes, each with an All box plus one box per month. All 26 of those boxes get the same
 * Loaded handler, which finds the box's editable text box in its template and limits typed input
 * to two uppercase characters. Deleting a covered person works through the clicked row's
 * DataContext rather than a slot number. It removes that Individual from its parent list and
 * appends a blank one.
 */
using QuaveNix.Payees;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    /// <summary>
    /// Interaction logic for Payee1095CsWindow.xaml
    /// </summary>
    public partial class Payee1095CsWindow : PayeesWindow<QuaveNix.Data.Payee1095C>
    {
        public Payee1095CsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            try
            {
                // Keys are nullable bytes from 0 to 12. Key 0 shows as an empty entry, and keys 1
                // to 12 map to the month names in calendar order, so key 3 is MARCH.
                this.startMonthComboBox.ItemsSource = new Dictionary<byte?, string> {
                { (byte)0, string.Empty},
                { (byte)1, "JANUARY"},
                { (byte)2, "FEBRUARY"},
                { (byte)3, "MARCH"},
                { (byte)4, "APRIL"},
                { (byte)5, "MAY"},
                { (byte)6, "JUNE"},
                { (byte)7, "JULY"},
                { (byte)8, "AUGUST"},
                { (byte)9, "SEPTEMBER"},
                { (byte)10, "OCTOBER"},
                { (byte)11, "NOVEMBER"},
                { (byte)12, "DECEMBER"}
            };
            }
            catch
            {
            }

            // A single CoverageCodesList instance backs all thirteen coverage boxes, so every box
            // lists the same items from the same object.
            QuaveNix.Data.Payee1095C.CoverageCodesList coverageCodes = new QuaveNix.Data.Payee1095C.CoverageCodesList(true);
            this.coverageCodeComboBoxAll.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxJan.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxFeb.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxMar.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxApr.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxMay.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxJun.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxJul.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxAug.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxSep.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxOct.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxNov.ItemsSource = coverageCodes;
            this.coverageCodeComboBoxDec.ItemsSource = coverageCodes;

            // The text-box lookup waits for Loaded because the template part it needs is only
            // reachable once the control's template has been applied, which has not happened yet
            // while this constructor runs.
            this.coverageCodeComboBoxAll.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxJan.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxFeb.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxMar.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxApr.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxMay.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxJun.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxJul.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxAug.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxSep.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxOct.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxNov.Loaded += ComboBoxState_Loaded;
            this.coverageCodeComboBoxDec.Loaded += ComboBoxState_Loaded;

            // Like the coverage codes above, one OtherCodesList instance is shared by the thirteen
            // other-code boxes.
            QuaveNix.Data.Payee1095C.OtherCodesList otherCodes = new QuaveNix.Data.Payee1095C.OtherCodesList(true);
            this.otherCodeComboBoxAll.ItemsSource = otherCodes;
            this.otherCodeComboBoxJan.ItemsSource = otherCodes;
            this.otherCodeComboBoxFeb.ItemsSource = otherCodes;
            this.otherCodeComboBoxMar.ItemsSource = otherCodes;
            this.otherCodeComboBoxApr.ItemsSource = otherCodes;
            this.otherCodeComboBoxMay.ItemsSource = otherCodes;
            this.otherCodeComboBoxJun.ItemsSource = otherCodes;
            this.otherCodeComboBoxJul.ItemsSource = otherCodes;
            this.otherCodeComboBoxAug.ItemsSource = otherCodes;
            this.otherCodeComboBoxSep.ItemsSource = otherCodes;
            this.otherCodeComboBoxOct.ItemsSource = otherCodes;
            this.otherCodeComboBoxNov.ItemsSource = otherCodes;
            this.otherCodeComboBoxDec.ItemsSource = otherCodes;

            this.otherCodeComboBoxAll.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxJan.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxFeb.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxMar.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxApr.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxMay.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxJun.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxJul.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxAug.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxSep.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxOct.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxNov.Loaded += ComboBoxState_Loaded;
            this.otherCodeComboBoxDec.Loaded += ComboBoxState_Loaded;
        }

        /// <summary>
        /// Shared by all 26 code boxes, it acts on whichever box raised the event.
        /// </summary>
        private void ComboBoxState_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            // PART_EditableTextBox is the standard WPF name for the text box inside an editable
            // ComboBox template. FindName searches this box's own template instance for it.
            TextBox textBox = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
            // Input is capped at two characters and forced to upper case, so typing "1a" shows
            // "1A" and a third typed character is refused.
            textBox.MaxLength = 2;
            textBox.CharacterCasing = CharacterCasing.Upper;
        }

        /// <summary>
        /// Removes the covered person in the clicked button's row, then appends a blank Individual.
        /// The list therefore keeps the same count, and the empty row sits at the end.
        /// </summary>
        private void DeleteIndButton_Click(object sender, RoutedEventArgs e)
        {
            // The button's own row is read through its DataContext, so the grid's selection does
            // not matter. If the row holds no Individual, nothing is removed.
            QuaveNix.Data.Payee1095C.Individual individual = (sender as FrameworkElement)?.DataContext as QuaveNix.Data.Payee1095C.Individual;
            if (individual == null)
                return;
            // The list to change comes from the Individual's Parent link, so the handler needs no
            // reference to the grid or its items source.
            QuaveNix.Data.Payee1095C.IndividualsList inds = individual.Parent;
            // With five rows and the second one deleted, rows 1, 3, 4 and 5 move up and the blank
            // added next becomes the fifth row, so the count stays at five.
            inds.Remove(individual);
            // The new Individual's Parent is set to the same list, so a later click on its own
            // delete button finds that list the same way.
            inds.Add(new QuaveNix.Data.Payee1095C.Individual() { Parent = inds });
        }
    }
}
