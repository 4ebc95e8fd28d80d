using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Table("EFiles")]
    public class EFile
    {
        #region Properties
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber { get; set; }
        public DateTime? DateCreated { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Expected to hold one of the Statuses constants, and the value is free text with no
        /// database constraint shown.
        /// </summary>
        public string Status { get; set; }
        public string Data { get; set; }
        #endregion


        public static class Statuses
        {
            public const string Active = "Active";
            public const string Deleted = "Deleted";
            public const string Delivered = "Delivered";
        }

        /// <summary>
        /// Initialised so a new EFile can take attachments before it is saved.
        /// </summary>
        public virtual ObservableCollection<EFileAttachment> Attachments { get; set; } = new ObservableCollection<EFileAttachment>();
        public virtual ObservableCollection<EFilePayer> EFilePayers { get; set; } = new ObservableCollection<EFilePayer>();

        /// <summary>
        /// The id the relay services know the file by; a new file gets a new GUID.
        /// </summary>
        [MaxLength(40)]
        public string Id { get; set; } = Guid.NewGuid().ToString();
        /// <summary>"1099", "1042S", "W2" or "1095".</summary>
        [MaxLength(20)]
        public string Kind { get; set; }
        /// <summary>MAG_FIRE, MAG_AIR, IRS_AIR_UI, IRS_AIR_A2A, IRS_IRIS, SSA_EWRWS; blank for a manual upload.</summary>
        [MaxLength(20)]
        public string Interface { get; set; }
        [MaxLength(100)]
        public string InterfaceId { get; set; }
        [MaxLength(100)]
        public string OriginalId { get; set; }
        [MaxLength(100)]
        public string ReplacementId { get; set; }
        [MaxLength(255)]
        public string ContactEmail { get; set; }
        /// <summary>"Y" or "N", as the services send them.</summary>
        [MaxLength(1)]
        public string IsTest { get; set; }
        [MaxLength(1)]
        public string IsOriginal { get; set; }
        [MaxLength(1)]
        public string IsCorrection { get; set; }
        [MaxLength(1)]
        public string IsReplacement { get; set; }
        public DateTime? StatusDate { get; set; }
        public string StatusDescription { get; set; }
        /// <summary>
        /// Set while a service call on this file runs.
        /// </summary>
        [NotMapped]
        public bool Processing { get; set; }
    }
}
