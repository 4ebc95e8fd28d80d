/*
 * Writes payers and their payees to a quoted CSV file whose columns come from layout rows in
 * MagSettingsContext: each DC1 row stands for a form and a format, and its Fields give each
 * column's name and position. ExportPayersAndPayees loads the payer layout once and writes a payer
 * header. For each payer it then writes a row holding a record indicator, both formats and the
 * payer's values. If the payer has payees, a payee header follows, then one row per payee. Values
 * are found by reflection, matching each converted field name to a property name without regard to
 * case.
 */
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;

[assembly: System.CLSCompliant(false)]
namespace QuaveNix.Import
{
    public class Export
    {
        /// <summary>
        /// First throws if no payer layout row matches payerFormat. Single throws for a payer whose
        /// payee form has zero or several layout rows for the payee format. The CSV writer and
        /// stream are closed before the context is disposed.
        /// </summary>
        public void ExportPayersAndPayees(string fileName, List<Payer> payers, float? payerFormat, float? payeeFormat)
        {
            using (var dc = new MagSettingsContext())
            {
                // Look up the DC1 record for the payer record based on the 0 format and the payer format specified
                var payerDC = dc.DC1s.First(dc1 => dc1.FormNum == DC1.FormNums.Payer && dc1.Format == payerFormat);
                var payerColumns = payerDC.Fields.OrderBy(dc2 => dc2.Pos1);
                var payerProperties = typeof(Payer).GetProperties();
                var maxPositionPayer = payerColumns.Max(d => d.Pos1);

                using (var writer = new StreamWriter(fileName))
                {
                    // ShouldQuote returning true wraps every field in quotes, empty ones included.
                    using (var csv = new CsvWriter(writer, new CsvHelper.Configuration.Configuration { ShouldQuote = (field, context) => true }))
                    {
                        // Write the headers since this is the first time
                        bool first = true;

                        foreach (var payer in payers)
                        {
                            if (first)
                            {
                                // Write out the payer headers
                                csv.WriteField("RecordInd");
                                csv.WriteField("PayerFormat");
                                csv.WriteField("PayeeFormat");
                                // Columns run from position 1 to the highest Pos1, so a gap gets a
                                // blank header: fields at positions 1, 2 and 4 give four columns
                                // with the third empty, keeping each column at its stored
                                // position.
                                for (int idx = 1; idx <= maxPositionPayer; idx++)
                                {
                                    var field = payerColumns.FirstOrDefault(d => d.Pos1 == idx);
                                    csv.WriteField(field?.Fld);
                                }
                                csv.NextRecord();
                                first = false;
                            }

                            // Write the data 
                            csv.WriteField("0"); // Payer record
                            // The # format prints a whole number, so format 2 gives "2", while a
                            // null payeeFormat prints nothing.
                            csv.WriteField(String.Format("{0:#}", payerDC.Format));
                            csv.WriteField(String.Format("{0:#}", payeeFormat));
                            for (int idx = 1; idx <= maxPositionPayer; idx++)
                            {
                                var field = payerColumns.FirstOrDefault(d => d.Pos1 == idx);
                                string fieldName = Utilities.ConvertToNewFieldName(field?.Fld);
                                // SingleOrDefault throws if two properties differ only in case; a
                                // field with no matching property, or a null value, yields an
                                // empty field.
                                var fieldValue = payerProperties.SingleOrDefault(p => string.Equals(p.Name, fieldName, StringComparison.CurrentCultureIgnoreCase))?.GetValue(payer);

                                if (fieldValue != null)
                                    csv.WriteField(fieldValue.ToString());
                                else
                                    csv.WriteField(string.Empty);
                            }
                            csv.NextRecord();

                            // Even though the DB says it should be a Set, the .Paycode setter keeps them in order
                            // but the DB won't give you an ordered list.
                            var payees = payer.Payees().OrderBy(p => p.Name);

                            // Write out the payee records
                            if (payees.Count() > 0)
                            {
                                // Setting first back to true means the payer header is written
                                // again before the next payer's row, once this payer has had
                                // payees.
                                first = true;
                                // We have to use reflection to get the payee properties                       

                                Type type = payer.GetPayeesType();
                                var formNum = Utilities.ConvertTypeToFormNumber(type);

                                // Single throws unless exactly one layout row exists for this form
                                // number with the requested payee format (format 1 when none is given).
                                var payeeDC = dc.DC1s.Single(dc1 => dc1.FormNum == formNum && dc1.Format == (payeeFormat ?? 1));
                                // Payee rows use their own layout and, unlike payer rows, carry no
                                // record indicator or format columns, so their values start in the
                                // first column.
                                var payeeColumns = payeeDC.Fields.OrderBy(dc2 => dc2.Pos1);
                                var maxPositionPayee = payeeColumns.Max(d => d.Pos1);

                                for (int idx = 1; idx <= maxPositionPayee; idx++)
                                {
                                    var field = payeeColumns.FirstOrDefault(d => d.Pos1 == idx);
                                    csv.WriteField(field?.Fld);
                                }
                                csv.NextRecord();

                                // Properties are read from the same type that picked the form
                                // number, so the layout and the reflected names refer to one payee
                                // class.
                                var payeeProperties = type.GetProperties();

                                foreach (var payee in payees)
                                {
                                    for (int idx = 1; idx <= maxPositionPayee; idx++)
                                    {
                                        var field = payeeColumns.FirstOrDefault(d => d.Pos1 == idx);
                                        string fieldName = Utilities.ConvertToNewFieldName(field?.Fld);
                                        var fieldValue = payeeProperties.SingleOrDefault(p => string.Equals(p.Name, fieldName, StringComparison.CurrentCultureIgnoreCase))?.GetValue(payee);
                                        if (fieldValue != null)
                                        {
                                            // Dates are written month first with a four-digit
                                            // year, for example 5 March 2021 becomes 03/05/2021;
                                            // the slash is replaced by the current culture's date
                                            // separator, and other values use their own ToString.
                                            if (fieldValue is DateTime)
                                            {
                                                DateTime dateTimeFieldValue = (DateTime)fieldValue;
                                                csv.WriteField(dateTimeFieldValue.ToString("MM/dd/yyyy"));
                                            }
                                            else
                                            {
                                                csv.WriteField(fieldValue.ToString());
                                            }
                                        }
                                        else
                                            csv.WriteField(string.Empty);
                                    }
                                    // Each payee ends its own record, and the next payer's row
                                    // follows directly after the last payee.
                                    csv.NextRecord();
                                }
                            } // payee
                        } // payer
                    }
                }
            }
        }
    }
}
