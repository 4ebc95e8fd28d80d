/*
 * Entity for EFilePayees rows: a payee's name and address under an EFilePayer. The tax ID is
 * stored in the Tin column through the protected SecureTin, and the unmapped Tin property encrypts
 * and decrypts it. The parent EFilePayer's RecordNumber is the key text, so the EFilePayer
 * navigation must be loaded for either step to run.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using QuaveNix.Data.Security;

namespace QuaveNix.Data
{
    [Table("EFilePayees")]
    public class EFilePayee
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber { get; set; }

        [Index]
        public int? EFilePayerRecordNumber { get; set; }

        [Index]
        public int? PayeeRecordNumber { get; set; }

        /// <summary>
        /// Protected so callers go through Tin; the 100-character limit leaves room for the
        /// encrypted form.
        /// </summary>
        [MaxLength(100), Column("Tin", Order = 7)]
        protected string SecureTin { get; set; }

        [NotMapped]
        [QuaveNix(ShortDescription = "Tax ID number")]
        public string Tin
        {
            get
            {
                // Stored text longer than 20 characters is treated as encrypted; a 9-character TIN
                // such as "123456789" is returned unchanged.
                if (SecureTin?.Length > 20 && EFilePayer != null)
                {
                    return Cryptography.StaticDecrypt(SecureTin, EFilePayer.RecordNumber.ToString());
                }
                return SecureTin;
            }
            set
            {
                // Encrypts only when the value is under 20 characters, security was on for the
                // last connection, and EFilePayer is set; otherwise the value is stored as given.
                if (value != null && value.Length < 20
                    && QuaveNixContext.IsSecurityEnabledOnLastConnection == true
                    && EFilePayer != null)
                {
                    // Uses the same key as the getter, the payer's RecordNumber as text (42
                    // becomes "42"), so the payer must not change between write and read.
                    SecureTin = Cryptography.StaticEncrypt(value, EFilePayer.RecordNumber.ToString());
                }
                else
                {
                    SecureTin = value;
                }
            }
        }

        [MaxLength(40), QuaveNix(ShortDescription = "Name")]
        public string Name { get; set; }

        [MaxLength(40), QuaveNix(ShortDescription = "Name continued")]
        public string Name2 { get; set; }

        [MaxLength(40), QuaveNix(ShortDescription = "Address")]
        public string Address { get; set; }

        [MaxLength(40), QuaveNix(ShortDescription = "Address continued")]
        public string Address2 { get; set; }

        [MaxLength(30), QuaveNix(ShortDescription = "City"), Column(Order = 12)]
        public string City { get; set; }

        [MaxLength(2), QuaveNix(ShortDescription = "State"), Column(Order = 13)]
        public string State { get; set; }

        [MaxLength(10), QuaveNix(ShortDescription = "Zip"), Column(Order = 14)]
        public string Zip { get; set; }

        [ForeignKey("EFilePayerRecordNumber")]
        public virtual EFilePayer EFilePayer { get; set; }
    }

}
