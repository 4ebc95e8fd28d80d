/*
 * A plain holder for the W-3 report's values, with no logic of its own. Unset members default to
 * null, false or 0.
 */
namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// The employer and W-2 totals of a paper W-3 transmittal; margin adjustments are in hundredths
    /// of an inch.
    /// </summary>
    public class FormW3Request
    {
        public string Year { get; set; }
        public bool PrePrinted { get; set; }
        public string ControlNumber { get; set; }
        /// <summary>
        /// The form count is a plain int defaulting to 0, while every amount below is nullable so
        /// it can be left empty.
        /// </summary>
        public int NumFormsW2 { get; set; }
        public string EstablishNum { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string Address { get; set; }
        public string CityStateZip { get; set; }
        public string Contact { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Ein { get; set; }
        public string OtherEin { get; set; }
        /// <summary>
        /// SickPay is a flag of its own, separate from the ThirdPartySick amount; nothing here
        /// keeps the two consistent.
        /// </summary>
        public bool SickPay { get; set; }
        public decimal? ThirdPartySick { get; set; }
        public decimal? ThirdPartyAmt { get; set; }
        public decimal? Wages { get; set; }
        public decimal? FedTax { get; set; }
        public decimal? SSWage { get; set; }
        public decimal? SSTip { get; set; }
        public decimal? SSTax { get; set; }
        public decimal? MediWage { get; set; }
        public decimal? MediTax { get; set; }
        public decimal? AllocTip { get; set; }
        public decimal? DCB { get; set; }
        public decimal? StWage { get; set; }
        public decimal? StTax { get; set; }
        public decimal? LocWage { get; set; }
        public decimal? LocTax { get; set; }
        public decimal? NQP { get; set; }
        public decimal? DefComp { get; set; }
        /// <summary>
        /// The employer's state fields are single strings, so a request carries only one state.
        /// </summary>
        public string EmployerState { get; set; }
        public string EmployerStateID { get; set; }
        public string EmployerKind { get; set; }
        public string EmpType { get; set; }
        /// <summary>
        /// The margin shifts default to 0, so the form prints unshifted.
        /// </summary>
        public int LeftMarginAdjustment { get; set; }
        public int TopMarginAdjustment { get; set; }
    }
}
