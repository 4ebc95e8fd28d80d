/*
 * Extension methods on a ReportViewer pick a report definition by its embedded resource name, give
 * it a display name, bind its data under the dataset name the definition expects, and set its
 * parameters. SaveToPDF then renders whatever the viewer was last given, so a Run overload must
 * come first. Several overloads share two steps: they shift the viewer's page margins by the
 * request's adjustments, never below zero, and pass the embedded Watermark.png as Base64 text.
 * CalculateTotalDetails touches no viewer; it turns a payer's payees into the rows and columns of
 * the totals detail report.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace QuaveNix.Printing {
    /// <summary>
    /// What ReportWindow.Run sets on its viewer for a form request, the totals summary, the
    /// 1094-B/C transmittals and the IRS/SSA transmittal summaries, and its SaveToPDF, and the rows
    /// of the totals detail report. It stands outside the window (a WPF type) so that
    /// these reports are also made where WPF does not run (under Mono, in the tests).
    /// </summary>
    public static class ReportViewerRuns {
        /// <summary>
        /// Fills in a missing DisplayName from the report name by substring match, then binds the
        /// request's first table and sets only the parameters this report declares.
        /// </summary>
        public static void Run(this ReportViewer reportViewer, ReportRequest request) {
            if (string.IsNullOrEmpty(request.DisplayName)) {
                // The checks run in order, ignoring case, and the first hit wins, so a longer name
                // is tested before any name it contains: Form1098C before Form1098, Form1099CAP
                // before Form1099C, Form1099SA and Form1099SB before Form1099S, Form5498ESA before
                // Form5498SA before Form5498, and FormW2G before FormW2. A report named with
                // Form1099CAP would otherwise be labelled Form 1099-C.
                if (request.ReportName.IndexOf("Form1042S", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1042-S";
                } else if (request.ReportName.IndexOf("Form1095B", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1095-B";
                } else if (request.ReportName.IndexOf("Form1095C", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1095-C";
                } else if (request.ReportName.IndexOf("Form1097BTC", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1097-BTC";
                } else if (request.ReportName.IndexOf("Form1098C", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1098-C";
                } else if (request.ReportName.IndexOf("Form1098E", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1098-E";
                } else if (request.ReportName.IndexOf("Form1098F", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1098-F";
                } else if (request.ReportName.IndexOf("Form1098T", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1098-T";
                } else if (request.ReportName.IndexOf("Form1098Q", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1098-Q";
                } else if (request.ReportName.IndexOf("Form1098", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1098";
                } else if (request.ReportName.IndexOf("Form1099A", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-A";
                } else if (request.ReportName.IndexOf("Form1099B", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-B";
                } else if (request.ReportName.IndexOf("Form1099CAP", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-CAP";
                } else if (request.ReportName.IndexOf("Form1099C", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-C";
                } else if (request.ReportName.IndexOf("Form1099DIV", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-DIV";
                } else if (request.ReportName.IndexOf("Form1099G", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-G";
                } else if (request.ReportName.IndexOf("Form1099INT", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-INT";
                } else if (request.ReportName.IndexOf("Form1099K", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-K";
                } else if (request.ReportName.IndexOf("Form1099LTC", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-LTC";
                } else if (request.ReportName.IndexOf("Form1099LS", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-LS";
                } else if (request.ReportName.IndexOf("Form1099MISC", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-MISC";
                } else if (request.ReportName.IndexOf("Form1099NEC", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-NEC";
                } else if (request.ReportName.IndexOf("Form1099OID", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-OID";
                } else if (request.ReportName.IndexOf("Form1099PATR", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-PATR";
                } else if (request.ReportName.IndexOf("Form1099Q", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-Q";
                } else if (request.ReportName.IndexOf("Form1099R", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-R";
                } else if (request.ReportName.IndexOf("Form1099SA", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-SA";
                } else if (request.ReportName.IndexOf("Form1099SB", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-SB";
                } else if (request.ReportName.IndexOf("Form1099S", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 1099-S";
                } else if (request.ReportName.IndexOf("Form3921", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 3921";
                } else if (request.ReportName.IndexOf("Form3922", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 3922";
                } else if (request.ReportName.IndexOf("Form5498ESA", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 5498-ESA";
                } else if (request.ReportName.IndexOf("Form5498SA", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 5498-SA";
                } else if (request.ReportName.IndexOf("Form5498", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form 5498";
                } else if (request.ReportName.IndexOf("FormW2G", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form W-2G";
                } else if (request.ReportName.IndexOf("FormW2", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName = "Form W-2";
                }

                // The suffix is added only while the caller gave no name of its own; a name with
                // no form match becomes just " Substitute", leading space included.
                if (request.ReportName.IndexOf("Substitute", StringComparison.CurrentCultureIgnoreCase) != -1) {
                    request.DisplayName += " Substitute";
                }
            }

            // The resource, display name and margins are set only when the viewer switches to
            // another report, so running the same report again does not add the margin adjustments
            // a second time: a left margin of 100 with an adjustment of 25 becomes 125 once, not
            // 150 on the next run.
            if (reportViewer.LocalReport.ReportEmbeddedResource != request.ReportName) {
                reportViewer.LocalReport.ReportEmbeddedResource = request.ReportName;
                reportViewer.LocalReport.DisplayName = request.DisplayName;

                System.Drawing.Printing.PageSettings page = reportViewer.GetPageSettings();
                // Margins are in hundredths of an inch; the adjustment is added to the current
                // margin and a negative sum is clamped to zero, e.g. 20 plus -50 gives -30, stored
                // as 0.
                int left = page.Margins.Left + request.LeftMarginAdjustment;
                page.Margins.Left = left < 0 ? 0 : left;
                int top = page.Margins.Top + request.TopMarginAdjustment;
                page.Margins.Top = top < 0 ? 0 : top;
                reportViewer.SetPageSettings(page);
            }

            // Clearing first leaves exactly one data source when the viewer is reused; only the
            // first table of the request's DataSet is bound, through its DefaultView, under the
            // name DataSetPayees.
            reportViewer.LocalReport.DataSources.Clear();
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("DataSetPayees", request.DataSet.Tables[0].DefaultView));

            // The parameters the loaded report defines; each block below sets a value only when
            // the report declares a parameter of that name, matched ignoring case, because the
            // form reports do not all define the same ones.
            var parameters = reportViewer.LocalReport.GetParameters();

            if (parameters.SingleOrDefault(p => p.Name.Equals("PrePrinted", StringComparison.CurrentCultureIgnoreCase)) != null) {
                // Booleans go in as their text, "True" or "False".
                reportViewer.LocalReport.SetParameters(new ReportParameter("PrePrinted", request.PrePrinted.ToString()));
            }

            if (parameters.SingleOrDefault(p => p.Name.Equals("MaskTin", StringComparison.CurrentCultureIgnoreCase)) != null) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("MaskTin", request.MaskTin.ToString()));
            }

            if (parameters.SingleOrDefault(p => p.Name.Equals("ShowInstructions", StringComparison.CurrentCultureIgnoreCase)) != null) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("ShowInstructions", request.ShowInstructions.ToString()));
            }

            if (parameters.SingleOrDefault(p => p.Name.Equals("Year", StringComparison.CurrentCultureIgnoreCase)) != null) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("Year", request.Year));
            }

            if (parameters.SingleOrDefault(p => p.Name.Equals("Copy", StringComparison.CurrentCultureIgnoreCase)) != null) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("Copy", request.Copy));
            }

            // The second and third form adjustments are passed as their text, for reports that
            // declare them.
            if (parameters.SingleOrDefault(p => p.Name.Equals("SecondFormAdjustment", StringComparison.CurrentCultureIgnoreCase)) != null) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("SecondFormAdjustment", request.SecondFormAdjustment.ToString()));
            }

            if (parameters.SingleOrDefault(p => p.Name.Equals("ThirdFormAdjustment", StringComparison.CurrentCultureIgnoreCase)) != null) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("ThirdFormAdjustment", request.ThirdFormAdjustment.ToString()));
            }

            if (parameters.SingleOrDefault(p => p.Name.Equals("EMailing", StringComparison.CurrentCultureIgnoreCase)) != null) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("EMailing", request.EMailing.ToString()));
            }

            // The watermark is sent only for evaluation requests, and only to reports that declare
            // the parameter; other runs set no watermark here.
            if (request.Evaluation) {
                if (parameters.SingleOrDefault(p => p.Name.Equals("Watermark", StringComparison.CurrentCultureIgnoreCase)) != null) {
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaveNix.Printing.Watermark.png")) {
                        // The whole embedded PNG is read into a buffer sized by the stream's
                        // length and handed to the report as Base64 text.
                        byte[] bytes = new byte[stream.Length];
                        stream.Read(bytes, 0, bytes.Length);
                        reportViewer.LocalReport.SetParameters(new ReportParameter("Watermark", Convert.ToBase64String(bytes)));
                    }
                }
            }
        }

        /// <summary>
        /// Flattens each payer's totals into one list of report rows, appends a payee count row per
        /// payer, then loads the totals summary report.
        /// </summary>
        public static void Run(this ReportViewer reportViewer, AmountsTotals amountsSummaries) {
            List<AmountTotal> amountTotals = new List<AmountTotal>();
            foreach (AmountTotals totals in amountsSummaries) {
                amountTotals.AddRange(totals.Values);
                // The extra row holds the payer's number of payees as its value, e.g. 12 payees
                // give 12, with sort key "z" so it follows that payer's amount rows whose keys
                // sort before it.
                amountTotals.Add(new AmountTotal {
                    PayerRecordNumber = totals.Payer.RecordNumber,
                    PayerName = totals.Payer.Name,
                    PayerEin = totals.Payer.Ein,
                    PayerFileType = totals.Payer.FileType,
                    FieldName = "NumberOfPayees",
                    Description = "Number of Payees",
                    Value = totals.Payees.Count,
                    Sort = "z",
                    Selected = false
                });
            }

            // The rows are bound under DataSet1, the dataset name the totals summary report reads.
            var dataSource = new ReportDataSource("DataSet1", amountTotals);
            reportViewer.LocalReport.DataSources.Add(dataSource);

            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.TotalsSummaryReport.rdlc";
            reportViewer.LocalReport.DisplayName = "Totals";

            // Corrected is passed to the report as the collection holds it.
            reportViewer.LocalReport.SetParameters(new ReportParameter("Corrected", amountsSummaries.Corrected));
        }

        /// <summary>
        /// The rows of the payer's totals detail report (PayeesWindow.ShowTotals): one row per payee,
        /// one column per amount sort key. Amounts that share a key (state 1 and state 2) are added,
        /// as CalculateAmountsTotal adds them for the summary; a column without amounts stays blank.
        /// </summary>
        public static Reports.TotalDetails CalculateTotalDetails<T>(Data.Payer payer) where T : Data.Payee {
            // The payer travels with the rows for the report header; Columns, keyed by sort key,
            // grows as new keys appear.
            var totalDetails = new Reports.TotalDetails() { Payer = payer };
            // Payees are listed by name, one row each, with the TIN masked.
            foreach (var payee in payer.Payees<T>().OrderBy(p => p.Name)) {
                // St1 and St2 are read by reflection because only some payee types have them; a
                // type without the property, or with a non-string one, leaves them null.
                var totalDetail = new Reports.TotalDetails.TotalDetail() {
                    RecordNumber = payee.RecordNumber,
                    Account = payee.Account,
                    Address = payee.Address,
                    Name = payee.Name,
                    Tin = Utilities.MaskTin(payee.Tin),
                    St1 = typeof(T).GetProperty("St1")?.GetValue(payee) as string,
                    St2 = typeof(T).GetProperty("St2")?.GetValue(payee) as string,
                };
                // Each amount goes to the column of its sort key; a key seen for the first time,
                // under any payee, opens the next column.
                foreach (var amount in payee.GetAmounts()) {
                    if (!totalDetails.Columns.TryGetValue(amount.Sort, out var column)) {
                        // Columns are numbered in order of first appearance: the first key gets
                        // Amount1, the next Amount2, and a later payee's amount with an existing
                        // key reuses that column. The column's description comes from the first
                        // amount seen with the key.
                        column = new Reports.TotalDetails.Column() { Sort = amount.Sort, Description = amount.Description, AmountField = "Amount" + (totalDetails.Columns.Count + 1) };
                        totalDetails.Columns.Add(amount.Sort, column);
                    }
                    // AmountField names a property of TotalDetail, so the row type needs an
                    // AmountN property for every column opened.
                    var property = typeof(Reports.TotalDetails.TotalDetail).GetProperty(column.AmountField);
                    // A null amount is skipped, so a payee with no value under a column stays null
                    // there and prints blank; otherwise the value is added to what the row already
                    // holds, e.g. state 1 at 100 and state 2 at 50 under one key give 150.
                    if (amount.Value != null) {
                        property.SetValue(totalDetail, ((decimal?)property.GetValue(totalDetail) ?? 0) + amount.Value);
                    }
                }
                totalDetails.Add(totalDetail);
            }
            // Columns are only ever added, so a column opened by any one payee appears for every
            // row.
            return totalDetails;
        }

        /// <summary>
        /// Loads the paper 1094-B transmittal and passes each field as a report parameter; no data
        /// source is bound.
        /// </summary>
        public static void Run(this ReportViewer reportViewer, Reports.Form1094BRequest form1094BRequest) {
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.Form1094B.rdlc";
            reportViewer.LocalReport.DisplayName = "Paper Filing 1094-B Transmittal";

            reportViewer.LocalReport.SetParameters(new ReportParameter("Year", form1094BRequest.Year));
            reportViewer.LocalReport.SetParameters(new ReportParameter("PrePrinted", form1094BRequest.PrePrinted.ToString()));

            // Name and Name2 are trimmed and joined with one space, Name2 only when it is not
            // blank: "North " and " Supply" give "North Supply".
            string name = form1094BRequest.Name?.Trim();
            if (!string.IsNullOrWhiteSpace(form1094BRequest.Name2)) {
                name = name + " " + form1094BRequest.Name2?.Trim();
            }
            reportViewer.LocalReport.SetParameters(new ReportParameter("Name", name));

            // Address and Address2 are joined the same way.
            string address = form1094BRequest.Address.Trim();
            if (!string.IsNullOrWhiteSpace(form1094BRequest.Address2)) {
                address = address + " " + form1094BRequest.Address2.Trim();
            }
            reportViewer.LocalReport.SetParameters(new ReportParameter("Address", address));

            reportViewer.LocalReport.SetParameters(new ReportParameter("City", form1094BRequest.City));
            reportViewer.LocalReport.SetParameters(new ReportParameter("State", form1094BRequest.State));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Zip", form1094BRequest.Zip));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Ein", form1094BRequest.Ein));
            reportViewer.LocalReport.SetParameters(new ReportParameter("TinType", form1094BRequest.TinType)); // EIN or SSN
            reportViewer.LocalReport.SetParameters(new ReportParameter("Contact", form1094BRequest.Contact));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Phone", form1094BRequest.Phone));
            reportViewer.LocalReport.SetParameters(new ReportParameter("NumForms", form1094BRequest.NumForms.ToString()));

            // Here the margin adjustments are applied on each call, added to the viewer's current
            // margins and clamped at zero.
            System.Drawing.Printing.PageSettings page = reportViewer.GetPageSettings();
            int left = page.Margins.Left + form1094BRequest.LeftMarginAdjustment;
            page.Margins.Left = left < 0 ? 0 : left;
            int top = page.Margins.Top + form1094BRequest.TopMarginAdjustment;
            page.Margins.Top = top < 0 ? 0 : top;
            reportViewer.SetPageSettings(page);

            // The watermark here follows whether the product is activated, not a flag on the
            // request.
            if (!Settings.IsActivated) {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaveNix.Printing.Watermark.png")) {
                    byte[] bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    reportViewer.LocalReport.SetParameters(new ReportParameter("Watermark", Convert.ToBase64String(bytes)));
                }
            }
        }

        /// <summary>
        /// Loads the paper 1094-C transmittal with only the year, the pre-printed flag, the margins
        /// and the watermark.
        /// </summary>
        public static void Run(this ReportViewer reportViewer, Reports.Form1094CRequest form1094CRequest) {
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.Form1094C.rdlc";
            reportViewer.LocalReport.DisplayName = "Paper Filing 1094-C Transmittal";

            reportViewer.LocalReport.SetParameters(new ReportParameter("Year", form1094CRequest.Year));
            reportViewer.LocalReport.SetParameters(new ReportParameter("PrePrinted", form1094CRequest.PrePrinted.ToString()));

            System.Drawing.Printing.PageSettings page = reportViewer.GetPageSettings();
            int left = page.Margins.Left + form1094CRequest.LeftMarginAdjustment;
            page.Margins.Left = left < 0 ? 0 : left;
            int top = page.Margins.Top + form1094CRequest.TopMarginAdjustment;
            page.Margins.Top = top < 0 ? 0 : top;
            reportViewer.SetPageSettings(page);

            if (!Settings.IsActivated) {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaveNix.Printing.Watermark.png")) {
                    byte[] bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    reportViewer.LocalReport.SetParameters(new ReportParameter("Watermark", Convert.ToBase64String(bytes)));
                }
            }
        }

        /// <summary>
        /// Loads the SSA transmittal: the request object itself is bound as the data under
        /// DataSet1, and its fields also go in as parameters.
        /// </summary>
        public static void Run(this ReportViewer reportViewer, Reports.FormSSASummaryRequest formSSASummaryRequest) {
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.SSASummary.rdlc";
            reportViewer.LocalReport.DisplayName = "SSA Transmittal 6559";

            var dataSource = new ReportDataSource("DataSet1", formSSASummaryRequest);
            reportViewer.LocalReport.DataSources.Add(dataSource);

            reportViewer.LocalReport.SetParameters(new ReportParameter("YearToFile", formSSASummaryRequest.YearToFile.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("FileName", formSSASummaryRequest.Filename));
            reportViewer.LocalReport.SetParameters(new ReportParameter("FileSize", formSSASummaryRequest.FileSize.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Transmitter", formSSASummaryRequest.Transmitter));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Transmitter2", formSSASummaryRequest.Transmitter2));
            reportViewer.LocalReport.SetParameters(new ReportParameter("TransmitterEin", formSSASummaryRequest.TransmitterEin));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Contact", formSSASummaryRequest.Contact));
            reportViewer.LocalReport.SetParameters(new ReportParameter("ContactPhone", formSSASummaryRequest.ContactPhone));
            reportViewer.LocalReport.SetParameters(new ReportParameter("TypeOfData", formSSASummaryRequest.TypeOfData));

            // Subreports of this report take their data from the handler below when the report is
            // processed.
            reportViewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
        }

        /// <summary>
        /// Hands every subreport the main report's first data source, here the SSA request,
        /// clearing what the subreport had so it holds only that one.
        /// </summary>
        static void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e) {
            e.DataSources.Clear();
            e.DataSources.Add(((LocalReport)sender).DataSources[0]);
        }

        /// <summary>
        /// Loads the IRS transmittal; all values go in as parameters and no data source is bound.
        /// </summary>
        public static void Run(this ReportViewer reportViewer, Reports.FormIRSSummaryRequest formIRSSummaryRequest) {
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.IRSSummary.rdlc";
            reportViewer.LocalReport.DisplayName = "IRS Transmittal 4804";

            reportViewer.LocalReport.SetParameters(new ReportParameter("YearToFile", formIRSSummaryRequest.YearToFile.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("TCC", formIRSSummaryRequest.TCCNumber));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Original", formIRSSummaryRequest.Original.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Replacement", formIRSSummaryRequest.Replacement.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Correction", formIRSSummaryRequest.Correction.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Second", formIRSSummaryRequest.Second.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Test", formIRSSummaryRequest.Test.ToString()));
            // The payer and payee counts for 1099 and for 1042 forms are set only when there is at
            // least one payer of that kind; with zero those parameters are not set.
            if (formIRSSummaryRequest.NumberOf1099Payers > 0) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("Number1099Payers", formIRSSummaryRequest.NumberOf1099Payers.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Number1099Payees", formIRSSummaryRequest.NumberOf1099Payees.ToString()));
            }
            if (formIRSSummaryRequest.NumberOf1042Payers > 0) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("Number1042Payers", formIRSSummaryRequest.NumberOf1042Payers.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Number1042Payees", formIRSSummaryRequest.NumberOf1042Payees.ToString()));
            }
            reportViewer.LocalReport.SetParameters(new ReportParameter("FileName", formIRSSummaryRequest.Filename));
            reportViewer.LocalReport.SetParameters(new ReportParameter("FileSize", formIRSSummaryRequest.FileSize.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Transmitter", formIRSSummaryRequest.Transmitter));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Business", formIRSSummaryRequest.Transmitter));
        }

        /// <summary>
        /// Renders the report last set up by a Run overload to PDF with default device settings and
        /// writes the bytes to the file, creating it or overwriting an existing one; the MIME type,
        /// encoding, extension, stream ids and warnings are not used.
        /// </summary>
        public static void SaveToPDF(this ReportViewer reportViewer, string filename) {
            Warning[] warnings;
            string[] streamids;
            string mimeType;
            string encoding;
            string extension;

            byte[] bytes = reportViewer.LocalReport.Render(
                "PDF", 
                null,
                out mimeType, 
                out encoding,
                out extension,
                out streamids, 
                out warnings);

            using (FileStream fs = new FileStream(filename, FileMode.Create)) {
                fs.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
