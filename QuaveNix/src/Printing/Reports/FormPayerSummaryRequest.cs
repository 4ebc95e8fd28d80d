/*
 * The request is itself the list of rows: it derives from List, so rows are added to it directly,
 * and it has no other members.
 */
using System;
using System.Collections.Generic;

namespace QuaveNix.Printing.Reports
{
    /// <summary>
    /// The rows of the payer summary report, one per payer.
    /// </summary>
    public class FormPayerSummaryRequest : List<FormPayerSummaryRequest.PayerSummaryDetail>
    {
        public class PayerSummaryDetail
        {
            public int RecordNumber { get; set; }
            public string FileType { get; set; }
            public string Name { get; set; }
            public string Address { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string Zip { get; set; }
            public string Ein { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// EFiled is nullable, so a row can carry no e-file date.
            /// </summary>
            public DateTime? EFiled { get; set; }
            public int PayeeCount { get; set; }
        }
    }
}
