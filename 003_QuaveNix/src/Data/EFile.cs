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
    }
}
