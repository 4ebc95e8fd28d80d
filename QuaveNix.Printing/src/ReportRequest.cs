/*
 * Bundles the settings and data sources for one report in a COM-visible object, so COM clients as
 * well as .NET code can fill it in; Run then hands the whole request to a new Report and returns
 * that report.
 */
using System;
using System.Runtime.InteropServices;

namespace QuaveNix.Printing
{
    /// <summary>
    /// COM clients create this class through this ProgId, and the fixed Guid is its class identity.
    /// </summary>
    [ProgId("QuaveNix.Printing.2018.ReportRequest")]
    [ComVisible(true)]
    [Guid("4C3259D6-F045-49DA-99AA-FB0351CC2AE7")]
    public class ReportRequest
    {
        public string DisplayName { get; set; }
        public string ReportName { get; set; }
        public bool PrePrinted { get; set; }
        public string Year { get; set; }
        public string Copy { get; set; }
        public bool MaskTin { get; set; }
        public bool ShowInstructions { get; set; }
        public int LeftMarginAdjustment { get; set; }
        public int TopMarginAdjustment { get; set; }
        public int SecondFormAdjustment { get; set; }
        public int ThirdFormAdjustment { get; set; }
        public string PayerRecordNumber { get; set; }
        public bool Evaluation { get; set; }
        public System.Data.DataSet DataSet { get; set; }
        public object PayerADORecordset { get; set; }
        public object PayeesADORecordset { get; set; }
        /// <summary>
        /// Each call builds a fresh Report and passes this instance to it, so the properties should
        /// be set before calling.
        /// </summary>
        public Report Run()
        {
            Report report = new Report();
            report.Run(this);
            return report;
        }
        /// <summary>
        /// Set when the form goes out by e-mail rather than on paper.
        /// </summary>
        public bool EMailing { get; set; }
    }
}
