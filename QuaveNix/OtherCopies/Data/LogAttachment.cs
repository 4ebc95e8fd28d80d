/*
 * Entity for the LogAttachments table: each row stores a kind, a description and a raw byte
 * payload, linked through the indexed LogRecordNumber foreign key to its parent Log.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Table("LogAttachments")]
    public class LogAttachment
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber { get; set; }

        [Index]
        public int LogRecordNumber { get; set; }

        public string Kind { get; set; }
        public string Description { get; set; }
        public byte[] Data { get; set; }

        [ForeignKey("LogRecordNumber")]
        public virtual Log Log { get; set; }
    }
}
