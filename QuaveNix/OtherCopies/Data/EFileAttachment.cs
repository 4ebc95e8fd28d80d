/*
 * Entity for one file stored with an e-file record: its original name, kind and raw bytes, kept in
 * the EFileAttachments table under an identity key and linked to its EFile through the nullable
 * EFileActivityRecordNumber.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Table("EFileAttachments")]
    public class EFileAttachment
    {
        #region Properties
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber { get; set; }

        [Index]
        public int? EFileActivityRecordNumber { get; set; }

        public string OriginalFilename { get; set; }

        public string Kind { get; set; }

        public byte[] Data { get; set; }

        #endregion

        [ForeignKey("EFileActivityRecordNumber")]
        public EFile EFile { get; set; }
    }
}
