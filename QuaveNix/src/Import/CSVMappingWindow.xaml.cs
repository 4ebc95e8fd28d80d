/*
 * Lets the user map the columns of a CSV file onto the fields of a chosen form type, and saves
 * that mapping for later imports. ShowDialog either picks the file or takes one, records the type,
 * and shows the option checkboxes that fit that type. It also loads or creates the stored mapping
 * record before the window opens. When the window loads, up to ten records are parsed into a
 * preview grid with one column per CSV column, and each header combo box is filled with the type's
 * fields and preselected from the stored mapping. Import writes the chosen combos back as mapping
 * rows and saves the context.
 */
using CsvHelper;
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;

namespace QuaveNix.Import
{
    /// <summary>
    /// Interaction logic for CSVMappingWindow.xaml
    /// </summary>
    public partial class CSVMappingWindow : Window
    {
        /// <summary>
        /// Data context shared by ShowDialog and the import click, so the mapping record loaded or
        /// added in one is the one saved in the other.
        /// </summary>
        private MagSettingsContext context = new MagSettingsContext();
        /// <summary>
        /// Header combo boxes in the order their Loaded events fire; a combo's index plus one is
        /// the CSV column position stored in the mapping.
        /// </summary>
        private List<ComboBox> columns = new List<ComboBox>();
        /// <summary>
        /// Mappable fields of the form type ordered by field number, with a blank entry at index 0
        /// so a column can be left unmapped.
        /// </summary>
        List<Field> fields;
        /// <summary>
        /// Preview rows only: at most the first ten records of the file.
        /// </summary>
        public ObservableCollection<string[]> csvRecords = new ObservableCollection<string[]>();
        public string SourceFilename;
        public bool OverwriteExistingPayees { get; set; }
        public bool CombineMatchingPayees { get; set; }
        public bool SkipDuplicatePayees { get; set; }
        /// <summary>
        /// Stored mapping record for the current form, either loaded from the context or newly
        /// added to it.
        /// </summary>
        public DC1 DC1;

        /// <summary>
        /// Set by ShowDialog before the window opens; CreateImportGrid reads this type's static
        /// Fields property, so it must be set before Window_Loaded runs.
        /// </summary>
        Type type;

        public CSVMappingWindow()
        {
            InitializeComponent();

            // XAML bindings resolve against this window's own members.
            this.DataContext = this;
        }

        public bool? ShowDialog(Window owner, Type type)
        {
            OpenFileDialog o = new OpenFileDialog();
            o.Multiselect = false;
            o.Filter = "CSV Files|*.csv|Common Files|*.csv;*.txt|All Files|*.*";
            // The picker opens in the Data folder under the application's base directory;
            // cancelling it returns false without showing this window.
            o.InitialDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            if (o.ShowDialog(owner) == true)
            {
                return ShowDialog(owner, type, o.FileName);
            }
            return false;
        }

        public bool? ShowDialog(Window owner, Type type, string sourceFilename)
        {
            this.Owner = owner;
            this.type = type;
            this.SourceFilename = sourceFilename;
            // Only these form types show the option to combine matching payees, and only
            // Payee1099S shows the option to skip duplicates.
            if (
                type == typeof(Payee1099DIV) ||
                type == typeof(Payee1099G) ||
                type == typeof(Payee1099INT) ||
                type == typeof(Payee1099K) ||
                type == typeof(Payee1099MISC) ||
                type == typeof(Payee1099NEC) ||
                type == typeof(Payee1099OID) ||
                type == typeof(Payee1099PATR) ||
                type == typeof(PayeeW2) ||
                type == typeof(Payer)
            )
            {
                combinePayeesCheckBox.Visibility = Visibility.Visible;
            }
            else
            {
                combinePayeesCheckBox.Visibility = Visibility.Collapsed;
            }
            if (type == typeof(Payee1099S))
            {
                skipDuplicatePayeesCheckBox.Visibility = Visibility.Visible;
            }
            else
            {
                skipDuplicatePayeesCheckBox.Visibility = Visibility.Collapsed;
            }
            float? formNum = Utilities.ConvertTypeToFormNumber(type);
            // There is one last-mapping record per form number, found by type D and this fixed
            // description; a new one is added to the context so the import click can save it.
            DC1 = context.DC1s.FirstOrDefault(dc => dc.FormNum == formNum && dc.FType == "D" && dc.FDescription == "LAST CSV MAPPING");
            if (DC1 == null)
            {
                DC1 = new DC1();
                DC1.FormNum = formNum;
                DC1.FDescription = "LAST CSV MAPPING";
                DC1.FType = "D";
                context.DC1s.Add(DC1);
            }
            else
            {
                // A Qualify of 999 records that the saved mapping treated the first row as
                // headers.
                FirstRowCheckBox.IsChecked = DC1.Qualify == 999;
            }
            return base.ShowDialog();
        }

        private void CollectionViewSource_Filter(object sender, FilterEventArgs e)
        {
            // If first row is the column header we need to exclude it.
            if (FirstRowCheckBox.IsChecked.Value)
            {
                // Hides only the first record, compared by reference, so an identical later row
                // stays visible.
                e.Accepted = csvRecords[0] != (string[])e.Item;
            }
            else
            {
                e.Accepted = true;
            }
        }

        /// <summary>
        /// Refreshing the view reruns the filter, so the header row appears or hides at once.
        /// </summary>
        private void FirstRow_Click(object sender, RoutedEventArgs e)
        {
            ((CollectionViewSource)this.FindResource("Records")).View?.Refresh();
        }

        public void CreateImportGrid()
        {
            columns.Clear();
            fields = (type.GetProperty("Fields").GetValue(null) as Fields).Values.Where(f => f.FldNumber > 0).OrderBy(f => f.FldNumber).ToList();
            fields.Insert(0, new Field());

            int maxFields = 0;

            // The grid gets as many columns as the widest preview record; for example, rows of 5,
            // 7 and 6 values give 7 columns.
            for (int r = 0; r < csvRecords.Count; r++)
            {
                string[] fields = csvRecords[r];
                if (fields.Length > maxFields)
                {
                    maxFields = fields.Length;
                }
            }
            for (int c = 0; c < maxFields; c++)
            {
                DataGridTextColumn column = new DataGridTextColumn();
                // Headers come from the first record whether or not it is marked as a header row;
                // columns beyond its length get no header.
                if (c < csvRecords[0].Length)
                {
                    column.Header = csvRecords[0][c];
                }
                // Each column binds to one index of the row's string array.
                column.Binding = new Binding(String.Format("[{0}]", c));
                dataGrid.Columns.Add(column);
            }
            ((CollectionViewSource)this.FindResource("Records")).Source = csvRecords;
        }

        private void importButton_Click(object sender, RoutedEventArgs e)
        {
            // Proceeds only if overwrite is unchecked or the user confirms the deletion prompt.
            if (!overwriteExistingPayeesCheckBox.IsChecked.Value || MessageBox.Show("You have selected 'Delete existing payees' before importing.\nAre you sure?", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                if (FirstRowCheckBox.IsChecked == true)
                {
                    DC1.Qualify = 999;
                }
                else
                {
                    DC1.Qualify = 0;
                }
                // The mapping is rebuilt from scratch out of the current combo selections.
                DC1.Fields.Clear();

                var names = context.DC3s.Where(dc3 => dc3.FormNumber == DC1.FormNum);

                for (int r = 0; r < columns.Count; r++)
                {
                    Field field = columns[r].SelectedItem as Field;
                    if (!string.IsNullOrWhiteSpace(field?.FieldName))
                    {
                        var item = new DC2();
                        item.DC1 = DC1;
                        // Positions are 1-based: the first combo maps CSV column 1.
                        item.Pos1 = r + 1;
                        item.Fld = field.FieldName;
                        // The display name comes from the DC3 row with the same form number and
                        // field, or is null if there is none.
                        item.Name = names.FirstOrDefault(d => d.Fld == field.FieldName)?.FldName;
                        DC1.Fields.Add(item);
                    }
                }
                // Nothing is saved, and the window stays open, when no column was mapped.
                if (DC1.Fields.Count > 0)
                {
                    context.SaveChanges();
                    this.DialogResult = true;
                    this.Close();
                }
                else
                {
                    MessageBox.Show("You must use the combo boxes in the first row to assign the values to import");
                }
            }
        }

        private void combo_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            // Only combos whose templated parent is a column header with a non-negative display
            // index are registered and filled.
            if ((combo.TemplatedParent as System.Windows.Controls.Primitives.DataGridColumnHeader)?.DisplayIndex >= 0)
            {
                combo.ItemsSource = fields;
                columns.Add(combo);
                // After the add, columns.Count is this combo's 1-based position, so the stored row
                // with that Pos1 preselects it; this relies on headers loading left to right.
                DC2 x = DC1.Fields.FirstOrDefault(f => f.Pos1 == columns.Count);
                if (x != null)
                {
                    Field y = fields.FirstOrDefault(f => f.FieldName == x.Fld);
                    combo.SelectedValue = y;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var textReader = File.OpenText(SourceFilename))
                {
                    using (var csv = new CsvParser(textReader))
                    {
                        string[] record;

                        record = csv.Read();
                        // Reading stops after ten records, which is all the preview needs.
                        while (record != null && csvRecords.Count < 10)
                        {
                            csvRecords.Add(record);
                            record = csv.Read();
                        }
                    }
                }
                CreateImportGrid();
            }
            catch(IOException)
            {
                // A locked or unreadable file is explained and the window closes instead of
                // showing an empty grid.
                MessageBox.Show("Please make sure it is not open by another user or application.", "Unable to open import file");
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                this.Close();
            }
        }

        private void resetMappingMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Clearing each combo leaves every column unmapped; the stored mapping changes only on
            // import.
            foreach (ComboBox combo in columns)
            {
                combo.SelectedItem = null;
            }
        }
    }
}
