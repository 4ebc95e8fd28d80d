namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// The employer of a paper 1094-C transmittal; margin adjustments are in hundredths of an inch.
    /// </summary>
    public class Form1094CRequest
    {
        public string Year { get; set; }
        public bool PrePrinted { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Ein { get; set; }
        public string TinType { get; set; }
        public string Contact { get; set; }
        public string Phone { get; set; }
        public int LeftMarginAdjustment { get; set; }
        public int TopMarginAdjustment { get; set; }
    }
}
