/*
 * Lets a user submit an existing FIRE-format text file by hand. The browse handler reads the
 * file's first records to prefill the kind, test flag, contact email and original/correction
 * choice. The submit handler then takes whatever the controls hold, including any manual edits,
 * wraps the file in a Data.EFile and sends it through FireService.
 */
using QuaveNix.Data;
using QuaveNix.EFile;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.EFile
{
    public partial class ManualEFileWindow : Window
    {
        public ManualEFileWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends the file named in the text box as the only attachment, of kind "E-File". The flags
        /// go out as "Y"/"N" strings read from the controls as they stand, and replacement is
        /// always "N".
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            Data.EFile eFile = new Data.EFile();
            EFileAttachment attachment = new EFileAttachment()
            {
                Kind = "E-File",
                OriginalFilename = Path.GetFileName(filenameTextBox.Text)
            };
            attachment.Load(filenameTextBox.Text);
            eFile.Attachments.Add(attachment);
            if (kind1042S.IsChecked.GetValueOrDefault())
            {
                eFile.Kind = "1042S";
            }
            else if (kind1099.IsChecked.GetValueOrDefault())
            {
                eFile.Kind = "1099";
            }
            eFile.IsTest = testCheckBox.IsChecked.GetValueOrDefault() ? "Y" : "N";
            eFile.IsOriginal = originalRadioButton.IsChecked.GetValueOrDefault() ? "Y" : "N";
            eFile.IsCorrection = correctionRadioButton.IsChecked.GetValueOrDefault() ? "Y" : "N";
            eFile.IsReplacement = "N";
            eFile.ContactEmail = eMailTextBox.Text.Trim();
            await FireService.SubmitAsync(eFile);
        }

        /// <summary>
        /// Prefills the controls from one chosen .txt file. Only a file whose first line starts
        /// with "T" changes anything beyond the filename.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "FIRE Site E-File|*.txt";
            openFileDialog.AddExtension = true;
            openFileDialog.Multiselect = false;
            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                filenameTextBox.Text = openFileDialog.FileName;
                using (StreamReader reader = new StreamReader(filenameTextBox.Text))
                {
                    var lineT = reader.ReadLine();
                    if (lineT != null && lineT.StartsWith("T"))
                    {
                        // A T line longer than 800 characters is treated as a 1042-S record, and
                        // any shorter one as a 1099 record.
                        var is1042S = lineT.Length > 800;
                        if (is1042S)
                        {
                            kind1042S.IsChecked = true;
                            // The four characters at offset 194 must read "TEST". The email box is
                            // cleared because this layout does not supply an email.
                            testCheckBox.IsChecked = lineT.Substring(194, 4)=="TEST";
                            eMailTextBox.Text = String.Empty;
                            var lineW = reader.ReadLine();
                            if (lineW != null && lineW.StartsWith("W"))
                            {
                                // Any character other than "0" or "1" after the W code leaves both
                                // radio buttons unchecked.
                                originalRadioButton.IsChecked = lineW.Substring(1, 1) == "0";
                                correctionRadioButton.IsChecked = lineW.Substring(1, 1) == "1";
                            }
                        }
                        else
                        {
                            kind1099.IsChecked = true;
                            // A "T" at offset 27 marks a test file. The email is the 50 characters
                            // at offset 358, trimmed.
                            testCheckBox.IsChecked = lineT.Substring(27, 1) == "T";
                            eMailTextBox.Text = lineT.Substring(358, 50).Trim();
                            var lineA = reader.ReadLine();
                            // An optional A line is skipped so that the following line can be
                            // checked for a B record.
                            if (lineA != null && lineA.StartsWith("A"))
                            {
                                lineA = reader.ReadLine();
                            }
                            if (lineA != null && lineA.StartsWith("B"))
                            {
                                // A blank at offset 5 of the B line means original, and any other
                                // character means correction.
                                originalRadioButton.IsChecked = lineA.Substring(5, 1) == " ";
                                correctionRadioButton.IsChecked = lineA.Substring(5, 1) != " ";
                            }
                        }
                    }
                }
            }
        }
    }
}
