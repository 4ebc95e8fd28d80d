// A plain stand-in for Microsoft.ReportViewer.WinForms, written for this project (no real report layout
// rendering): the small data types the project's callers use with LocalReport.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>Data for one data set of the definition, matched by name to its &lt;DataSet Name&gt;.</summary>
    public class ReportDataSource
    {
        public ReportDataSource(string name, object value) { Name = name; Value = value; }
        public string Name { get; set; }
        /// <summary>A DataView, DataTable, DataSet (first table), IEnumerable of rows, or one object (one row).</summary>
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource> { }

    public class ReportParameter
    {
        public ReportParameter(string name, string value) { Name = name; Values.Add(value); }
        public string Name { get; set; }
        public StringCollection Values { get; } = new StringCollection();
    }

    /// <summary>A parameter declared in the definition's &lt;ReportParameters&gt;.</summary>
    public class ReportParameterInfo
    {
        internal ReportParameterInfo(string name) { Name = name; }
        public string Name { get; }
    }

    public class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        internal ReportParameterInfoCollection(IList<ReportParameterInfo> list) : base(list) { }
    }

    /// <summary>An export format. Callers hide formats by setting the private m_isVisible through reflection.</summary>
    public sealed class RenderingExtension
    {
        private readonly string m_name;
        private bool m_isVisible = true;
        internal RenderingExtension(string name) { m_name = name; }
        public string Name => m_name;
        public bool Visible => m_isVisible;
    }

    public class Warning
    {
        internal Warning(string code, string message) { Code = code; Message = message; }
        public string Code { get; }
        public string Message { get; }
    }

    /// <summary>Thrown when the local report can't be processed (no definition, a data source missing…).</summary>
    public class LocalProcessingException : Exception
    {
        public LocalProcessingException(string message) : base(message) { }
        public LocalProcessingException(string message, Exception inner) : base(message, inner) { }
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    /// <summary>Raised once per &lt;Subreport&gt;: the handler fills DataSources for the subreport's data sets.</summary>
    public class SubreportProcessingEventArgs : EventArgs
    {
        internal SubreportProcessingEventArgs(string reportPath) { ReportPath = reportPath; }
        /// <summary>The subreport's &lt;ReportName&gt;.</summary>
        public string ReportPath { get; }
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
    }
}
