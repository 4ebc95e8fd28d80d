using System.Collections.Generic;

namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// What the SSA transmittal (Form 6559) shows about a W-2 e-file: the file and its transmitter,
    /// and one row per employer in it.
    /// </summary>
    public class FormSSASummaryRequest : List<FormSSASummaryRequest.SSASummaryDetail>
    {
        public int YearToFile { get; set; }
        public string Filename { get; set; }
        public long FileSize { get; set; }
        public string Transmitter { get; set; }
        public string Transmitter2 { get; set; }
        public string TransmitterEin { get; set; }
        public string Contact { get; set; }
        public string ContactPhone { get; set; }
        public string TypeOfData { get; set; }

        public class SSASummaryDetail
        {
            public string Name { get; set; }
            public string Ein { get; set; }
            public int NumberOfW2s { get; set; }
            public decimal? Wages { get; set; }
            public decimal? FedTax { get; set; }
        }
    }
}
