/*
 * Attachment row in LogAttachments, linked to its parent Log through the indexed LogRecordNumber
 * foreign key. It does not derive from Item, so it raises no change notifications.
 */
namespace QuaveNix.Data
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	[Table(TableName)]
	public class LogAttachment
	{
		public const string TableName = "LogAttachments";

		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public int RecordNumber { get; set; }
		[Index]
		public int LogRecordNumber { get; set; }
		public String Kind { get; set; }
		public String Description { get; set; }     // Give a description for an attachment.
		public byte[] Data { get; set; }

		[ForeignKey(nameof(LogRecordNumber))]
		public virtual Log Log { get; set; }

	} // class LogAttachment
} // Namespace
