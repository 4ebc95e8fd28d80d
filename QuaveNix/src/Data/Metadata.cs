namespace QuaveNix.Data
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	/// <summary>
	/// One key-value fact about the database per row, keyed by the names in Keys.
	/// </summary>
	[Table("Metadata")]
	public class Metadata
	{
		[Key]
		[MaxLength(50)]
		public String Key { get; set; }

		/// <summary>
		/// Dates are stored as text, so values over 1024 characters do not fit.
		/// </summary>
		[MaxLength(1024)]
		public String Value { get; set; }

		#region methods

		/// <summary>
		/// Returns null for a missing or unparsable value instead of throwing; parsing follows the
		/// current culture.
		/// </summary>
		public DateTime? AsDateTime()
		{
			return DateTime.TryParse(this.Value, out DateTime result) ? result : (DateTime?) null;
		}
		#endregion // methods

		#region Keys
		/// <summary>
		/// Each key equals its constant's own name, so renaming a constant changes the stored key.
		/// </summary>
		public static class Keys
		{
			public const string Year = nameof(Year);
			public const string DateCreated = nameof(DateCreated); // when DB was created
			public const string DateLastBackup = nameof(DateLastBackup); // for a Backup
			public const string DateLastBackupAsk = nameof(DateLastBackupAsk); // when to ask for a Backup.
			public const string NameLastBackup = nameof(NameLastBackup);
			public const string DateLastModified = nameof(DateLastModified);	// When the DB was last modified.
			public const string DateLastEFileCheck = nameof(DateLastEFileCheck); // When we last checked e-filing.
		}
		#endregion
	} // class Metadata
} // namespace
