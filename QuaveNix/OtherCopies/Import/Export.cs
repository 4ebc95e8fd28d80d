/*
 * Writes payers, each followed by its payees, to one CSV file whose columns come from layout
 * records in a settings database. ExportPayersAndPayees finds the payer layout by form number and
 * format. Each payer row's values are read by reflection from properties whose names match a
 * converted layout field name, ignoring case. Columns run from position 1 to the highest Pos1,
 * with blanks for gaps. A header row comes before the first payer row and before each payer's
 * payee block.
 */
using System;
using System.Linq;
using System.Windows;
using QuaveNix.Data;
using Microsoft.Win32;
using CsvHelper;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using CsvHelper.Configuration;
using System.Collections.Generic;

namespace QuaveNix.Import
{
    public class Export
    {
        public void ExportPayersAndPayees(string fileName, List<Payer> payers, float? payerFormat, float? payeeFormat)
        {
            using (MagSettingsContext ctx = new MagSettingsContext())
            {
                // First throws if no layout has the payer form number and the given payerFormat.
                ImportLayout payerDc1 = ctx.DC1s.First(dc1 => dc1.FormNum == DC1.FormNums.Payer && dc1.Format == payerFormat);

                // Only want fields that are setup from the DC configuration
                var payerdc2s = payerDc1.Fields
                    .OrderBy(dc2 => dc2.Pos1);
                var payerProperties = typeof(Payer).GetProperties();
                // Max over an empty field list gives null, so the column loops below never run;
                // with positions 1, 2 and 5, columns 3 and 4 get a null header and an empty value.
                float? maxPayerPos = payerdc2s.Max(d => d.Pos1);
                float? maxPayeePos;

                // The file is created or overwritten; QuoteAllFields quotes every field, empty
                // ones included.
                using (StreamWriter streamWriter = new StreamWriter(fileName))
                using (CsvWriter writer = new CsvWriter(streamWriter, new Configuration { QuoteAllFields = true }))
                {
                    bool first = true;
                    foreach (var payer in payers)
                    {
                        // Need to output Headers for Payer File?
                        if (first)
                        {
                            writer.WriteField("RecordInd");
                            writer.WriteField("PayerFormat");
                            writer.WriteField("PayeeFormat");
                            // The loop counter is an int, so a fractional position such as 2.5
                            // never matches any column.
                            for (int idx = 1; idx <= maxPayerPos; idx++)
                            {
                                var dc2 = payerdc2s.FirstOrDefault(d => d.Pos1 == idx);
                                writer.WriteField(dc2?.Fld);
                            }
                            writer.NextRecord();
                            first = false;
                        }

                        // Payer rows start with "0" in the RecordInd column, while payee rows have
                        // no indicator or format columns.
                        writer.WriteField("0");
                        // The "#" format drops decimals and yields an empty string for 0 or null,
                        // so 2.0 is written as "2".
                        writer.WriteField(string.Format("{0:#}", payerDc1.Format));
                        writer.WriteField(string.Format("{0:#}", payeeFormat));
                        for (int idx = 1; idx <= maxPayerPos; idx++)
                        {
                            var dc2 = payerdc2s.FirstOrDefault(d => d.Pos1 == idx);
                            var fieldName = Utilities.ConvertToNewFieldName(dc2?.Fld);
                            // SingleOrDefault throws if two properties differ only in case, and
                            // gives null when none matches, which is written as an empty field.
                            var value = payerProperties.SingleOrDefault(p => String.Equals(p.Name, fieldName, StringComparison.CurrentCultureIgnoreCase))?.GetValue(payer);
                            if (value != null)
                                writer.WriteField(value.ToString());
                            else
                                writer.WriteField(string.Empty);
                        }
                        writer.NextRecord();

                        // Retrieve and Sort payees by name (no other sort defined)
                        var payees = payer.Payees().OrderBy(p => p.Name);
                        // If payer has payees, output
                        if (payees.Count() > 0)
                        {
                            // Resetting the flag also makes the payer header be written again
                            // before the next payer's row.
                            first = true;
                            // The payee type reported by the payer decides which form number's
                            // layout is used.
                            Type payeeType = payer.GetPayeesType();
                            var formNum = Utilities.ConvertTypeToFormNumber(payeeType);
                            // Single throws unless exactly one layout has this form number and
                            // the payeeFormat argument as its Format. A null payeeFormat selects
                            // Format 1.
                            var requestedPayeeFormat = payeeFormat ?? 1;
                            var payeeDc2s = ctx.DC1s.Single(
                                dc1 => dc1.FormNum == formNum &&
                                dc1.Format == requestedPayeeFormat).Fields
                                .OrderBy(dc2 => dc2.Pos1);

                            // Computed per payer, since payers can have payees of different types
                            // and so different layouts.
                            maxPayeePos = payeeDc2s.Max(d => d.Pos1);
                            // Write Headers
                            for (int idx = 1; idx <= maxPayeePos; idx++)
                            {
                                // The payee header is written immediately after the payer row,
                                // with no separating blank record.
                                var dc2 = payeeDc2s.FirstOrDefault(d => d.Pos1 == idx);
                                writer.WriteField(dc2?.Fld);
                            }
                            writer.NextRecord();

                            // Write Payee Rows
                            var payeeProperties = payeeType.GetProperties();
                            foreach (var payee in payees)
                            {
                                for (int idx = 1; idx <= maxPayeePos; idx++)
                                {
                                    var dc2 = payeeDc2s.FirstOrDefault(d => d.Pos1 == idx);
                                    var fieldName = Utilities.ConvertToNewFieldName(dc2?.Fld);
                                    // Same lookup as for payers, but against the payee type's
                                    // properties.
                                    var value = payeeProperties.SingleOrDefault(p => String.Equals(p.Name, fieldName, StringComparison.CurrentCultureIgnoreCase))?.GetValue(payee);
                                    if (value != null)
                                        writer.WriteField(value.ToString());
                                    else
                                        writer.WriteField(string.Empty);
                                }
                                writer.NextRecord();
                            }
                        }
                    }
                }
            }
        }
    }
}
