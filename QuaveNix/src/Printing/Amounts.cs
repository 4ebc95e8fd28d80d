using System.Collections.Generic;
using QuaveNix.Data;

namespace QuaveNix.Printing
{
    /// <summary>
    /// One printable amount of a payee: the field, its description, the value and the sort key
    /// that orders and groups it in the totals.
    /// </summary>
    public class Amount
    {
        public Amount(string fieldName, string description, decimal? value, string sort)
        {
            FieldName = fieldName;
            Description = description;
            Value = value;
            Sort = sort;
        }

        public string FieldName { get; set; }
        public string Description { get; set; }
        public decimal? Value { get; set; }
        public string Sort { get; set; }
    }

    /// <summary>
    /// A total of one amount over a payer's payees: a row of the totals summary report.
    /// </summary>
    public class AmountTotal
    {
        public int PayerRecordNumber { get; set; }
        public string PayerName { get; set; }
        public string PayerEin { get; set; }
        public string PayerFileType { get; set; }
        public string FieldName { get; set; }
        public string Description { get; set; }
        public string Sort { get; set; }
        public decimal? Value { get; set; }
        public bool Selected { get; set; }
    }

    /// <summary>
    /// The totals of one payer, keyed by the amounts' sort keys.
    /// </summary>
    public class AmountTotals : Dictionary<string, AmountTotal>
    {
        public Payer Payer { get; set; }
        public List<Payee> Payees { get; } = new List<Payee>();
    }

    /// <summary>
    /// The totals of several payers, for the totals summary report.
    /// </summary>
    public class AmountsTotals : List<AmountTotals>
    {
        public string Corrected { get; set; }
    }
}
