/*
 * Log entry mapped to the Logs table. Each setter stores the value and calls
 * Item.OnPropertyChanged only on a real change, which drives Modified tracking. Attachments begin
 * as an empty collection.
 */
namespace QuaveNix.Data
{
	using System.Collections.ObjectModel;
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	/// <summary>A log book entry.</summary>
	[Table(TableName)]
	public class Log : Item
	{
		public const string TableName = "Logs";
		private int recordNumber;
		private DateTime? dateCreated;
		private String description;
		private String data;
		private ObservableCollection<LogAttachment> attachments = new ObservableCollection<LogAttachment>();

		/// <summary>
		/// The database assigns this key on insert.
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public int RecordNumber
		{
			get => this.recordNumber;
			set
			{
				if (this.recordNumber != value)
				{
					this.recordNumber = value;
					this.OnPropertyChanged(nameof(this.RecordNumber));
				}
			}
		}
		public DateTime? DateCreated
		{
			get => this.dateCreated;
			set
			{
				if (this.dateCreated != value)
				{
					this.dateCreated = value;
					this.OnPropertyChanged(nameof(this.DateCreated));
				}
			}
		}
		public String Description
		{
			get => this.description;
			set
			{
				// The comparison is ordinal, so changing "a" to "A" counts as a change and
				// notifies.
				if (!string.Equals(this.description, value, StringComparison.Ordinal))
				{
					this.description = value;
					this.OnPropertyChanged(nameof(this.Description));
				}
			}
		}
		public String Data
		{
			get => this.data;
			set
			{
				if (!string.Equals(this.data, value, StringComparison.Ordinal))
				{
					this.data = value;
					this.OnPropertyChanged(nameof(this.Data));
				}
			}
		}
		/// <summary>
		/// Declared virtual so Entity Framework can lazy-load the related attachments.
		/// </summary>
		public virtual ObservableCollection<LogAttachment> Attachments
		{
			get => this.attachments;
			private set
			{
				// ObservableCollection compares by reference here, so only assigning a new
				// instance notifies.
				if (!object.Equals(this.attachments, value))
				{
					this.attachments = value;
					this.OnPropertyChanged(nameof(this.Attachments));
				}
			}
		}
	} // class Log
} // Namespace
