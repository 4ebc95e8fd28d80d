/*
 * Shows the import configurations (DC1 records) from one settings context and lets the user
 * filter, create, edit, delete, import and export them. Each configuration owns a list of field
 * rows (DC2) laid out by position. The constructor loads every configuration into the context's
 * local collection and binds the master view to it, so entities added or removed through the
 * context appear in the grid without reloading. Edits stay pending in that shared context until an
 * import, a delete, an EMAIL definition insert or closing the window calls SaveChanges. The
 * documentation commands write a CSV layout file and a sample file into the folder the user picks.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Microsoft.Win32;
using QuaveNix.Data;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Windows.Controls.Ribbon;
using System.Collections.Generic;
using System.Diagnostics;
using CsvHelper.Configuration;
using CsvHelper;
using System.Data.Entity;

namespace QuaveNix.Import
{
    /// <summary>
    /// Interaction logic for ImportConfigurationWindow.xaml
    /// </summary>
    public partial class ImportConfigurationWindow : Window
    {
        /// <summary>
        /// Single context for the window's lifetime; every handler reads and changes entities
        /// through it, so pending edits from one handler are saved by any later SaveChanges call.
        /// </summary>
        private QuaveNix.Data.MagSettingsContext context;
        public Dictionary<float, string> functions;

        /// <summary>
        /// Master view over the configurations; its current item is the configuration the add,
        /// insert and delete commands work on.
        /// </summary>
        CollectionViewSource dc1sViewSource;
        /// <summary>
        /// Detail view over the fields of the current configuration; its current item drives field
        /// deletion and the insert position.
        /// </summary>
        CollectionViewSource fieldsCollectionViewSource;

        /// <summary>
        /// The empty file type makes the file-type filter test fail on whitespace, so
        /// configurations of every form are listed.
        /// </summary>
        public ImportConfigurationWindow() : this(string.Empty)
        {
        }

        /// <summary>
        /// These lists are exposed as read-only properties, and the window is its own DataContext,
        /// so bindings in the window can reach them.
        /// </summary>
        public DC1.FTypesList FormatList { get; } = new DC1.FTypesList();

        public DC1.QualifyList QualifyList { get; } = new DC1.QualifyList();

        public DC2.FunctionsList FunctionsList { get; } = new QuaveNix.Data.DC2.FunctionsList();

        /// <summary>
        /// Constructor taking in the file type.
        /// </summary>
        /// <param name="fileType"></param>
        public ImportConfigurationWindow(string fileType)
        {
            // Must run first; the named controls used below do not exist until the markup is
            // loaded.
            this.InitializeComponent();//main window initialization
            this.DataContext = this;
            fileTypeRibbonComboBox.SelectedValue = fileType;
            var fileTypeList = new Payer.FileTypesList(true);
            // An empty entry is placed ahead of the file types at index 0.
            fileTypeList.Insert(0, "");
            fileTypes.ItemsSource = fileTypeList;

            context = new QuaveNix.Data.MagSettingsContext();

            // The resource key is taken from the field name through nameof, so renaming the field
            // also changes the key being looked up.
            dc1sViewSource = (CollectionViewSource)FindResource(nameof(dc1sViewSource));
            fieldsCollectionViewSource = (CollectionViewSource)FindResource("FieldsCollectionViewSource");

            // Load fills Local, the collection of tracked configurations; the view is bound to
            // Local so later Add and Remove calls on the set update the grid.
            context.DC1s.Load();
            dc1sViewSource.Source = context.DC1s.Local;
            // Subscribed only after Source is set, because the view does not exist before then.
            dc1sViewSource.View.CurrentChanged += View_CurrentChanged;
        }

        private void View_CurrentChanged(object sender, EventArgs e)
        {
            // Sorts the fields of the newly current configuration by Pos1 ascending; the null
            // check covers the moment when the detail source has no view yet.
            fieldsCollectionViewSource.View?.SortDescriptions.Add(new SortDescription(nameof(DC2.Pos1), ListSortDirection.Ascending));
        }

        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            //Remove tab headers
            var child = VisualTreeHelper.GetChild((DependencyObject)sender, 0) as Grid;
            // Sets the first row of the ribbon's template grid to zero height, which hides the tab
            // headers; if the first visual child is not a Grid, nothing changes.
            if (child != null) child.RowDefinitions[0].Height = new GridLength(0);
        }

        private void exportButton_Click(object sender, RoutedEventArgs e)
        {
            DC1 selectedDC1 = configurationsDataGrid.SelectedItem as DC1;
            // With no selected configuration nothing is written.
            if (selectedDC1 == null) return;

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "QUAVENIX Import Configuration File|*.icf";
            // The default name is FormNum padded to two digits followed by Format padded to three,
            // e.g. FormNum 2 and Format 7 give 02007.icf; the import handler splits the name back
            // at the same place.
            saveFileDialog.FileName = $"{selectedDC1.FormNum:00}{selectedDC1.Format:000}.icf";
            saveFileDialog.OverwritePrompt = true;

            if (saveFileDialog.ShowDialog() == true)
            {

                using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName, false))
                {
                    // Fixed-width header: description left-aligned in 20 columns, then FType in 1,
                    // FLen in 4 and Qualify in 4, i.e. offsets 0, 20, 21 and 25, the same offsets
                    // the import reads. The widths are minimums, so each value has to fit its
                    // width for later columns to stay aligned.
                    sw.WriteLine($"{selectedDC1.FDescription,-20}{selectedDC1.FType,1}{selectedDC1.FLen,4:0}{selectedDC1.Qualify,4:0}");
                    foreach (DC2 dc2 in selectedDC1.Fields.OrderBy(d => d.Pos1))
                    {
                        // Each field row is 67 characters: number at 0, name left-aligned at 4 (30
                        // wide), then Pos1/Len1/Func1 at 34/38/41, Pos2/Len2/Func2 at 45/49/52 and
                        // Pos3/Len3/Func3 at 56/60/63. These are exactly the offsets the import
                        // parses.
                        sw.WriteLine($"{dc2.Fld_Number,4:0}{dc2.Name,-30}{dc2.Pos1,4:0}{dc2.Len1,3:0}{dc2.Func1,4:0}{dc2.Pos2,4:0}{dc2.Len2,3:0}{dc2.Func2,4:0}{dc2.Pos3,4:0}{dc2.Len3,3:0}{dc2.Func3,4:0}");
                    }
                }
            }
        }

        private void importButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "QUAVENIX Import Configuration File|*.icf";
            openFileDialog.Multiselect = false;

            if (openFileDialog.ShowDialog() == true)
            {
                // The file name without extension must parse as two characters of FormNum followed
                // by the Format, e.g. 02007 gives FormNum 2 and Format 7; if either part fails to
                // parse, the file contents are not read.
                if (Float.TryParse(Utilities.Substring(Path.GetFileNameWithoutExtension(openFileDialog.FileName), 0, 2), out float? formNum) &&
                    Float.TryParse(Utilities.Substring(Path.GetFileNameWithoutExtension(openFileDialog.FileName), 2), out float? format))
                {
                    //see if one exists
                    var dc1 = context.DC1s.SingleOrDefault(d => d.FormNum == formNum && d.Format == format);

                    //if it does, ask if we should overwrite
                    if (dc1 != null)
                    {
                        //confirm
                        if (System.Windows.MessageBox.Show("The import configuration already exists." +
                            System.Environment.NewLine + "Would you like to overwrite it?",
                            "", MessageBoxButton.YesNo) == MessageBoxResult.No) return;
                    }
                    else
                    {
                        // No configuration exists for this FormNum and Format pair, so a new one
                        // is created and tracked.
                        dc1 = new DC1();
                        dc1.FormNum = formNum;
                        dc1.Format = format;

                        context.DC1s.Add(dc1);
                    }

                    using (StreamReader sr = new StreamReader(openFileDialog.FileName))
                    {
                        //read first row
                        string line = sr.ReadLine();
                        // The header is cut at the offsets the export writes; each parsed value is
                        // assigned whether or not its parse succeeded.
                        dc1.FDescription = Utilities.Substring(line, 0, 20).Trim();
                        dc1.FType = Utilities.Substring(line, 20, 1);
                        Float.TryParse(Utilities.Substring(line, 21, 4).Trim(), out float? fLen); dc1.FLen = fLen;
                        Float.TryParse(Utilities.Substring(line, 25, 4).Trim(), out float? qualify); dc1.Qualify = qualify;

                        // Clearing first makes the file's rows replace the configuration's field
                        // list instead of being added to it.
                        dc1.Fields.Clear();

                        while (!sr.EndOfStream)
                        {
                            line = sr.ReadLine();

                            DC2 dc2 = new DC2();
                            dc2.DC1 = dc1;
                            // The name occupies columns 4 to 33 and is trimmed of its padding.
                            Double.TryParse(Utilities.Substring(line, 0, 4).Trim(), out double? fld_Number); dc2.Name = Utilities.Substring(line, 4, 30).Trim();
                            dc2.Fld_Number = fld_Number;
                            // Pos1 is assigned even when it is blank or zero, while the values
                            // below are only assigned when they parse to a positive number, so a
                            // blank or 0 leaves that property as it was on the new row.
                            Float.TryParse(Utilities.Substring(line, 34, 4), out float? pos1); dc2.Pos1 = pos1;
                            Double.TryParse(Utilities.Substring(line, 38, 3), out double? len1); if (len1 > 0) dc2.Len1 = len1;
                            Double.TryParse(Utilities.Substring(line, 41, 4), out double? func1); if (func1 > 0) dc2.Func1 = func1;
                            Double.TryParse(Utilities.Substring(line, 45, 4), out double? pos2); if (pos2 > 0) dc2.Pos2 = pos2;
                            Double.TryParse(Utilities.Substring(line, 49, 3), out double? len2); if (len2 > 0) dc2.Len2 = len2;
                            Double.TryParse(Utilities.Substring(line, 52, 4), out double? func2); if (func2 > 0) dc2.Func2 = func2;
                            Double.TryParse(Utilities.Substring(line, 56, 4), out double? pos3); if (pos3 > 0) dc2.Pos3 = pos3;
                            Double.TryParse(Utilities.Substring(line, 60, 3), out double? len3); if (len3 > 0) dc2.Len3 = len3;
                            Double.TryParse(Utilities.Substring(line, 63, 4), out double? func3); if (func3 > 0) dc2.Func3 = func3;

                            dc1.Fields.Add(dc2);
                        }
                    }

                    // Clearing the search refreshes the filter so the imported configuration is
                    // not hidden before it is selected and scrolled into view.
                    searchTextBox.Text = null;
                    dc1sViewSource.View.MoveCurrentTo(dc1);
                    configurationsDataGrid.ScrollIntoView(dc1);
                }

                // Saves the new or overwritten configuration and its fields.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// An item is accepted only if it has a Format, its FormNum matches the chosen file type
        /// when one is chosen, and the search text occurs either in the Format text
        /// (case-sensitive) or in the description (case-insensitive). For example, the search "12"
        /// matches Format 12 or 120.
        /// </summary>
        private void CollectionViewSource_Filter(object sender, FilterEventArgs e)
        {
            var item = e.Item as DC1;
            if (item != null)
            {
                //filter out empty formats
                e.Accepted = item.Format.HasValue;

                //filter out other forms
                if (e.Accepted)
                    if (!string.IsNullOrWhiteSpace(fileTypeRibbonComboBox?.SelectedValue.ToString()))
                        e.Accepted = item.FormNum == Utilities.ConvertFileTypeToFormNumber(fileTypeRibbonComboBox.SelectedValue.ToString());

                //filter out others based on search field
                if (e.Accepted && !string.IsNullOrWhiteSpace(searchTextBox.Text))
                    e.Accepted = item.Format.ToString().IndexOf(searchTextBox.Text) >= 0 ||
                        item.FDescription?.IndexOf(searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }

        private void fileTypeRibbonComboBox_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Refresh runs the filter again over every configuration.
            dc1sViewSource.View?.Refresh();
        }

        private void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every keystroke refreshes the view and reapplies the search filter.
            dc1sViewSource.View?.Refresh();
        }

        #region documentation
        private void createDocumentationCsvButton_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed click as handled so it is not passed on to parent elements.
            e.Handled = true;
            // This button is only enabled for a selected configuration with FType "D" (see
            // exportButton_DropDownOpened).
            DC1 selectedDC1 = configurationsDataGrid.SelectedItem as DC1;

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "QUAVENIX Import Documentation File|*.csv";
            saveFileDialog.FileName = selectedDC1.FDescription?.Trim() + " Import Documentation.csv";
            saveFileDialog.OverwritePrompt = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                // Fields are sorted by Pos1 once, and that list is used for both the layout file
                // and the sample file.
                var dc2Ds = selectedDC1.Fields.OrderBy(d => d.Pos1).ToList();
                //create documentation
                using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                {
                    //use CsvHelper to create CSV file
                    using (CsvWriter csvWriter = new CsvWriter(sw))
                    {
                        csvWriter.WriteField("Field Position");
                        csvWriter.WriteField("Field Description");
                        csvWriter.WriteField("Field Name");
                        csvWriter.NextRecord();

                        // Reads the static Fields property of the configuration's entity type and
                        // matches each field row to a definition by field number; SingleOrDefault
                        // throws if two definitions share a number.
                        var dc3Ds = (selectedDC1.GetEntityType().GetProperty("Fields").GetValue(null) as Fields).Values.ToList();
                        foreach (DC2 dc2 in dc2Ds)
                        {
                            var fld = dc3Ds.SingleOrDefault(f => f.FldNumber == dc2.Fld_Number);

                            csvWriter.WriteField(dc2.Pos1);
                            csvWriter.WriteField(fld?.ShortDescription);
                            csvWriter.WriteField(fld?.FieldName);
                            csvWriter.NextRecord();
                        }
                    }
                }

                //create sample
                using (StreamWriter sw = new StreamWriter(Path.Combine(Path.GetDirectoryName(saveFileDialog.FileName), Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + " Sample" + Path.GetExtension(saveFileDialog.FileName))))
                {
                    //use CsvHelper to create CSV file
                    using (CsvWriter csvWriter = new CsvWriter(sw, new CsvHelper.Configuration.Configuration { ShouldQuote = (field, context) => true }))
                    {
                        // The sample file sits beside the layout file with " Sample" added before
                        // the extension, and every field in it is quoted.
                        var payees = new List<object>();

                        // A Payer configuration is sampled with three seeded payers of different
                        // file types; any other form uses the payees of one payer seeded for that
                        // form's file type.
                        if (selectedDC1.FormNum == DC1.FormNums.Payer)
                        {
                            payees.Add(QuaveNix.Data.QuaveNixContext.SeedPayer("1042S", 0, false));
                            payees.Add(QuaveNix.Data.QuaveNixContext.SeedPayer("1099MISC", 0, false));
                            payees.Add(QuaveNix.Data.QuaveNixContext.SeedPayer("W2", 0, false));
                        }
                        else
                        {
                            var payer = QuaveNix.Data.QuaveNixContext.SeedPayer(Utilities.ConvertFormNumberToFileType(selectedDC1.FormNum), 5, false);

                            payees.AddRange(payer.Payees());
                        }

                        // Columns run from 1 to the highest Pos1, and a position with no field
                        // gets an empty cell. For positions 1 and 3 the output has three columns
                        // with the middle one blank. With no fields, Max returns null, the loop
                        // condition is false, and no columns are written.
                        float? max_pos = dc2Ds.Max(d => d.Pos1);
                        for (int idx = 1; idx <= max_pos; ++idx)
                        {
                            var dc2 = dc2Ds.FirstOrDefault(d => d.Pos1 == idx);
                            // The first row of the sample holds the Fld names of the columns.
                            csvWriter.WriteField(dc2?.Fld);
                        }
                        csvWriter.NextRecord();
                        foreach (var payee in payees)
                        {
                            // Each cell takes the payee property whose name matches the converted
                            // field name, ignoring case; if no property matches or its value is
                            // null, the cell is empty.
                            var props = payee.GetType().GetProperties();

                            for (int idx = 1; idx <= max_pos; ++idx)
                            {
                                var dc2 = dc2Ds.FirstOrDefault(d => d.Pos1 == idx);
                                var fieldName = Utilities.ConvertToNewFieldName(dc2?.Fld);
                                var value = props.SingleOrDefault(p => string.Equals(p.Name, fieldName, StringComparison.CurrentCultureIgnoreCase))?.GetValue(payee);
                                if (value != null)
                                    csvWriter.WriteField(value.ToString());
                                else
                                    csvWriter.WriteField(string.Empty);
                            }
                            csvWriter.NextRecord();
                        }
                    }
                }

                //open the export directory
                System.Diagnostics.Process.Start(Path.GetDirectoryName(saveFileDialog.FileName));
            }
        }

        private void createBatchDocumentationCsvButton_Click(object sender, RoutedEventArgs e)
        {
            // The payer layout always comes from the Payer configuration with Format 1; First
            // throws if that configuration does not exist.
            e.Handled = true;

            //get 1099MISC import format
            var dc2Ds = context.DC1s.First(dc1 => dc1.FormNum == DC1.FormNums.Payer && dc1.Format == 1).Fields.OrderBy(d => d.Pos1);

            DC1 selectedDC1 = configurationsDataGrid.SelectedItem as DC1;
            // The selected configuration's own fields, ordered by position, for the second
            // section.
            var selectedDC2s = selectedDC1.Fields.OrderBy(d => d.Pos1);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "QUAVENIX Batch Import Documentation File|*.csv";
            saveFileDialog.FileName = selectedDC1.FDescription?.Trim() + " Batch Import Documentation.csv";
            saveFileDialog.OverwritePrompt = true;

            if (saveFileDialog.ShowDialog() == true)
            {
                //create documentation
                using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                {
                    //use CsvHelper to create CSV file
                    using (CsvWriter csvWriter = new CsvWriter(sw))
                    {
                        // Layout: a title, two blank lines, a header row, three fixed columns, and
                        // then the payer fields.
                        csvWriter.WriteField("PAYER RECORD LAYOUT");
                        //blank
                        csvWriter.NextRecord();
                        //blank
                        csvWriter.NextRecord();
                        csvWriter.WriteField("Field Position");
                        csvWriter.WriteField("Field Description");
                        csvWriter.NextRecord();
                        // The first three columns of every payer row are fixed: the record
                        // indicator, the payer format and the selected payee format.
                        csvWriter.WriteField("1");
                        csvWriter.WriteField("RecordInd (always '0')");
                        csvWriter.NextRecord();
                        csvWriter.WriteField("2");
                        csvWriter.WriteField("PayerFormat (always '1')");
                        csvWriter.NextRecord();
                        csvWriter.WriteField("3");
                        csvWriter.WriteField($"PayeeFormat (payee import format '{selectedDC1.Format}')");
                        csvWriter.NextRecord();

                        var dc3Ds = Payer.Fields.Values;
                        foreach (DC2 dc2 in dc2Ds)
                        {
                            // Payer field positions are shifted by 3 to make room for the three
                            // fixed columns, so Pos1 1 is documented as column 4.
                            var fld = dc3Ds.SingleOrDefault(f => f.FldNumber == dc2.Fld_Number);

                            //add 3 to position
                            csvWriter.WriteField(dc2.Pos1 + 3);
                            csvWriter.WriteField(fld?.ShortDescription);
                            csvWriter.NextRecord();
                        }
                        //blank
                        csvWriter.NextRecord();

                        // The payee section is written only for non-payer forms; the button is
                        // only enabled for those forms, but the check still applies here.
                        if (selectedDC1.FormNum != DC1.FormNums.Payer)
                        {
                            //blank
                            csvWriter.NextRecord();
                            //blank
                            csvWriter.NextRecord();
                            csvWriter.WriteField($"{Utilities.ConvertFormNumberToFileType(selectedDC1.FormNum)} RECORD LAYOUT");
                            //blank
                            csvWriter.NextRecord();
                            //blank
                            csvWriter.NextRecord();
                            csvWriter.WriteField("Field Position");
                            csvWriter.WriteField("Field Description");
                            csvWriter.NextRecord();

                            // Same static Fields lookup by entity type as the single-file
                            // documentation.
                            var dc31Ds = (selectedDC1.GetEntityType().GetProperty("Fields").GetValue(null) as Fields).Values.ToList();
                            foreach (DC2 dc2 in selectedDC2s)
                            {
                                var fld = dc31Ds.SingleOrDefault(f => f.FldNumber == dc2.Fld_Number);

                                csvWriter.WriteField(dc2.Pos1);
                                csvWriter.WriteField(fld?.ShortDescription);
                                csvWriter.NextRecord();
                            }
                        }
                    }
                }

                //create sample
                string sampleFile = Path.Combine(Path.GetDirectoryName(saveFileDialog.FileName), Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + " Sample" + Path.GetExtension(saveFileDialog.FileName));

                // Payers are chosen the same way as for the single-file sample, but they are kept
                // whole for the exporter.
                var payers = new List<Payer>();
                if (selectedDC1.FormNum == DC1.FormNums.Payer)
                {
                    payers.Add(QuaveNix.Data.QuaveNixContext.SeedPayer("1042S", 0, false));
                    payers.Add(QuaveNix.Data.QuaveNixContext.SeedPayer("1099MISC", 0, false));
                    payers.Add(QuaveNix.Data.QuaveNixContext.SeedPayer("W2", 0, false));
                }
                else
                {
                    payers.Add(QuaveNix.Data.QuaveNixContext.SeedPayer(Utilities.ConvertFormNumberToFileType(selectedDC1.FormNum), 5, false));
                }

                Export exportClass = new Export();
                // The sample is written by the exporter in the batch format, with the selected
                // Format as the payee format.
                exportClass.ExportPayersAndPayees(sampleFile, payers, 1.0f, selectedDC1.Format);

                //open the export directory
                System.Diagnostics.Process.Start(Path.GetDirectoryName(sampleFile));
            }
        }

        private void exportButton_DropDownOpened(object sender, EventArgs e)
        {
            DC1 selectedDC1 = configurationsDataGrid.SelectedItem as DC1;
            // The documentation commands need a selected configuration with FType "D", and the
            // batch command also needs a form other than Payer. With no selection both comparisons
            // are false and both buttons are disabled.
            createDocumentationCsvButton.IsEnabled = selectedDC1?.FType == "D";
            createBatchDocumentationCsvButton.IsEnabled = selectedDC1?.FType == "D" && selectedDC1?.FormNum != DC1.FormNums.Payer;
        }
        #endregion

        #region delete button
        private void deleteConfigButton_Click(object sender, RoutedEventArgs e)
        {
            // Removes the current configuration and saves at once; the button is only enabled when
            // there is a current item.
            context.DC1s.Remove(dc1sViewSource.View?.CurrentItem as DC1);
            context.SaveChanges();
        }

        private void deleteFieldButton_Click(object sender, RoutedEventArgs e)
        {
            // Removes the current field row and saves at once, which also writes any other pending
            // edits.
            context.DC2s.Remove(fieldsCollectionViewSource.View?.CurrentItem as DC2);
            context.SaveChanges();
        }

        private void deleteButton_DropDownOpened(object sender, EventArgs e)
        {
            deleteConfigButton.IsEnabled = dc1sViewSource.View?.CurrentItem != null;
            deleteFieldButton.IsEnabled = fieldsCollectionViewSource.View?.CurrentItem != null;
        }
        #endregion

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Saves the work that no handler has saved yet, such as new configurations, added or
            // inserted fields and grid edits.
            context.SaveChanges();
        }

        private void addFieldButton_Click(object sender, RoutedEventArgs e)
        {
            DC1 dc1 = dc1sViewSource.View.CurrentItem as DC1;
            if (dc1 != null)
            {
                // A new field starts from the form's definition with the lowest field number; if
                // the form has none, its number, name and Fld stay null.
                var dc3 = context.DC3s.Where(d => d.FormNumber == dc1.FormNum).OrderBy(d => d.FldNumber).Take(1).FirstOrDefault();
                DC2 dc2 = new DC2()
                {
                    DC1 = dc1,
                    Fld_Number = dc3?.FldNumber,
                    Name = dc3?.FldName,
                    Fld = dc3?.Fld,
                };
                // The new field goes after the last one: positions 1 to 5 give 6. On an empty list
                // Max returns null, null + 1 stays null, and the next line sets 1.
                dc2.Pos1 = dc1.Fields.Max(f => f.Pos1) + 1;
                if (dc2.Pos1 == null) dc2.Pos1 = 1;
                dc1.Fields.Add(dc2);

                //select the item in the dc2 collection view source
                fieldsCollectionViewSource.View.MoveCurrentTo(dc2);
                // The new row is made current and scrolled into view so the user can edit it.
                fieldsDataGrid.ScrollIntoView(dc2);
            }
        }

        private void addConfigButton_Click(object sender, RoutedEventArgs e)
        {
            SelectPayerFilingTypeWindow selectPayerFilingTypeWindow = new SelectPayerFilingTypeWindow();
            // The selection dialog is owned by this window, so it stays on top of it while open.
            selectPayerFilingTypeWindow.Owner = this;
            if (selectPayerFilingTypeWindow.ShowDialog() == true)
            {
                DC1 newDc1 = new DC1();
                newDc1.Form = selectPayerFilingTypeWindow.filingType.SelectedValue.ToString();
                newDc1.FType = "D";
                // Qualify is a fixed starting value; the Format computed next is one more than the
                // highest Format for the same FormNum, so existing 1, 2 and 4 give 5, and none
                // gives 1.
                newDc1.Qualify = 1003;

                //format is incremental
                newDc1.Format = (context.DC1s.Where(d => d.FormNum == newDc1.FormNum).Max(d => d.Format) ?? 0) + 1;

                // Tracked but not saved here; it is written by the next SaveChanges, at the latest
                // when the window closes.
                context.DC1s.Add(newDc1);

                // Clearing the search keeps the new configuration from being filtered out before
                // it is selected.
                searchTextBox.Text = null;
                dc1sViewSource.View.MoveCurrentTo(newDc1);
                configurationsDataGrid.ScrollIntoView(newDc1);
            }
        }

        private void addButton_DropDownOpened(object sender, EventArgs e)
        {
            // Adding a field needs a current configuration; adding a configuration is always
            // allowed.
            addFieldButton.IsEnabled = dc1sViewSource.View.CurrentItem != null;
        }

        private void insertFieldButton_Click(object sender, RoutedEventArgs e)
        {
            DC1 dc1 = dc1sViewSource.View.CurrentItem as DC1;
            if (dc1 != null)
            {
                //add email fields if necessary
                if (context.DC3s.FirstOrDefault(dc3 => dc3.FormNumber == dc1.FormNum.Value && dc3.FldName == "EMAIL") == null)
                {
                    // Creates the form's EMAIL definition with field number 14 if it does not
                    // exist yet, and saves it at once, so it is stored even if no field ends up
                    // inserted.
                    var dc3 = new DC3
                    {
                        FormNumber = dc1.FormNum.Value,
                        FldName = "EMAIL",
                        Fld = "Email",
                        FldNumber = 14
                    };
                    context.DC3s.Add(dc3);
                    context.SaveChanges();
                }

                if (context.DC3s.FirstOrDefault(dc3 => dc3.FormNumber == dc1.FormNum.Value && dc3.FldName == "EMAIL OPT-OUT") == null)
                {
                    // Same for the EMAIL OPT-OUT definition, with field number 15 and Fld
                    // "BatchPrint".
                    var dc3 = new DC3
                    {
                        FormNumber = dc1.FormNum.Value,
                        FldName = "EMAIL OPT-OUT",
                        Fld = "BatchPrint",
                        FldNumber = 15
                    };
                    context.DC3s.Add(dc3);
                    context.SaveChanges();
                }

                DC2 currentDC2 = fieldsCollectionViewSource.View.CurrentItem as DC2;
                if (currentDC2 == null) return;

                DC2 newDc2 = new DC2();
                // The new field takes the current field's position and every field at or after
                // that position moves down by one. The new row is excluded so that it does not
                // move as well. This needs a current field; with none, nothing is inserted.
                newDc2.Pos1 = currentDC2.Pos1;
                newDc2.DC1 = dc1;
                dc1.Fields.Add(newDc2);

                // Example: with fields at positions 1, 2 and 3 and the current field at 2, the new
                // row takes 2, the old 2 becomes 3 and the old 3 becomes 4.
                foreach (var i in dc1.Fields.Where(i => i.Pos1 >= currentDC2.Pos1 && i != newDc2))
                    i.Pos1 += 1;

                //select the item in the dc2 collection view source
                fieldsCollectionViewSource.View.MoveCurrentTo(newDc2);
                // The inserted row is made current and scrolled into view; like other additions,
                // it is saved later.
                fieldsDataGrid.ScrollIntoView(newDc2);
            }
        }
    }
}
