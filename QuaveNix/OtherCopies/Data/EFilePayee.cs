using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Windows;

namespace QuaveNix.Data
{
    /// <summary>
    /// Represents a payee for a single recipient for US Tax forms
    /// </summary>
    public class EFilePayee
    {
        /// <summary>
        /// The class carries no [Table] attribute that uses this name.
        /// </summary>
        public const string TableName = "EFilePayees";

        /// <summary>
        /// Creates a new EFilePayee and assigns a unique id to the payee.
        /// </summary>
        public EFilePayee() {
            // Every new instance gets a fresh GUID, 36 characters in the default format, within
            // the 40-character limit. When Entity Framework loads a row, the stored Id replaces
            // it.
            Id = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The ordinal to distinguish this payee from other payees for the given EFilePayer for the same tax year.
        /// (Not to be confused with the Document Id which distinguishes the particular payee document.)
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber { get; set; }

        /// <summary>
        /// The unique id for the payee.
        /// </summary>
        [MaxLength(40)]
        public string Id { get; set; }

        /// <summary>
        /// The record number from EFilePayers. The related EFilePayer contains the details for the payer.
        /// </summary>
        public int? EFilePayerRecordNumber { get; set; }


        /// <summary>
        /// The record number from the Payees table.
        /// </summary>
        public int? PayeeRecordNumber { get; set; }
    }
}
