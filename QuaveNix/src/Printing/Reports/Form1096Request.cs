/*
 * A plain holder for the 1096 report's values, with no logic of its own. Unset members default to
 * null, false or 0, so a new request has no amounts and no margin shift.
 */
namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// The filer and totals of a paper 1096 transmittal; margin adjustments are in hundredths of an
    /// inch.
    /// </summary>
    public class Form1096Request
    {
        public string Year { get; set; }
        public bool PrePrinted { get; set; }
        public string FileType { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string CityStateZip { get; set; }
        public string Contact { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Ein { get; set; }
        public string TinType { get; set; }
        /// <summary>
        /// NumForms is a plain int while the amounts are nullable, so an amount can be left empty
        /// but the count always shows a number.
        /// </summary>
        public int NumForms { get; set; }
        public decimal? FedTax { get; set; }
        public decimal? TotalAmount { get; set; }
        public int LeftMarginAdjustment { get; set; }
        public int TopMarginAdjustment { get; set; }
    }
}
