/*
 * Hosts a ReportViewer control in a WPF window and sets it up for many kinds of report request.
 * The constructor lets report expressions use the Functions assembly and hides unwanted export
 * formats. Each Run overload then either hands its request to reportViewer.Run or sets the
 * embedded RDLC, a DataSet1 data source and string report parameters itself, and sets the window
 * title. The printing and renderComplete flags are shared by the rendering and print event
 * handlers, so a print goes ahead only after rendering ends. SaveToPDF and SaveToExcel write the
 * current LocalReport to files, and the TotalDetails overload rewrites a report definition's table
 * in memory before loading it.
 */
using QuaveNix.Printing.Functions;
using Microsoft.CSharp;
using Microsoft.Reporting.WinForms;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using System.Windows;
using System.Xml;

namespace QuaveNix.Printing {
    public partial class ReportWindow : Window {
        /// <summary>
        /// Asks for a print once rendering ends: reportViewer_RenderingComplete opens the print
        /// dialog when this is true and then clears it, so one request gives one dialog.
        /// </summary>
        private bool printing = false;
        /// <summary>
        /// True outside a RenderingBegin/RenderingComplete pair; while false, reportViewer_Print
        /// cancels the viewer's print. The constructor sets it true, so printing is allowed before
        /// any rendering has started.
        /// </summary>
        private bool renderComplete;

        public ReportWindow() {
            InitializeComponent();

            // Gives reports run in the sandbox app domain an unrestricted permission set, so
            // expressions that call custom code are not held to partial trust.
            reportViewer.LocalReport.SetBasePermissionsForSandboxAppDomain(new PermissionSet(PermissionState.Unrestricted));
            Type functionsType = typeof(Functions.Functions);
            try {
                // First tries to trust the Functions assembly in the current app domain by its
                // assembly-qualified name; if that call throws for any reason, the catch uses the
                // sandbox route instead.
                reportViewer.LocalReport.AddTrustedCodeModuleInCurrentAppDomain(functionsType.AssemblyQualifiedName);
            } catch {
                // Fallback: reads the assembly's evidence and registers its strong name as a
                // full-trust module for the sandbox app domain. The break keeps only the first
                // StrongName, and nothing is registered if the evidence has none.
                var evidences = Assembly.GetAssembly(functionsType).Evidence;
                foreach (var strongname in evidences.OfType<StrongName>()) {
                    reportViewer.LocalReport.AddFullTrustModuleInSandboxAppDomain(strongname);
                    break;
                }
            }
            // Runs once per window, before any Run overload has loaded a report.
            DisableUnwantedToolbarItems();

            renderComplete = true;
        }

        /// <summary>
        /// Hides only the WordOpenXML rendering extension. The Run overloads that call
        /// DisableUnwantedExportFormat hide ExcelOpenXML themselves, report by report.
        /// </summary>
        public void DisableUnwantedToolbarItems() {
            // Removes these strings from the export buttons
            DisableUnwantedExportFormat(reportViewer, "WordOpenXML");
        }

        /// <summary>
        /// Walks the local report's rendering extensions and, for each whose Name equals
        /// strFormatName ignoring case under the current culture, sets the private m_isVisible
        /// field to false through reflection. For example, "ExcelOpenXML" matches an extension
        /// named EXCELOPENXML. The call only ever sets the flag to false, so repeated calls have
        /// the same result. If the extension type had no such field, GetField would return null and
        /// SetValue would throw a NullReferenceException.
        /// </summary>
        public void DisableUnwantedExportFormat(ReportViewer reportViewer, string strFormatName) {
            foreach (RenderingExtension extension in reportViewer.LocalReport.ListRenderingExtensions()) {
                if (extension.Name.Equals(strFormatName, StringComparison.CurrentCultureIgnoreCase)) {
                    //Hack: use reflection to set internal field m_isVisible to false, 
                    //so it is not shown in UI of the ReportViewer
                    FieldInfo info = extension.GetType().GetField("m_isVisible", BindingFlags.Instance | BindingFlags.NonPublic);
                    info.SetValue(extension, false);
                }
            }
        }

        /// <summary>
        /// Once the window content has been shown, switches the viewer to print layout and
        /// page-width zoom.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e) {
            reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            reportViewer.ZoomMode = ZoomMode.PageWidth;
            reportViewer.ZoomPercent = 100;
        }

        /// <summary>
        /// Clears the flag as rendering starts, so prints are refused until
        /// reportViewer_RenderingComplete sets it again.
        /// </summary>
        private void reportViewer_RenderingBegin(object sender, CancelEventArgs e) {
            renderComplete = false;
        }

        /// <summary>
        /// Sets the flag first, so the print started below is not refused by reportViewer_Print.
        /// </summary>
        private void reportViewer_RenderingComplete(object sender, RenderingCompleteEventArgs e) {
            renderComplete = true;

            if (printing) {
                // Clearing printing after the dialog means a later re-render does not open the
                // dialog again.
                reportViewer.PrintDialog();
                printing = false;
            }
        }

        private void reportViewer_Print(object sender, ReportPrintEventArgs e) {
            // Printing is only allowed once the report has finished rendering
            if (renderComplete == false) {
                // Cancelling stops the viewer's own print while rendering is still in progress;
                // the message tells the user to try again.
                e.Cancel = true;
                MessageBox.Show("Please wait for the report to finish rendering and then print",
                    "Please wait", MessageBoxButton.OK);
            }
        }

        public void SaveToPDF(string filename) {
            // Hands off to reportViewer.SaveToPDF, which writes the current report to filename.
            reportViewer.SaveToPDF(filename);
        }

        public void SaveToExcel(string filename) {
            Warning[] warnings;
            string[] streamids;
            string mimeType;
            string encoding;
            string extension;

            // Renders the current local report as EXCELOPENXML with null device info and gets the
            // whole file back as one byte array. The out values (MIME type, encoding, extension,
            // stream ids, warnings) are required by Render but are not used here.
            byte[] bytes = reportViewer.LocalReport.Render(
                "EXCELOPENXML",
                null,
                out mimeType,
                out encoding,
                out extension,
                out streamids,
                out warnings);

            // FileMode.Create overwrites an existing file of the same name and creates it
            // otherwise.
            using (FileStream fs = new FileStream(filename, FileMode.Create)) {
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        public string SaveToPDF() {
            // Asks the user for a PDF path, with the report's DisplayName as the default file
            // name. Several Run overloads set DisplayName, and that name becomes this default.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "*PDF files (*.pdf)|*.pdf";
            saveFileDialog.FilterIndex = 2;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = reportViewer.LocalReport.DisplayName;

            // ShowDialog returns a nullable bool, so the comparison with true treats both cancel
            // (false) and null as no choice.
            if (saveFileDialog.ShowDialog() == true) {
                SaveToPDF(saveFileDialog.FileName);
                // After saving, the file is opened with its associated application, and the chosen
                // path is returned to the caller.
                Process.Start(saveFileDialog.FileName);
                return saveFileDialog.FileName;
            }

            // An empty string tells the caller the dialog was cancelled.
            return string.Empty;
        }

        private void Window_Closing(object sender, CancelEventArgs e) {
            // Stops any rendering still in progress when the window closes, passing a 0
            // millisecond timeout for the wait.
            reportViewer.CancelRendering(0);
        }

        public void Run(ReportRequest request) {
            // Hides Excel export for this report, then lets reportViewer.Run set up the report;
            // the title comes from the request's own DisplayName.
            DisableUnwantedExportFormat(reportViewer, "ExcelOpenXML");

            reportViewer.Run(request);
            Title = request.DisplayName;
        }

        public void Run(Reports.Form1094BRequest form1094BRequest) {
            DisableUnwantedExportFormat(reportViewer, "ExcelOpenXML");

            reportViewer.Run(form1094BRequest);
            // The title is read back from LocalReport.DisplayName after reportViewer.Run, so it
            // shows whatever name Run gave the report.
            Title = reportViewer.LocalReport.DisplayName;
        }

        public void Run(Reports.Form1094CRequest form1094CRequest) {
            DisableUnwantedExportFormat(reportViewer, "ExcelOpenXML");

            reportViewer.Run(form1094CRequest);
            Title = reportViewer.LocalReport.DisplayName;
        }

        public void Run(Reports.Form1096Request form1096Request) {
            DisableUnwantedExportFormat(reportViewer, "ExcelOpenXML");

            Title = "Paper Filing 1096 Transmittal";
            // The RDLC is chosen before any SetParameters call, because parameters are matched by
            // name against the loaded definition. DisplayName becomes the default PDF file name.
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.Form1096.rdlc";
            reportViewer.LocalReport.DisplayName = Title;

            reportViewer.LocalReport.SetParameters(new ReportParameter("Year", form1096Request.Year));
            // Every parameter is passed as a string. Nullable amounts below use ?.ToString(), so a
            // missing amount becomes a null parameter value instead of throwing.
            reportViewer.LocalReport.SetParameters(new ReportParameter("PrePrinted", form1096Request.PrePrinted.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("FileType", form1096Request.FileType));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Name", form1096Request.Name));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Name2", form1096Request.Name2));

            string address = form1096Request.Address;
            // A non-blank Address2 is added on a new line, so the single Address parameter holds
            // both lines: "line A" and "line B" become "line A" + NewLine + "line B". A blank
            // Address2 leaves Address as it is.
            if (!string.IsNullOrWhiteSpace(form1096Request.Address2)) {
                address = address + Environment.NewLine + form1096Request.Address2;
            }
            reportViewer.LocalReport.SetParameters(new ReportParameter("Address", address));

            reportViewer.LocalReport.SetParameters(new ReportParameter("CityStateZip", form1096Request.CityStateZip));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Contact", form1096Request.Contact));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Phone", form1096Request.Phone));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Fax", form1096Request.Fax));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Email", form1096Request.Email));
            reportViewer.LocalReport.SetParameters(new ReportParameter("Ein", form1096Request.Ein));
            reportViewer.LocalReport.SetParameters(new ReportParameter("TinType", form1096Request.TinType)); // EIN or SSN
            reportViewer.LocalReport.SetParameters(new ReportParameter("NumForms", form1096Request.NumForms.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("FedTax", form1096Request.FedTax?.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("TotalAmount", form1096Request.TotalAmount?.ToString()));
            
            // Moves the printed output by the request's adjustments, in the hundredths of an inch
            // that System.Drawing margins use, and clamps each margin at 0. For example, a left
            // margin of 25 with an adjustment of -40 gives -15, which is stored as 0, while an
            // adjustment of +10 gives 35.
            System.Drawing.Printing.PageSettings page = reportViewer.GetPageSettings();
            int left = page.Margins.Left + form1096Request.LeftMarginAdjustment;
            page.Margins.Left = left < 0 ? 0 : left;
            int top = page.Margins.Top + form1096Request.TopMarginAdjustment;
            page.Margins.Top = top < 0 ? 0 : top;
            reportViewer.SetPageSettings(page);

            // When Settings.IsActivated is false, the embedded Watermark.png is read into a byte
            // array and passed as a Base64 string in the Watermark parameter. When it is true,
            // this method leaves that parameter unset.
            if (!Settings.IsActivated) {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaveNix.Printing.Watermark.png")) {
                    byte[] bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    reportViewer.LocalReport.SetParameters(new ReportParameter("Watermark", Convert.ToBase64String(bytes)));
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the 1096 overload: fixed RDLC, title and DisplayName, string
        /// parameters, clamped margin adjustments and a watermark when not activated.
        /// </summary>
        public void Run(Reports.FormW3Request formW3Request) {
            DisableUnwantedExportFormat(reportViewer, "ExcelOpenXML");

            Title = "Paper Filing W3 Transmittal";
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.FormW3.rdlc";
            reportViewer.LocalReport.DisplayName = Title;

            reportViewer.LocalReport.SetParameters(new ReportParameter("Year", formW3Request.Year));

            // Every field except Year is passed only when NumFormsW2 is above zero. With zero or a
            // negative count, the report gets only the year, the margins and possibly the
            // watermark.
            if (formW3Request.NumFormsW2 > 0) {
                reportViewer.LocalReport.SetParameters(new ReportParameter("ControlNumber", formW3Request.ControlNumber));
                reportViewer.LocalReport.SetParameters(new ReportParameter("NumFormsW2", formW3Request.NumFormsW2.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("EstablishNum", formW3Request.EstablishNum));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Name", formW3Request.Name));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Name2", formW3Request.Name2));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Address", formW3Request.Address));
                reportViewer.LocalReport.SetParameters(new ReportParameter("CityStateZip", formW3Request.CityStateZip));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Contact", formW3Request.Contact));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Phone", formW3Request.Phone));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Fax", formW3Request.Fax));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Email", formW3Request.Email));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Ein", formW3Request.Ein));
                reportViewer.LocalReport.SetParameters(new ReportParameter("OtherEin", formW3Request.OtherEin));
                reportViewer.LocalReport.SetParameters(new ReportParameter("SickPay", formW3Request.SickPay.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("ThirdPartySick", formW3Request.ThirdPartySick?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("ThirdPartyAmt", formW3Request.ThirdPartyAmt?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("Wages", formW3Request.Wages?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("FedTax", formW3Request.FedTax?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("SSWage", formW3Request.SSWage?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("SSTip", formW3Request.SSTip?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("SSTax", formW3Request.SSTax?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("MediWage", formW3Request.MediWage?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("MediTax", formW3Request.MediTax?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("AllocTip", formW3Request.AllocTip?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("DCB", formW3Request.DCB?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("StWage", formW3Request.StWage?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("StTax", formW3Request.StTax?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("LocWage", formW3Request.LocWage?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("LocTax", formW3Request.LocTax?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("NQP", formW3Request.NQP?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("EmployerState", formW3Request.EmployerState));
                reportViewer.LocalReport.SetParameters(new ReportParameter("EmployerStateID", formW3Request.EmployerStateID));
                reportViewer.LocalReport.SetParameters(new ReportParameter("EmployerKind", formW3Request.EmployerKind));
                reportViewer.LocalReport.SetParameters(new ReportParameter("EmpType", formW3Request.EmpType));
                reportViewer.LocalReport.SetParameters(new ReportParameter("DefComp", formW3Request.DefComp?.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("PrePrinted", formW3Request.PrePrinted.ToString()));
            }

            // Uses the same clamp-at-zero margin arithmetic as the 1096 overload.
            System.Drawing.Printing.PageSettings page = reportViewer.GetPageSettings();
            int left = page.Margins.Left + formW3Request.LeftMarginAdjustment;
            page.Margins.Left = left < 0 ? 0 : left;
            int top = page.Margins.Top + formW3Request.TopMarginAdjustment;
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

        public void Run(Reports.FormPayerSummaryRequest formPayerSummaryRequest) {
            // Binds the whole request object as DataSet1; the name has to match the dataset name
            // in the RDLC. This overload does not hide ExcelOpenXML.
            var dataSource = new ReportDataSource("DataSet1", formPayerSummaryRequest);
            reportViewer.LocalReport.DataSources.Add(dataSource);

            Title = "Payer Summary";
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.PayersSummary.rdlc";
            reportViewer.LocalReport.DisplayName = Title;
        }

        public void Run(Reports.FormIRSTinMatchingRequest formIRSTinMatchingRequest) {
            // The RDLC is set before SetParameters so that Filename can be matched; Items, not the
            // request itself, is bound as DataSet1.
            Title = "IRS TIN Matching";
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.IRSTinMatching.rdlc";
            reportViewer.LocalReport.DisplayName = Title;

            var dataSource = new ReportDataSource("DataSet1", formIRSTinMatchingRequest.Items);
            reportViewer.LocalReport.DataSources.Add(dataSource);

            reportViewer.LocalReport.SetParameters(new ReportParameter("Filename", formIRSTinMatchingRequest.Filename));
        }

        public void Run(Reports.FormSSASummaryRequest formSSASummaryRequest) {
            // Uses the same hand-off as the other delegating overloads, with the title taken from
            // DisplayName after reportViewer.Run.
            DisableUnwantedExportFormat(reportViewer, "ExcelOpenXML");

            reportViewer.Run(formSSASummaryRequest);
            Title = reportViewer.LocalReport.DisplayName;
        }

        public void Run(Reports.FormIRSSummaryRequest formIRSSummaryRequest) {
            DisableUnwantedExportFormat(reportViewer, "ExcelOpenXML");

            reportViewer.Run(formIRSSummaryRequest);
            Title = reportViewer.LocalReport.DisplayName;
        }

        public void Run(QuaveNix.EFile.EFileValidationWindow.ValidationItems validationItems) {
            // Binds the collection's Values as DataSet1 for the warnings RDLC; this overload
            // leaves Excel export visible.
            var dataSource = new ReportDataSource("DataSet1", validationItems.Values);
            reportViewer.LocalReport.DataSources.Add(dataSource);

            Title = "E-File Warnings";
            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.EFileWarnings.rdlc";
            reportViewer.LocalReport.DisplayName = Title;
        }

        public void Run(AmountsTotals amountsSummaries) {
            // The title is set before delegating, and unlike the other delegating overloads it is
            // not replaced by DisplayName afterwards.
            Title = "Totals Summary Report";
            reportViewer.Run(amountsSummaries);
        }

        public void Run(Reports.PayeeAmountDetails payeeAmountDetails) {
            // The title joins payer name and file type with " : ", so name "X" and file type "Y"
            // give "X : Y". DisplayName is set to the fixed "Totals" instead, so that is the
            // default PDF name.
            Title = payeeAmountDetails.Payer.Name + " : " + payeeAmountDetails.Payer.FileType;

            var dataSource = new ReportDataSource("DataSet1", payeeAmountDetails);
            reportViewer.LocalReport.DataSources.Add(dataSource);

            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.TotalsReport.rdlc";
            reportViewer.LocalReport.DisplayName = "Totals";

            // RecordNumber is turned into a string because every report parameter here is passed
            // as text.
            reportViewer.LocalReport.SetParameters(new ReportParameter("PayerRecordNumber", payeeAmountDetails.Payer.RecordNumber.ToString()));
            reportViewer.LocalReport.SetParameters(new ReportParameter("PayerName", payeeAmountDetails.Payer.Name));
            reportViewer.LocalReport.SetParameters(new ReportParameter("PayerEin", payeeAmountDetails.Payer.Ein));
            reportViewer.LocalReport.SetParameters(new ReportParameter("PayerFileType", payeeAmountDetails.Payer.FileType));
        }

        /// <summary>
        /// The optional title, "Warnings" by default, becomes both the window title and
        /// DisplayName.
        /// </summary>
        public void Run(Reports.ValidationWarnings validationWarnings, string title = "Warnings") {
            Title = title;

            var dataSource = new ReportDataSource("DataSet1", validationWarnings);
            reportViewer.LocalReport.DataSources.Add(dataSource);

            reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Printing.Reports.ValidationWarnings.rdlc";
            reportViewer.LocalReport.DisplayName = title;
        }

        /// <summary>
        /// Builds the report definition at run time rather than through ReportEmbeddedResource. It
        /// loads TotalsDetailReport.rdlc as XML, takes the last column, cells and member of the
        /// first Tablix as templates, and removes them. It then adds one cloned column for each
        /// TotalDetails column, saves the XML to a MemoryStream and loads that stream as the
        /// definition.
        /// </summary>
        public void Run(Reports.TotalDetails totalDetails) {
            Title = "Totals";
            using (var ms = new MemoryStream()) {
                using (Stream manifestResource = Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaveNix.Printing.Reports.TotalsDetailReport.rdlc")) {
                    XmlDocument reportDocument = new XmlDocument();
                    reportDocument.Load(manifestResource);

                    // Get the namespace for the report definition
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(reportDocument.NameTable);
                    // RDL elements sit in the root's default namespace, so XPath needs a prefix
                    // bound to that URI; names without a prefix would match nothing.
                    nsmgr.AddNamespace("default", reportDocument.DocumentElement.NamespaceURI);

                    // Only the first Tablix directly under the body is edited.
                    var table = reportDocument.SelectSingleNode("default:Report/default:Body/default:ReportItems/default:Tablix", nsmgr);

                    var columns = table.SelectSingleNode("default:TablixBody/default:TablixColumns", nsmgr);
                    // Removing the template column means it never appears in the output; only the
                    // columns before it stay fixed, and every later column is generated.
                    var templateColumn = columns.LastChild;
                    columns.RemoveChild(templateColumn);

                    // TablixRow indices are 1-based: rows 1 to 4 are taken as the header, the
                    // first data row, the second data row and the footer, each with its own
                    // template cell.
                    var headerCells = table.SelectSingleNode("default:TablixBody/default:TablixRows/default:TablixRow[1]/default:TablixCells", nsmgr);
                    var templateHeaderCell = headerCells.LastChild;
                    headerCells.RemoveChild(templateHeaderCell);

                    var dataCells1 = table.SelectSingleNode("default:TablixBody/default:TablixRows/default:TablixRow[2]/default:TablixCells", nsmgr);
                    var templateDataCell1 = dataCells1.LastChild;
                    dataCells1.RemoveChild(templateDataCell1);

                    var dataCells2 = table.SelectSingleNode("default:TablixBody/default:TablixRows/default:TablixRow[3]/default:TablixCells", nsmgr);
                    var templateDataCell2 = dataCells2.LastChild;
                    dataCells2.RemoveChild(templateDataCell2);

                    var footerCells = table.SelectSingleNode("default:TablixBody/default:TablixRows/default:TablixRow[4]/default:TablixCells", nsmgr);
                    var templateFooterCell = footerCells.LastChild;
                    footerCells.RemoveChild(templateFooterCell);

                    var members = table.SelectSingleNode("default:TablixColumnHierarchy/default:TablixMembers", nsmgr);
                    // The member template stays in the tree until AddColumn has been declared, and
                    // it is removed before the first call.
                    var templateMember = members.LastChild;

                    // Adds one column across every part of the Tablix: a column entry, a header
                    // cell, two data cells, a footer cell and a hierarchy member, so the counts
                    // stay in step. Each Textbox gets a prefix plus uniqueId because Textbox names
                    // must be unique within a report.
                    void AddColumn(string uniqueId, string headerValue, string columnValue, string footerValue) {
                        columns.AppendChild(reportDocument.ImportNode(templateColumn, true));

                        var headerCell = reportDocument.ImportNode(templateHeaderCell, true);
                        headerCell.SelectSingleNode("default:CellContents/default:Textbox", nsmgr).Attributes["Name"].InnerText = "Header" + uniqueId;
                        headerCell.SelectSingleNode("//default:TextRun/default:Value", nsmgr).InnerText = headerValue;
                        headerCells.AppendChild(headerCell);

                        var dataCell1 = reportDocument.ImportNode(templateDataCell1, true);
                        dataCell1.SelectSingleNode("default:CellContents/default:Textbox", nsmgr).Attributes["Name"].InnerText = "Amount" + uniqueId;
                        dataCell1.SelectSingleNode("//default:TextRun/default:Value", nsmgr).InnerText = columnValue;
                        dataCells1.AppendChild(dataCell1);

                        var dataCell2 = reportDocument.ImportNode(templateDataCell2, true);
                        // The second data cell only gets a new Textbox name; its value is kept
                        // from the template.
                        dataCell2.SelectSingleNode("default:CellContents/default:Textbox", nsmgr).Attributes["Name"].InnerText = "Filler" + uniqueId;
                        dataCells2.AppendChild(dataCell2);

                        var footerCell = reportDocument.ImportNode(templateFooterCell, true);
                        footerCell.SelectSingleNode("default:CellContents/default:Textbox", nsmgr).Attributes["Name"].InnerText = "Footer" + uniqueId;
                        // The footer value is replaced only when one is given; the State columns
                        // pass an empty string and keep the template's footer content.
                        if (!string.IsNullOrWhiteSpace(footerValue)) {
                            footerCell.SelectSingleNode("//default:TextRun/default:Value", nsmgr).InnerText = footerValue;
                        }
                        footerCells.AppendChild(footerCell);

                        members.AppendChild(reportDocument.ImportNode(templateMember, true));
                    }

                    members.RemoveChild(templateMember);

                    // Make sure each State column is inserted at most once, however many matching
                    // columns follow.
                    bool addedState1 = false;
                    bool addedState2 = false;

                    // Sorted by Sort
                    List<Reports.TotalDetails.Column> columnsList = totalDetails.Columns.Values.OrderBy(c => c.Sort).ToList();
                    // Columns are handled in ascending Sort order, so their positions follow Sort
                    // rather than dictionary order.
                    for (int index = 0; index < columnsList.Count; index++) {
                        Reports.TotalDetails.Column column = columnsList[index];

                        // A "State 1" column bound to St1 is placed just before the first column
                        // whose Description contains "State" and ends with "1"; the same rule
                        // applies to "2" and St2. For example, descriptions sorted as "Wages",
                        // "State Tax 1", "State Wages 1", "State Tax 2" give Wages, State 1, State
                        // Tax 1, State Wages 1, State 2, State Tax 2.
                        if (!addedState1 && column.Description.Contains("State") && column.Description.EndsWith("1")) {
                            AddColumn("St1", "State 1", "=Fields!St1.Value", string.Empty);
                            addedState1 = true;
                        }
                        if (!addedState2 && column.Description.Contains("State") && column.Description.EndsWith("2")) {
                            AddColumn("St2", "State 2", "=Fields!St2.Value", string.Empty);
                            addedState2 = true;
                        }

                        // The loop index is the uniqueId, giving names such as Header0 and Amount0
                        // that cannot clash with St1/St2. Each cell shows the column's
                        // AmountField, and the footer shows its Sum.
                        AddColumn(index.ToString(), column.Description, "=Fields!" + column.AmountField + ".Value", "=Sum(Fields!" + column.AmountField + ".Value)");
                    }

                    // The document is saved while still inside the resource stream's using block,
                    // before that stream is disposed.
                    reportDocument.Save(ms);
                }                
                // Save leaves the stream at its end, so it is rewound; otherwise
                // LoadReportDefinition would read nothing.
                ms.Position = 0;
                reportViewer.LocalReport.LoadReportDefinition(ms);

                // The data source and parameters are set after the definition is loaded, so they
                // match the generated report.
                var dataSource = new ReportDataSource("DataSet1", totalDetails);
                reportViewer.LocalReport.DataSources.Add(dataSource);

                reportViewer.LocalReport.SetParameters(new ReportParameter("PayerRecordNumber", totalDetails.Payer.RecordNumber.ToString()));
                reportViewer.LocalReport.SetParameters(new ReportParameter("PayerName", totalDetails.Payer.Name));
                reportViewer.LocalReport.SetParameters(new ReportParameter("PayerEin", totalDetails.Payer.Ein));
                // The file type and Corrected are joined with two spaces into one parameter.
                reportViewer.LocalReport.SetParameters(new ReportParameter("PayerFileType", totalDetails.Payer.FileType + "  " + totalDetails.Corrected));
            }

            // DisplayName is set to the title "Totals", which SaveToPDF offers as the file name.
            reportViewer.LocalReport.DisplayName = Title;
        }

    }
}
