/*
 * A plain holder for the summary report's values, with no logic of its own.
 */
namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// What the IRS transmittal summary (Form 4804) shows about a FIRE e-file.
    /// </summary>
    public class FormIRSSummaryRequest
    {
        public int YearToFile { get; set; }
        public string TCCNumber { get; set; }
        /// <summary>
        /// The five kind flags are independent; nothing here stops more than one from being set.
        /// </summary>
        public bool Original { get; set; }
        public bool Replacement { get; set; }
        public bool Correction { get; set; }
        public bool Second { get; set; }
        public bool Test { get; set; }
        public int NumberOf1099Payers { get; set; }
        public int NumberOf1099Payees { get; set; }
        public int NumberOf1042Payers { get; set; }
        public int NumberOf1042Payees { get; set; }
        public string Filename { get; set; }
        /// <summary>
        /// FileSize is a long, so file sizes beyond the int range still fit.
        /// </summary>
        public long FileSize { get; set; }
        public string Transmitter { get; set; }
    }
}
