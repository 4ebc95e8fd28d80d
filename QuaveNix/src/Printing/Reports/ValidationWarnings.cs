/*
 * Collects warnings as a plain list, each one pairing a group, known by record number, name, id
 * and type, with one item inside it and a message.
 */
using System.Collections.Generic;

namespace QuaveNix.Printing.Reports
{
    public class ValidationWarnings : List<ValidationWarning>
    {
    }


    public class ValidationWarning
    {
        public long GroupRecordNumber { get; set; }
        public string GroupName { get; set; }
        public string GroupId { get; set; }
        public string GroupType { get; set; }

        public long ItemRecordNumber { get; set; }
        public string ItemName { get; set; }
        public string ItemId { get; set; }
        public string Message { get; set; }
    }
}
