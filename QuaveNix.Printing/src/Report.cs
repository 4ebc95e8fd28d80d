/*
 * Shows a fill-in form in a ReportViewer inside a COM-visible, maximized window. Run loads a payer
 * row and its payee rows into a DataSet, picks the embedded report, adjusts the margins and fills
 * every report parameter the report declares. After that, the caller either prints with Print or
 * writes a PDF with SaveToPDF. Print refreshes the viewer and pumps messages until the
 * RenderingComplete handler has shown the print dialog. The printing and renderComplete flags tie
 * Print to the viewer's RenderingBegin, RenderingComplete and Print events. Dispose deletes the
 * viewer's page temp files from isolated storage.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace QuaveNix.Printing
{
    /// <summary>
    /// Because SaveToPDF(string) is marked ComVisible(false), COM clients reach only the
    /// parameterless SaveToPDF, which prompts for the file name.
    /// </summary>
    [ComVisible(true)]

    // ProgId is the text name for the object when registered in the registry
    [ProgId( "QuaveNix.Printing.2018.Report" )]

    // Guid is a unique identifier for this class.  It MUST match what is written in the registry
    [Guid( "D5A7C772-A3C4-4245-93E7-7841C815A129" )]
    public class Report : Form
    {
        /// <summary>
        /// Print sets this flag and spins while it is true. The RenderingComplete handler clears it
        /// after the print dialog closes, and that ends the loop.
        /// </summary>
        private bool printing = false;
        /// <summary>
        /// This is false from RenderingBegin until RenderingComplete. The viewer's own Print button
        /// is refused while it is false.
        /// </summary>
        private bool renderComplete = false;
        /// <summary>
        /// Designer setup comes first, because the steps below use reportViewer, which
        /// InitializeComponent creates.
        /// </summary>
        public Report()
        {
            InitializeComponent();
            try
            {
                // This lets report expressions call into the Functions assembly by giving it trust
                // in the current AppDomain. If the call throws, the catch block tries sandbox full
                // trust instead.
                reportViewer.LocalReport.AddTrustedCodeModuleInCurrentAppDomain("QuaveNix.Printing.Functions, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            }
            catch
            {
                // The fallback uses the first StrongName found in the Functions assembly's
                // evidence. If there is none, no module is given trust and no error is raised.
                foreach( object evidence in Assembly.GetAssembly( typeof( Functions.Functions ) ).Evidence )
                {
                    if( evidence is System.Security.Policy.StrongName )
                    {
                        reportViewer.LocalReport.AddFullTrustModuleInSandboxAppDomain( (System.Security.Policy.StrongName)evidence );
                        break;
                    }
                }
            }
            // The export formats are hidden once here, so every report this window shows lacks
            // them.
            DisableUnwantedToolbarItems();

        }

        /// <summary>
        /// Preconditions: ReportName is non-null whenever DisplayName is empty, and the DataSet
        /// ends up with a "Payer" table holding a row whose RecordNumber matches PayerRecordNumber.
        /// If no row matches, rowPayer stays null and the FileType read throws. Run only sets up
        /// the report; rendering waits for Print, SaveToPDF or the viewer itself.
        /// </summary>
        public void Run( ReportRequest request )
        {
            if( string.IsNullOrEmpty( request.DisplayName ) )
            {
                // The names are plain substring tests, so the more specific name must be tested
                // before any name that is its prefix. For example, Form1099SB and Form1099SA come
                // before Form1099S, Form1099CAP before Form1099C, Form1098C before Form1098, and
                // FormW2G before FormW2. A name such as "Form1099MISCSubstitute" becomes "Form
                // 1099-MISC Substitute". If nothing matches, DisplayName keeps its empty value.
                if( request.ReportName.IndexOf( "Form1042S", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1042-S";
                else if( request.ReportName.IndexOf( "Form1097BTC", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1097-BTC";
                else if( request.ReportName.IndexOf( "Form1098C", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1098-C";
                else if( request.ReportName.IndexOf( "Form1098E", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1098-E";
                else if( request.ReportName.IndexOf( "Form1098F", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1098-F";
                else if( request.ReportName.IndexOf( "Form1098T", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1098-T";
                else if( request.ReportName.IndexOf( "Form1098Q", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1098-Q";
                else if( request.ReportName.IndexOf( "Form1098", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1098";
                else if( request.ReportName.IndexOf( "Form1099A", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-A";
                else if( request.ReportName.IndexOf( "Form1099B", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-B";
                else if( request.ReportName.IndexOf( "Form1099CAP", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-CAP";
                else if( request.ReportName.IndexOf( "Form1099C", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-C";
                else if( request.ReportName.IndexOf( "Form1099DIV", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-DIV";
                else if( request.ReportName.IndexOf( "Form1099G", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-G";
                else if( request.ReportName.IndexOf( "Form1099INT", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-INT";
                else if( request.ReportName.IndexOf( "Form1099K", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-K";
                else if( request.ReportName.IndexOf( "Form1099LTC", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-LTC";
                else if( request.ReportName.IndexOf( "Form1099LS", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-LS";
                else if( request.ReportName.IndexOf( "Form1099MISC", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-MISC";
                else if( request.ReportName.IndexOf( "Form1099NEC", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-NEC";
                else if( request.ReportName.IndexOf( "Form1099OID", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-OID";
                else if( request.ReportName.IndexOf( "Form1099PATR", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-PATR";
                else if( request.ReportName.IndexOf( "Form1099Q", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-Q";
                else if( request.ReportName.IndexOf( "Form1099R", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-R";
                else if( request.ReportName.IndexOf( "Form1099SA", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-SA";
                else if( request.ReportName.IndexOf( "Form1099SB", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-SB";
                else if( request.ReportName.IndexOf( "Form1099S", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 1099-S";
                else if( request.ReportName.IndexOf( "Form3921", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 3921";
                else if( request.ReportName.IndexOf( "Form3922", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 3922";
                else if( request.ReportName.IndexOf( "Form5498ESA", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 5498-ESA";
                else if( request.ReportName.IndexOf( "Form5498SA", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 5498-SA";
                else if( request.ReportName.IndexOf( "Form5498", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form 5498";
                else if( request.ReportName.IndexOf( "FormW2G", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form W-2G";
                else if( request.ReportName.IndexOf( "FormW2", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName = "Form W-2";
                // This runs whether or not a form name matched. With no match, DisplayName becomes
                // " Substitute", since appending to a null string yields only the suffix.
                if( request.ReportName.IndexOf( "Substitute", StringComparison.CurrentCultureIgnoreCase ) != -1 )
                    request.DisplayName += " Substitute";
            }
            // A caller may pass a DataSet that already holds the Payer and payee tables instead of
            // ADO recordsets. Otherwise the empty set is filled below.
            if( request.DataSet == null )
                request.DataSet = new DataSet();

            if( request.PayerADORecordset != null )
            {
                using( OleDbDataAdapter da = new OleDbDataAdapter() )
                {
                    // OleDbDataAdapter.Fill can import an ADO recordset object, here into a table
                    // named "Payer".
                    da.Fill( request.DataSet, request.PayerADORecordset, "Payer" );
                }
            }
            DataRow rowPayer = null;
            // RecordNumber is compared as text, ignoring case, and the first matching row wins.
            foreach( DataRow row in request.DataSet.Tables[ "Payer" ].Rows )
            {
                if( string.Equals( row[ "RecordNumber" ].ToString(), request.PayerRecordNumber, StringComparison.CurrentCultureIgnoreCase ) )
                {
                    rowPayer = row;
                    break;
                }
            }
            // The payee table name is the payer's FileType plus "s", so a FileType of "MISC" reads
            // payees from table "MISCs".
            string strPayees = rowPayer[ "FileType" ].ToString() + "s";

            if( request.PayeesADORecordset != null )
            {
                using( OleDbDataAdapter da = new OleDbDataAdapter() )
                {
                    // The payee recordset is filled into the table name worked out above, so the
                    // lookup below finds it.
                    da.Fill( request.DataSet, request.PayeesADORecordset, strPayees );
                }
            }

            // Clearing first keeps a repeated Run from stacking data sources. The data source name
            // "DataSet" plus FileType must match the dataset name in the report definition.
            // Passing DefaultView means any sort or filter on that view carries into the report.
            reportViewer.LocalReport.DataSources.Clear();
            reportViewer.LocalReport.DataSources.Add( new ReportDataSource( "DataSet" + rowPayer[ "FileType" ].ToString(), request.DataSet.Tables[ strPayees ].DefaultView ) );

            // This must be the full manifest resource name of a report embedded in the assembly
            // that the viewer loads from.
            reportViewer.LocalReport.ReportEmbeddedResource = request.ReportName;
            reportViewer.LocalReport.DisplayName = request.DisplayName;

            // PageSettings margins are in hundredths of an inch. Each adjustment is added to the
            // viewer's current margin and clamped at zero, so a left margin of 25 with an
            // adjustment of -40 becomes 0, and with +15 becomes 40.
            System.Drawing.Printing.PageSettings pageSettings = reportViewer.GetPageSettings();
            int nTemp;
            nTemp = pageSettings.Margins.Left + request.LeftMarginAdjustment;
            pageSettings.Margins.Left = ( nTemp < 0 ) ? 0 : nTemp;
            nTemp = pageSettings.Margins.Top + request.TopMarginAdjustment;
            pageSettings.Margins.Top = ( nTemp < 0 ) ? 0 : nTemp;
            reportViewer.SetPageSettings( pageSettings );

            // Each parameter below is set only when the report declares it. That lets one Run
            // serve form reports with different parameter sets, and it avoids passing a name the
            // report does not define.
            ReportParameterInfoCollection reportParameters = reportViewer.LocalReport.GetParameters();

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PrePrinted", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PrePrinted", request.PrePrinted.ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "MaskTin", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "MaskTin", request.MaskTin.ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "ShowInstructions", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "ShowInstructions", request.ShowInstructions.ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "Year", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "Year", request.Year ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "Copy", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "Copy", request.Copy ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "SecondFormAdjustment", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "SecondFormAdjustment", request.SecondFormAdjustment.ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "ThirdFormAdjustment", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "ThirdFormAdjustment", request.ThirdFormAdjustment.ToString() ) );

            // The payer values are read straight from named columns of the payer row, so each of
            // those columns must exist whenever the report declares the matching parameter. Only
            // Fatca is checked for first.
            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerEIN", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerEIN", rowPayer[ "EIN" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerName1", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerName1", rowPayer[ "Payer" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerName2", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerName2", rowPayer[ "Payer2" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerAddress1", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerAddress1", rowPayer[ "Address" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerAddress2", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerAddress2", rowPayer[ "Address2" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerCity", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerCity", rowPayer[ "City" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerState", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerState", rowPayer[ "State" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerZip", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerZip", rowPayer[ "Zip" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerPhone", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerPhone", rowPayer[ "Phone" ].ToString() ) );

            // This builds "state,number" pairs from the columns State1 through State50 and
            // StateNum1 through StateNum50, joined by "|", and skips any empty state. For example,
            // State1 "NY" with StateNum1 "12" and State3 "CA" with StateNum3 "9" give
            // "NY,12|CA,9". The payer table must have all 100 of these columns.
            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerStateIDs", StringComparison.CurrentCultureIgnoreCase ) ) != null )
            {
                StringBuilder sbPayerStateIDs = new StringBuilder();
                for( int nRow = 1; nRow <= 50; nRow++ )
                {
                    if( !string.IsNullOrEmpty( rowPayer[ "State" + nRow.ToString() ].ToString() ) )
                    {
                        if( sbPayerStateIDs.Length > 0 )
                            sbPayerStateIDs.Append( "|" );
                        sbPayerStateIDs.Append( rowPayer[ "State" + nRow ].ToString() + "," + rowPayer[ "StateNum" + nRow ].ToString() );
                    }
                }
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerStateIDs", sbPayerStateIDs.ToString() ) );
            }

            // Fatca is passed only when the payer table actually has that column, so tables
            // without it still work with reports that declare the parameter.
            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "PayerFatca", StringComparison.CurrentCultureIgnoreCase ) ) != null && rowPayer.Table.Columns.Contains( "Fatca" ) )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "PayerFatca", rowPayer[ "Fatca" ].ToString() ) );

            // Like the payer fields above, these withholding-agent values come from columns of the
            // same name on the payer row.
            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentChapter3", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentChapter3", rowPayer[ "WHAgentChapter3" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentChapter4", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentChapter4", rowPayer[ "WHAgentChapter4" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentStatus3", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentStatus3", rowPayer[ "WHAgentStatus3" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentStatus4", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentStatus4", rowPayer[ "WHAgentStatus4" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentProRata", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentProRata", rowPayer[ "WHAgentProRata" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentGIIN", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentGIIN", rowPayer[ "WHAgentGIIN" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentCountryCode", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentCountryCode", rowPayer[ "WHAgentCountryCode" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentCountryCodeOther", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentCountryCodeOther", rowPayer[ "WHAgentCountryCodeOther" ].ToString() ) );

            if( reportParameters.SingleOrDefault( p => p.Name.Equals( "WHAgentForeignTin", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                reportViewer.LocalReport.SetParameters( new ReportParameter( "WHAgentForeignTin", rowPayer[ "WHAgentForeignTin" ].ToString() ) );


            // Evaluation output sends the embedded watermark image to the report as a Base64
            // string in the Watermark parameter.
            if( request.Evaluation )
            {
                if( reportParameters.SingleOrDefault( p => p.Name.Equals( "Watermark", StringComparison.CurrentCultureIgnoreCase ) ) != null )
                {
                    using( Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream( "QuaveNix.Printing.Watermark.png" ) )
                    {
                        byte[] bWatermark = new byte[strm.Length];
                        strm.Read( bWatermark, 0, bWatermark.Length );
                        reportViewer.LocalReport.SetParameters( new ReportParameter( "Watermark", Convert.ToBase64String( bWatermark ) ) );
                    }
                }
            }
            // The handler is attached here so that any subreport in the loaded report gets data
            // when it is processed.
            reportViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;
        }

        /// <summary>
        /// Every subreport receives the main report's first data source, which is the payee view
        /// added in Run. A subreport must therefore use the same dataset name, "DataSet" plus
        /// FileType.
        /// </summary>
        private void LocalReport_SubreportProcessing( object sender, SubreportProcessingEventArgs e )
        {
            e.DataSources.Clear();
            e.DataSources.Add( ( (LocalReport)sender ).DataSources[ 0 ] );
        }

        /// <summary>
        /// This blocks the caller while the window stays responsive. RefreshReport starts
        /// rendering, and when it finishes the RenderingComplete handler opens the print dialog and
        /// clears printing, which ends the loop.
        /// </summary>
        public void Print()
        {
            printing = true;
            reportViewer.RefreshReport();
            while( printing )
            {
                Application.DoEvents();
            }
        }

        [ComVisible( false )]
        public void SaveToPDF( string filename )
        {
            string extension;
            string encoding;
            string mimeType;
            Warning[] warnings;
            string[] streamIds;

            var bytes = reportViewer.LocalReport.Render(
"PDF", null, out mimeType, out encoding, out extension,
            out streamIds, out warnings );

            using( var fs = new FileStream( filename, FileMode.Create ) )
            {
                fs.Write( bytes, 0, bytes.Length );
            }
        }

        /// <summary>
        /// The suggested file name is the DisplayName set in Run. After saving, the PDF is opened
        /// with the system's default program for the file, and the path is returned. Cancelling
        /// returns an empty string, and nothing is written.
        /// </summary>
        public string SaveToPDF()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "*PDF files (*.pdf)|*.pdf";
            sfd.FilterIndex = 2;
            sfd.RestoreDirectory = true;
            sfd.FileName = reportViewer.LocalReport.DisplayName;
            if( sfd.ShowDialog() == DialogResult.OK )
            {
                SaveToPDF( sfd.FileName );
                Process.Start( sfd.FileName );
                return sfd.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Every rendering sets renderComplete. Only a rendering started by Print opens the print
        /// dialog, and the flag is cleared after the dialog closes so that Print stops waiting.
        /// </summary>
        private void reportViewer_RenderingComplete( object sender, RenderingCompleteEventArgs e )
        {
            renderComplete = true;
            if( printing )
            {
                reportViewer.PrintDialog();
                printing = false;
            }
        }
        /// <summary>
        /// Only the Word and Excel OpenXML exports are hidden. All other rendering extensions stay
        /// in the export menu.
        /// </summary>
        public void DisableUnwantedToolbarItems()
        {
            // Disable the Word OpenXML Export Item.
            DisableUnwantedExportFormat( reportViewer, "WordOpenXML" );

            // Disable the Excel OpenXML Export Item. 
            DisableUnwantedExportFormat( reportViewer, "ExcelOpenXML" );
        }

        /// <summary>
        /// This works by reflection on the RenderingExtension private field m_isVisible. If that
        /// field is absent, GetField returns null and the SetValue call throws. Format names are
        /// matched ignoring case.
        /// </summary>
        public void DisableUnwantedExportFormat( ReportViewer reportViewer, string strFormatName )
        {
            foreach( RenderingExtension oRenderer in reportViewer.LocalReport.ListRenderingExtensions() )
            {
                if( oRenderer.Name.Equals( strFormatName, StringComparison.CurrentCultureIgnoreCase ) )
                {
                    oRenderer.GetType().GetField( "m_isVisible", BindingFlags.Instance | BindingFlags.NonPublic ).SetValue( oRenderer, false );
                }
            }
        }
        /// <summary>
        /// This recursively searches the IsolatedStorage folder under local application data for
        /// viewer page files named ReportPageTempFile-*. Files that cannot be deleted, for example
        /// because they are still in use, are left in place.
        /// </summary>
        private void CleanupReportViewerTempFiles()
        {
            string tempFolder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "IsolatedStorage" );
            if( !Directory.Exists( tempFolder ) )
                return;
            foreach( string file in Directory.GetFiles( tempFolder, "ReportPageTempFile-*", SearchOption.AllDirectories ) )
            {
                try
                {
                    File.Delete( file );
                }
                catch
                {
                    //if you fail, its okay, just move on
                }
            }
        }

        /// <summary>
        /// The display mode is set when the window first appears, so the report opens in print
        /// layout at page width.
        /// </summary>
        private void Report_Shown( object sender, EventArgs e )
        {
            reportViewer.SetDisplayMode( DisplayMode.PrintLayout );
            reportViewer.ZoomMode = ZoomMode.PageWidth;
        }

        /// <summary>
        /// This handles the viewer's own Print button, which could otherwise print before the
        /// report has finished rendering.
        /// </summary>
        private void reportViewer_Print( object sender, ReportPrintEventArgs e )
        {
            if( !renderComplete )
            {
                // we can't print until rendering is complete
                e.Cancel = true;
                MessageBox.Show( "Please wait for the report to finish rendering and then print", "Please wait", MessageBoxButtons.OK );
            }
        }

        /// <summary>
        /// Any rendering still in progress is stopped when the window closes.
        /// </summary>
        private void Report_FormClosed( object sender, FormClosedEventArgs e )
        {
            reportViewer.CancelRendering( 0 );
        }

        /// <summary>
        /// Resetting here makes each new render, including the refresh in Print, block the Print
        /// button until it completes.
        /// </summary>
        private void reportViewer_RenderingBegin( object sender, CancelEventArgs e )
        {
            renderComplete = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // In the code shown, components is never assigned, so this branch does nothing and
            // only the reportViewer control is disposed, through base.Dispose.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            // Cleanup runs whether or not disposing is true, so temp files are removed even on the
            // finalizer path.
            CleanupReportViewerTempFiles();
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            SuspendLayout();
            // 
            // reportViewer
            // 
            reportViewer.AutoSize = true;
            reportViewer.Dock = DockStyle.Fill;
            reportViewer.Location = new Point( 0, 0 );
            reportViewer.Margin = new Padding( 0 );
            reportViewer.Name = "reportViewer";
            reportViewer.ShowFindControls = false;
            reportViewer.ShowParameterPrompts = false;
            reportViewer.ShowRefreshButton = false;
            reportViewer.ShowStopButton = false;
            reportViewer.Size = new Size( 854, 539 );
            reportViewer.TabIndex = 0;
            reportViewer.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.PageWidth;
            reportViewer.Print += new Microsoft.Reporting.WinForms.ReportPrintEventHandler( reportViewer_Print );
            reportViewer.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler( reportViewer_RenderingComplete );
            reportViewer.RenderingBegin += new CancelEventHandler( reportViewer_RenderingBegin );
            // 
            // Report
            // 
            AutoScaleDimensions = new SizeF( 6F, 13F );
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size( 854, 539 );
            Controls.Add( reportViewer );
            Name = "Report";
            Text = "Report";
            WindowState = FormWindowState.Maximized;
            FormClosed += new FormClosedEventHandler( Report_FormClosed );
            Shown += new EventHandler( Report_Shown );
            ResumeLayout( false );
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Nothing in the code shown creates this container, so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// InitializeComponent creates this viewer and attaches the Print, RenderingBegin and
        /// RenderingComplete handlers that the two flags depend on.
        /// </summary>
        private ReportViewer reportViewer;
    }
}
