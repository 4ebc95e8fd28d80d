// A plain stand-in for Microsoft.ReportViewer.WinForms, written for this project (no package serves the
// report viewer). It has only the members the project calls and does no real report layout rendering:
// the control shows nothing of the report; LocalReport.Render writes the report's parameters and data.
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode { Normal, PrintLayout }

    public enum ZoomMode { FullPage, PageWidth, Percent }

    public delegate void ReportPrintEventHandler(object sender, ReportPrintEventArgs e);

    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    public class ReportPrintEventArgs : CancelEventArgs { }

    public class RenderingCompleteEventArgs : EventArgs { }

    /// <summary>The viewer control: holds a <see cref="LocalReport"/> and raises the viewer's events.</summary>
    public class ReportViewer : UserControl
    {
        private DisplayMode displayMode = DisplayMode.Normal;
        private PageSettings pageSettings;

        /// <summary>
        /// The real viewer keeps page files under LocalApplicationData/IsolatedStorage, and callers clean
        /// that folder up on Dispose (failing if it is absent), so the folder is made here too.
        /// </summary>
        public ReportViewer()
        {
            try { Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IsolatedStorage")); }
            catch (Exception) { }
        }

        public LocalReport LocalReport { get; } = new LocalReport();
        public ZoomMode ZoomMode { get; set; } = ZoomMode.Percent;
        public int ZoomPercent { get; set; } = 100;
        public bool ShowFindControls { get; set; } = true;
        public bool ShowParameterPrompts { get; set; } = true;
        public bool ShowRefreshButton { get; set; } = true;
        public bool ShowStopButton { get; set; } = true;

        /// <summary>Raised when printing is asked for; setting Cancel stops it.</summary>
        public event ReportPrintEventHandler Print;
        /// <summary>Raised before the report is processed; setting Cancel skips the rendering.</summary>
        public event CancelEventHandler RenderingBegin;
        public event RenderingCompleteEventHandler RenderingComplete;

        public void SetDisplayMode(DisplayMode mode) { displayMode = mode; }

        /// <summary>Rendering here is synchronous, so there is never anything to cancel.</summary>
        public bool CancelRendering(int millisecondsTimeout) { return true; }

        /// <summary>A copy of the page settings last set (default page settings at first).</summary>
        public PageSettings GetPageSettings()
        {
            if (pageSettings == null)
                pageSettings = new PageSettings { Margins = new Margins(100, 100, 100, 100) };
            return (PageSettings)pageSettings.Clone();
        }

        public void SetPageSettings(PageSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            pageSettings = (PageSettings)settings.Clone();
        }

        /// <summary>Raises <see cref="Print"/>; no printer is reached by this stand-in.</summary>
        public DialogResult PrintDialog()
        {
            var args = new ReportPrintEventArgs();
            Print?.Invoke(this, args);
            return args.Cancel ? DialogResult.Cancel : DialogResult.OK;
        }

        /// <summary>
        /// Raises RenderingBegin, processes the report (as the real viewer does, a processing error is
        /// kept in the viewer, not thrown: here it is shown as the control's text) and raises
        /// RenderingComplete.
        /// </summary>
        public void RefreshReport()
        {
            var begin = new CancelEventArgs();
            RenderingBegin?.Invoke(this, begin);
            if (begin.Cancel) return;
            try
            {
                LocalReport.Render("PDF", null, out _, out _, out _, out _, out _);
                Text = LocalReport.DisplayName;
            }
            catch (Exception ex)
            {
                Text = ex.Message;
            }
            RenderingComplete?.Invoke(this, new RenderingCompleteEventArgs());
        }
    }
}
