/*
 * Entity mapped to the EFilePayers table, holding a payer's form type, name, address and Ein for
 * one e-file. Two indexed foreign keys tie each row to an optional EFile and a required Payer, and
 * the row owns a collection of EFilePayee children. ChangeItem pairs a property name with its
 * original value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.ObjectModel;

namespace QuaveNix.Data
{
    [Table("EFilePayers")]
    public class EFilePayer
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber { get; set; }

        /// <summary>
        /// Nullable, so a payer row can exist before it is attached to any EFile; the EFile
        /// navigation below resolves through it.
        /// </summary>
        [Index]
        public int? EFileRecordNumber { get; set; }

        /// <summary>
        /// Not nullable, so every row must reference a Payer.
        /// </summary>
        [Index]
        public int PayerRecordNumber { get; set; }

        [MaxLength(20), QuaveNix(ShortDescription = "Form type")]
        public string FileType { get; set; }

        [MaxLength(40),  QuaveNix(ShortDescription = "Payer name")]
        public string Name { get; set; }

        [MaxLength(40), QuaveNix(ShortDescription = "Payer second name")]
        public string Name2 { get; set; }

        [MaxLength(40), QuaveNix(ShortDescription = "Address")]
        public string Address { get; set; }

        [MaxLength(40), QuaveNix(ShortDescription = "Second address")]
        public string Address2 { get; set; }

        [MaxLength(30), QuaveNix(ShortDescription = "City")]
        public string City { get; set; }

        [MaxLength(2), QuaveNix(ShortDescription = "State")]
        public string State { get; set; }


        [MaxLength(10), QuaveNix(ShortDescription = "Zip")]
        public string Zip { get; set; }

        /// <summary>
        /// Mapped explicitly to the Ein column and allowed 100 characters, wider than the 40 used
        /// for names.
        /// </summary>
        [MaxLength(100),  Column("Ein")]
        public string Ein { get; set; }

        [ForeignKey("EFileRecordNumber")]
        public virtual EFile EFile { get; set; }

        [ForeignKey("PayerRecordNumber")]
        public virtual Payer Payer { get; set; }

        /// <summary>
        /// Initialized inline, so a newly constructed payer never has a null payee collection.
        /// </summary>
        public virtual ObservableCollection<EFilePayee> EFilePayees { get; set; } 
            = new ObservableCollection<EFilePayee>();
    }
    public class ChangeItem
    {
        public string PropertyName { get; set; }
        public object OriginalValue { get; set;  }
    }

}
