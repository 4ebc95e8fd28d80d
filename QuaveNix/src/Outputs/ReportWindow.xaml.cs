/*
 * A WPF window hosts a WinForms report viewer, reportViewer, that shows embedded RDLC report
 * definitions. Each Run overload prepares the viewer's LocalReport for one kind of input. It binds
 * row data under the name "DataSet1", picks the report definition, sets the window title and the
 * export display name, and passes single values as string report parameters. A caller picks one
 * Run overload and then either shows the window or calls SaveToPDF, which renders whatever report
 * Run set up. EFileSummary and EFileSummaryDetail hold the rows and file name for the e-file
 * summary report.
 */
using QuaveNix.Importer;
using QuaveNix.Outputs;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace QuaveNix.Outputs
{
	/// <summary>
	/// Interaction logic for ReportWindow.xaml
	/// </summary>
	public partial class ReportWindow : Window
	{
		/// <summary>
		/// InitializeComponent builds the XAML content, including reportViewer, so it must run
		/// before any Run overload touches the viewer.
		/// </summary>
		public ReportWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Binds the validation items as the rows of EFileWarnings.rdlc under "DataSet1", the
		/// dataset name the report definitions here look up. The same text serves as window title
		/// and DisplayName, which the viewer uses as the default name when exporting.
		/// </summary>
		public void Run(EFile.EFileValidationWindow.ValidationItems validationItems)
		{
			ReportDataSource detailsDataSource = new ReportDataSource("DataSet1", validationItems);
			reportViewer.LocalReport.DataSources.Add(detailsDataSource);
			Title = "E-File Warnings";
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.EFileWarnings.rdlc";
			reportViewer.LocalReport.DisplayName = Title;
		}

		/// <summary>
		/// Each PayerSummaryDetail in the list becomes one row of PayersSummary.rdlc.
		/// </summary>
		public void Run(List<PayerSummaryDetail> payerSummary)
		{
			ReportDataSource detailsDataSource = new ReportDataSource("DataSet1", payerSummary);
			reportViewer.LocalReport.DataSources.Add(detailsDataSource);
			Title = "Payer Summary";
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.PayersSummary.rdlc";
			reportViewer.LocalReport.DisplayName = Title;
		}

		/// <summary>
		/// EFileSummary is itself a list of EFileSummaryDetail, so the one object supplies both the
		/// report rows and the EFilename parameter.
		/// </summary>
		public void Run(EFileSummary eFileSummary)
		{
			ReportDataSource detailsDataSource = new ReportDataSource("DataSet1", eFileSummary);
			reportViewer.LocalReport.DataSources.Add(detailsDataSource);
			Title = "E-File Summary";
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.EFileSummary.rdlc";
			reportViewer.LocalReport.DisplayName = Title;
			// Parameters are set only after ReportEmbeddedResource because LocalReport checks each
			// parameter name against the loaded definition. A name the RDLC does not declare makes
			// SetParameters throw.
			reportViewer.LocalReport.SetParameters(new ReportParameter("EFilename", eFileSummary.EFilename));
		}

		/// <summary>
		/// Fills the 1096 transmittal from parameters alone, with no data source, then shifts the
		/// page margins and may add a watermark image. Every value goes in as a string, and bools
		/// are passed as their ToString text.
		/// </summary>
		public void Run(Form1096Detail form1096Detail)
		{
			Title = "Paper Filing 1096 Transmittal";
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.Form1096.rdlc";
			reportViewer.LocalReport.DisplayName = Title;
			reportViewer.LocalReport.SetParameters(new ReportParameter("Year", form1096Detail.Year));
			reportViewer.LocalReport.SetParameters(new ReportParameter("PrePrinted", form1096Detail.PrePrinted.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("FileType", form1096Detail.FileType));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Name", form1096Detail.Name));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Name2", form1096Detail.Name2));
			string address = form1096Detail.Address;
			// Address2 is added as a second line only when it has visible text. For example,
			// Address "1 Main St" with Address2 "Suite 5" yields "1 Main St" then "Suite 5" on the
			// next line, while a blank Address2 leaves Address unchanged.
			if(!string.IsNullOrWhiteSpace(form1096Detail.Address2)) address += Environment.NewLine + form1096Detail.Address2;
			reportViewer.LocalReport.SetParameters(new ReportParameter("Address", address));
			reportViewer.LocalReport.SetParameters(new ReportParameter("CityStateZip", form1096Detail.CityStateZip));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Contact", form1096Detail.Contact));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Phone", form1096Detail.Phone));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Fax", form1096Detail.Fax));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Email", form1096Detail.Email));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Ein", form1096Detail.Ein));
			reportViewer.LocalReport.SetParameters(new ReportParameter("TinType", form1096Detail.TinType));
			reportViewer.LocalReport.SetParameters(new ReportParameter("NumForms", form1096Detail.NumForms.ToString()));
			// With the null-conditional operator, a nullable amount that has no value is passed as
			// a null parameter value rather than as an empty string.
			reportViewer.LocalReport.SetParameters(new ReportParameter("FedTax", form1096Detail.FedTax?.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("TotalAmount", form1096Detail.TotalAmount?.ToString()));

			// Add margin adjustments
			var pageSettings = reportViewer.GetPageSettings();
			// Margins are in hundredths of an inch, so a LeftMarginAdjustment of 25 moves the
			// printed content a quarter inch to the right. This lets the output line up with
			// pre-printed forms. The adjusted settings take effect through SetPageSettings.
			pageSettings.Margins.Left += form1096Detail.LeftMarginAdjustment;
			pageSettings.Margins.Top += form1096Detail.TopMarginAdjustment;
			reportViewer.SetPageSettings(pageSettings);

			// Add eval watermark if not activated
			if (!Settings.IsActivated)
			{
				// When Settings.IsActivated is false, reads the Watermark.png resource embedded in
				// the assembly that defines Printing.Report. It is passed as Base64 text because
				// report parameters carry only strings.
				using (var stream = Assembly.GetAssembly(typeof(Printing.Report)).GetManifestResourceStream("QuaveNix.Printing.Watermark.png"))
				{
					var bytes = new byte[stream.Length];
					stream.Read(bytes, 0, bytes.Length);
					reportViewer.LocalReport.SetParameters(new ReportParameter("Watermark", Convert.ToBase64String(bytes)));
				}
			}
		}

		/// <summary>
		/// The W3 transmittal always gets Year, margin adjustments and the watermark check. The
		/// rest of the form is filled only when at least one W2 form is counted.
		/// </summary>
		public void Run(FormW3Detail formW3Details)
		{
			Title = "Paper Filing W3 Transmittal";
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.FormW3.rdlc";
			reportViewer.LocalReport.DisplayName = Title;
			reportViewer.LocalReport.SetParameters(new ReportParameter("Year", formW3Details.Year));

			// When NumFormsW2 is zero, none of the parameters in this block are set, so the report
			// shows their RDLC defaults.
			if(formW3Details.NumFormsW2 > 0)
			{
				reportViewer.LocalReport.SetParameters(new ReportParameter("ControlNumber", formW3Details.ControlNumber));
				reportViewer.LocalReport.SetParameters(new ReportParameter("NumFormsW2", formW3Details.NumFormsW2.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("EstablishNum", formW3Details.EstablishNum));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Name", formW3Details.Name));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Name2", formW3Details.Name2));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Address", formW3Details.Address));
				reportViewer.LocalReport.SetParameters(new ReportParameter("CityStateZip", formW3Details.CityStateZip));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Contact", formW3Details.Contact));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Phone", formW3Details.Phone));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Fax", formW3Details.Fax));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Email", formW3Details.Email));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Ein", formW3Details.Ein));
				reportViewer.LocalReport.SetParameters(new ReportParameter("OtherEin", formW3Details.OtherEin));
				// SickPay is converted with a plain ToString, while the amounts below use ?. and
				// so pass null when they have no value.
				reportViewer.LocalReport.SetParameters(new ReportParameter("SickPay", formW3Details.SickPay.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("ThirdPartySick", formW3Details.ThirdPartySick?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("ThirdPartyAmt", formW3Details.ThirdPartyAmt?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Wages", formW3Details.Wages?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("FedTax", formW3Details.FedTax?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("SSWage", formW3Details.SSWage?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("SSTip", formW3Details.SSTip?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("SSTax", formW3Details.SSTax?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("MediWage", formW3Details.MediWage?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("MediTax", formW3Details.MediTax?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("AllocTip", formW3Details.AllocTip?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("DCB", formW3Details.DCB?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("StWage", formW3Details.StWage?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("StTax", formW3Details.StTax?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("LocWage", formW3Details.LocWage?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("LocTax", formW3Details.LocTax?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("NQP", formW3Details.NQP?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("EmployerState", formW3Details.EmployerState));
				reportViewer.LocalReport.SetParameters(new ReportParameter("EmployerStateID", formW3Details.EmployerStateID));
				reportViewer.LocalReport.SetParameters(new ReportParameter("EmployerKind", formW3Details.EmployerKind));
				reportViewer.LocalReport.SetParameters(new ReportParameter("EmpType", formW3Details.EmpType));
				reportViewer.LocalReport.SetParameters(new ReportParameter("DefComp", formW3Details.DefComp?.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("PrePrinted", formW3Details.PrePrinted.ToString()));
			}

			// Add margin adjustments
			var pageSettings = reportViewer.GetPageSettings();
			// Same margin shift as the 1096 form, in hundredths of an inch, taken from the W3
			// detail's own adjustment values.
			pageSettings.Margins.Left += formW3Details.LeftMarginAdjustment;
			pageSettings.Margins.Top += formW3Details.TopMarginAdjustment;
			reportViewer.SetPageSettings(pageSettings);

			// Add eval watermark if not activated
			if (!Settings.IsActivated)
			{
				// Same watermark step as the 1096 form: the embedded PNG is sent as Base64 text
				// only while the program is not activated.
				using (var stream = Assembly.GetAssembly(typeof(Printing.Report)).GetManifestResourceStream("QuaveNix.Printing.Watermark.png"))
				{
					var bytes = new byte[stream.Length];
					stream.Read(bytes, 0, bytes.Length);
					reportViewer.LocalReport.SetParameters(new ReportParameter("Watermark", Convert.ToBase64String(bytes)));
				}
			}
		}

		/// <summary>
		/// Builds the same "Name : FileType" text for both the title and the PayerName parameter.
		/// For example, Name "Payer A" with FileType "T" gives "Payer A : T". Totals.Values
		/// supplies the rows, and PayeeCount is the number of entries in Payees.
		/// </summary>
		public void Run(Totals totals)
		{
			Title = $"{totals.Payer.Name} : {totals.Payer.FileType}";
			ReportDataSource detailsDataSource = new ReportDataSource("DataSet1", totals.Values);
			reportViewer.LocalReport.DataSources.Add(detailsDataSource);
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.TotalsSummaryReport.rdlc";
			reportViewer.LocalReport.DisplayName = "Totals";
			reportViewer.LocalReport.SetParameters(new ReportParameter("PayerName", $"{totals.Payer.Name} : {totals.Payer.FileType}"));
			reportViewer.LocalReport.SetParameters(new ReportParameter("PayeeCount", $"{totals.Payees.Count.ToString()}"));
		}

		/// <summary>
		/// Binds the whole TotalDetails object as "DataSet1" for TotalsReport.rdlc and reuses the
		/// "Name : FileType" title as PayerName.
		/// </summary>
		public void Run(TotalDetails totalDetails)
		{
			Title = $"{totalDetails.Payer.Name} : {totalDetails.Payer.FileType}";
			ReportDataSource detailsDataSource = new ReportDataSource("DataSet1", totalDetails);

			reportViewer.LocalReport.DataSources.Add(detailsDataSource);
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.TotalsReport.rdlc";
			reportViewer.LocalReport.DisplayName = "Totals";
			reportViewer.LocalReport.SetParameters(new ReportParameter("PayerName", $"{totalDetails.Payer.Name} : {totalDetails.Payer.FileType}"));
		}

		/// <summary>
		/// Sets no window title and binds no data source, so the IRS transmittal is driven only by
		/// parameters.
		/// </summary>
		public void Run(IRSSummary irsSummary)
		{
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.IRSSummary.rdlc";
			reportViewer.LocalReport.DisplayName = "IRS Transmittal 4804";
			reportViewer.LocalReport.SetParameters(new ReportParameter("YearToFile", irsSummary.YearToFile.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("TCC", irsSummary.TCCNumber));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Original", irsSummary.Original.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Replacement", irsSummary.Replacement.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Correction", irsSummary.Correction.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Second", irsSummary.Second.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Test", irsSummary.Test.ToString()));
			// The 1099 and 1042 counts are set only when that payer count is above zero. Otherwise
			// those parameters keep the RDLC defaults, so a file with no 1042 payers leaves the
			// 1042 fields at their defaults.
			if(irsSummary.NumberOf1099Payers > 0)
			{
				reportViewer.LocalReport.SetParameters(new ReportParameter("Number1099Payers", irsSummary.NumberOf1099Payers.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Number1099Payees", irsSummary.NumberOf1099Payees.ToString()));
			}
			if (irsSummary.NumberOf1042Payers > 0)
			{
				reportViewer.LocalReport.SetParameters(new ReportParameter("Number1042Payers", irsSummary.NumberOf1042Payers.ToString()));
				reportViewer.LocalReport.SetParameters(new ReportParameter("Number1042Payees", irsSummary.NumberOf1042Payees.ToString()));
			}
			reportViewer.LocalReport.SetParameters(new ReportParameter("FileName", irsSummary.Filename));
			reportViewer.LocalReport.SetParameters(new ReportParameter("FileSize", irsSummary.FileSize.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Transmitter", irsSummary.Transmitter));
			// The Business parameter receives the same Transmitter value as the Transmitter
			// parameter.
			reportViewer.LocalReport.SetParameters(new ReportParameter("Business", irsSummary.Transmitter));
		}
		/// <summary>
		/// Binds the SSA summary object as "DataSet1", sets the transmitter parameters, and
		/// subscribes a handler. That handler gives each subreport the same data when the report is
		/// processed.
		/// </summary>
		public void Run(SSASummary ssaSummary)
		{
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.SSASummary.rdlc";
			reportViewer.LocalReport.DisplayName = "SSA Transmittal 6559";
			ReportDataSource detailsDataSource = new ReportDataSource("DataSet1", ssaSummary);
			reportViewer.LocalReport.DataSources.Add(detailsDataSource);
			reportViewer.LocalReport.SetParameters(new ReportParameter("YearToFile", ssaSummary.YearToFile.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("FileName", ssaSummary.Filename));
			reportViewer.LocalReport.SetParameters(new ReportParameter("FileSize", ssaSummary.FileSize.ToString()));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Transmitter", ssaSummary.Transmitter));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Transmitter2", ssaSummary.Transmitter2));
			reportViewer.LocalReport.SetParameters(new ReportParameter("TransmitterEin", ssaSummary.TransmitterEin));
			reportViewer.LocalReport.SetParameters(new ReportParameter("Contact", ssaSummary.Contact));
			reportViewer.LocalReport.SetParameters(new ReportParameter("ContactPhone", ssaSummary.ContactPhone));
			reportViewer.LocalReport.SetParameters(new ReportParameter("TypeOfData", ssaSummary.TypeOfData));
			// Subreports get no data on their own, so this handler is needed for them to receive
			// rows.
			reportViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;
		}

		/// <summary>
		/// The TIN matching items become the report rows, and the file name is passed as a
		/// parameter.
		/// </summary>
		public void Run(IRSTinMatching irsTinMatching)
		{
			Title = "IRS TIN Matching";
			reportViewer.LocalReport.ReportEmbeddedResource = "QuaveNix.Outputs.Reports.IRSTinMatching.rdlc";
			reportViewer.LocalReport.DisplayName = Title;
			ReportDataSource detailsDataSource = new ReportDataSource("DataSet1", irsTinMatching.Items);
			reportViewer.LocalReport.DataSources.Add(detailsDataSource);
			reportViewer.LocalReport.SetParameters(new ReportParameter("Filename", irsTinMatching.Filename));
		}

		/// <summary>
		/// Renders the current LocalReport to PDF with no device info and writes the bytes to
		/// filename. FileMode.Create makes a new file or truncates an existing one. A Run overload
		/// must come first so that a report definition is loaded, and the out values from Render
		/// are not used.
		/// </summary>
		public void SaveToPDF(string filename)
		{
			string mimeType;
			string encoding;
			string extension;
			string[] streamids;
			Warning[] warnings;
			byte[] bytes = reportViewer.LocalReport.Render("PDF", null, out mimeType, out encoding, out extension, out streamids, out warnings);
			using (var stream = new FileStream(filename, FileMode.Create))
				stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// For each subreport, Clear removes any sources already attached, and then the parent
		/// report's first data source is added. In the SSA case that is the "DataSet1" source bound
		/// in Run, so the subreport reads the same summary.
		/// </summary>
		private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
		{
			e.DataSources.Clear();
			e.DataSources.Add(((LocalReport)sender).DataSources[0]);
		}

		/// <summary>
		/// Runs once the window content has rendered. It switches the viewer to print layout so
		/// pages, margins and watermark show as they will print, and fits the page to the viewer
		/// width.
		/// </summary>
		private void Window_ContentRendered(object sender, EventArgs e)
		{
			reportViewer.SetDisplayMode(Microsoft.Reporting.WinForms.DisplayMode.PrintLayout);
			reportViewer.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.PageWidth;
		}
	}

	/// <summary>
	/// A list of summary rows that also carries the name of the e-file they describe.
	/// Run(EFileSummary) binds the list as rows and sends EFilename as a report parameter.
	/// </summary>
	public class EFileSummary : List<EFileSummaryDetail>
	{
		public string EFilename { get; set; }
	}

	/// <summary>
	/// One row of the e-file summary report: a payer, a state and one named field with its value,
	/// all plain strings.
	/// </summary>
	public class EFileSummaryDetail
	{
		public string Payer { get; set; }
		public string State { get; set; }
		public string FieldName { get; set; }
		public string FieldValue { get; set; }
	}
}
