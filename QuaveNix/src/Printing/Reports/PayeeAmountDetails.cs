using System.Collections.Generic;

namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// The amounts of a payer's payees, one row per payee and amount, for the totals report.
    /// </summary>
    public class PayeeAmountDetails : List<PayeeAmountDetails.PayeeAmountDetail>
    {
        public Data.Payer Payer { get; set; }

        public class PayeeAmountDetail
        {
            public int RecordNumber { get; set; }
            public string Name { get; set; }
            public string Tin { get; set; }
            public string Account { get; set; }
            public string FieldName { get; set; }
            public string Description { get; set; }
            public string Sort { get; set; }
            public decimal? Value { get; set; }
        }
    }
}
