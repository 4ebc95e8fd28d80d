/*
 * Holds one 1095-C record as a data-bound entity. Its box 14, 15, 16 and 17 values each exist as
 * an all-year entry plus twelve monthly entries, and the public setters stop the all-year entry
 * and the months from holding values at the same time. Each value is stored through a private
 * property mapped to a database column and exposed through a public unmapped property that trims
 * (and for codes uppercases) the input and raises change notifications. Covered individuals live
 * in a nested observable list. That list is built lazily from the JSON in IndividualsText, padded
 * to 13 entries, and written back to that text whenever an entry changes or is removed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace QuaveNix.Data
{
	/// <summary>This entity models a 1095-C copy.</summary>
	[System.Serializable]
	[System.ComponentModel.DataAnnotations.Schema.Table("1095Cs")]
	public class Payee1095C : Payee
	{
		/// <summary>Defines the actual name of the table in the database for this entity.</summary>
		public new const string TableName = "1095Cs";

		public const string FileType = "1095C";

		/// <summary>
		/// Cache behind the static Fields property. It stays null until Fields is first read, which
		/// fills it from GetFields(typeof(Payee1095C)); later reads reuse that result.
		/// </summary>
		protected static Data.Fields fields = null;

		/// <summary>
		/// Stored as a nullable byte with no range check here or in Validate2, so null and any
		/// value from 0 to 255 are accepted. The setter skips notification when the value is
		/// unchanged.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "Employee's Age on January 1")]
		public byte? Age { get => age; set { if (EqualityComparer<byte?>.Default.Equals(age, value)) return; age = value; OnPropertyChanged(); } } private byte? age;
		/// <summary>
		/// Accepts any nullable byte value in the same way as Age. Validate2 does not check it.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "Plan Start Month")]
		public byte? StartMonth { get => startMonth; set { if (EqualityComparer<byte?>.Default.Equals(startMonth, value)) return; startMonth = value; OnPropertyChanged(); } } private byte? startMonth;

		/// <summary>
		/// Database-mapped storage for CoverageCodeAll, written to the column named CoverageCodeAll
		/// with at most 2 characters. Its setter only stores and notifies, so a value written here
		/// keeps its case and spacing and does not clear the monthly codes. It raises
		/// PropertyChanged for both the public and the private name, so bindings on either refresh.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeAll))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeAll { get => coverageCodeAll; set { if (string.Equals(coverageCodeAll, value, StringComparison.Ordinal)) return; coverageCodeAll = value; OnPropertyChanged(nameof(CoverageCodeAll)); OnPropertyChanged(nameof(_CoverageCodeAll)); } } private string coverageCodeAll;
		/// <summary>
		/// The setter trims and uppercases the input. When the result is not blank, it sets all
		/// twelve monthly codes to null; this cannot loop back, because a month set to null sees a
		/// blank value and leaves this property alone. Example: " 1e " is stored as "1E" and
		/// empties CoverageCodeJan through CoverageCodeDec, while "" or null is stored and the
		/// months are left untouched. The early return compares the raw input with the stored
		/// normalized value, so "1e" over a stored "1E" still runs the body and raises
		/// PropertyChanged.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeAll { get => _CoverageCodeAll; set { if (string.Equals(CoverageCodeAll, value, StringComparison.Ordinal)) return; _CoverageCodeAll = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeAll)) { CoverageCodeJan = null; CoverageCodeFeb = null; CoverageCodeMar = null; CoverageCodeApr = null; CoverageCodeMay = null; CoverageCodeJun = null; CoverageCodeJul = null; CoverageCodeAug = null; CoverageCodeSep = null; CoverageCodeOct = null; CoverageCodeNov = null; CoverageCodeDec = null; } }; OnPropertyChanged(); } }

		/// <summary>
		/// Mapped storage for the January box 14 code, with the same 2-character column and double
		/// notification as _CoverageCodeAll. The other eleven month pairs below follow this exact
		/// pattern.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeJan))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeJan { get => coverageCodeJan; set { if (string.Equals(coverageCodeJan, value, StringComparison.Ordinal)) return; coverageCodeJan = value; OnPropertyChanged(nameof(CoverageCodeJan)); OnPropertyChanged(nameof(_CoverageCodeJan)); } } private string coverageCodeJan;
		/// <summary>
		/// Trims and uppercases like CoverageCodeAll. A non-blank result sets CoverageCodeAll to
		/// null, so through the public setters a month value and an all-year value never stay set
		/// together. A null or whitespace month leaves CoverageCodeAll as it is. Example: with
		/// CoverageCodeAll "1A", assigning "1b" here stores "1B" and clears the all-year code,
		/// while the other months stay null.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeJan { get => _CoverageCodeJan; set { if (string.Equals(CoverageCodeJan, value, StringComparison.Ordinal)) return; _CoverageCodeJan = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeJan)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeFeb))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeFeb { get => coverageCodeFeb; set { if (string.Equals(coverageCodeFeb, value, StringComparison.Ordinal)) return; coverageCodeFeb = value; OnPropertyChanged(nameof(CoverageCodeFeb)); OnPropertyChanged(nameof(_CoverageCodeFeb)); } } private string coverageCodeFeb;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeFeb { get => _CoverageCodeFeb; set { if (string.Equals(CoverageCodeFeb, value, StringComparison.Ordinal)) return; _CoverageCodeFeb = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeFeb)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeMar))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeMar { get => coverageCodeMar; set { if (string.Equals(coverageCodeMar, value, StringComparison.Ordinal)) return; coverageCodeMar = value; OnPropertyChanged(nameof(CoverageCodeMar)); OnPropertyChanged(nameof(_CoverageCodeMar)); } } private string coverageCodeMar;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeMar { get => _CoverageCodeMar; set { if (string.Equals(CoverageCodeMar, value, StringComparison.Ordinal)) return; _CoverageCodeMar = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeMar)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeApr))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeApr { get => coverageCodeApr; set { if (string.Equals(coverageCodeApr, value, StringComparison.Ordinal)) return; coverageCodeApr = value; OnPropertyChanged(nameof(CoverageCodeApr)); OnPropertyChanged(nameof(_CoverageCodeApr)); } } private string coverageCodeApr;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeApr { get => _CoverageCodeApr; set { if (string.Equals(CoverageCodeApr, value, StringComparison.Ordinal)) return; _CoverageCodeApr = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeApr)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeMay))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeMay { get => coverageCodeMay; set { if (string.Equals(coverageCodeMay, value, StringComparison.Ordinal)) return; coverageCodeMay = value; OnPropertyChanged(nameof(CoverageCodeMay)); OnPropertyChanged(nameof(_CoverageCodeMay)); } } private string coverageCodeMay;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeMay { get => _CoverageCodeMay; set { if (string.Equals(CoverageCodeMay, value, StringComparison.Ordinal)) return; _CoverageCodeMay = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeMay)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeJun))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeJun { get => coverageCodeJun; set { if (string.Equals(coverageCodeJun, value, StringComparison.Ordinal)) return; coverageCodeJun = value; OnPropertyChanged(nameof(CoverageCodeJun)); OnPropertyChanged(nameof(_CoverageCodeJun)); } } private string coverageCodeJun;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeJun { get => _CoverageCodeJun; set { if (string.Equals(CoverageCodeJun, value, StringComparison.Ordinal)) return; _CoverageCodeJun = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeJun)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeJul))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeJul { get => coverageCodeJul; set { if (string.Equals(coverageCodeJul, value, StringComparison.Ordinal)) return; coverageCodeJul = value; OnPropertyChanged(nameof(CoverageCodeJul)); OnPropertyChanged(nameof(_CoverageCodeJul)); } } private string coverageCodeJul;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeJul { get => _CoverageCodeJul; set { if (string.Equals(CoverageCodeJul, value, StringComparison.Ordinal)) return; _CoverageCodeJul = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeJul)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeAug))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeAug { get => coverageCodeAug; set { if (string.Equals(coverageCodeAug, value, StringComparison.Ordinal)) return; coverageCodeAug = value; OnPropertyChanged(nameof(CoverageCodeAug)); OnPropertyChanged(nameof(_CoverageCodeAug)); } } private string coverageCodeAug;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeAug { get => _CoverageCodeAug; set { if (string.Equals(CoverageCodeAug, value, StringComparison.Ordinal)) return; _CoverageCodeAug = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeAug)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeSep))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeSep { get => coverageCodeSep; set { if (string.Equals(coverageCodeSep, value, StringComparison.Ordinal)) return; coverageCodeSep = value; OnPropertyChanged(nameof(CoverageCodeSep)); OnPropertyChanged(nameof(_CoverageCodeSep)); } } private string coverageCodeSep;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeSep { get => _CoverageCodeSep; set { if (string.Equals(CoverageCodeSep, value, StringComparison.Ordinal)) return; _CoverageCodeSep = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeSep)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeOct))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeOct { get => coverageCodeOct; set { if (string.Equals(coverageCodeOct, value, StringComparison.Ordinal)) return; coverageCodeOct = value; OnPropertyChanged(nameof(CoverageCodeOct)); OnPropertyChanged(nameof(_CoverageCodeOct)); } } private string coverageCodeOct;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeOct { get => _CoverageCodeOct; set { if (string.Equals(CoverageCodeOct, value, StringComparison.Ordinal)) return; _CoverageCodeOct = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeOct)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeNov))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeNov { get => coverageCodeNov; set { if (string.Equals(coverageCodeNov, value, StringComparison.Ordinal)) return; coverageCodeNov = value; OnPropertyChanged(nameof(CoverageCodeNov)); OnPropertyChanged(nameof(_CoverageCodeNov)); } } private string coverageCodeNov;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeNov { get => _CoverageCodeNov; set { if (string.Equals(CoverageCodeNov, value, StringComparison.Ordinal)) return; _CoverageCodeNov = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeNov)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(CoverageCodeDec))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _CoverageCodeDec { get => coverageCodeDec; set { if (string.Equals(coverageCodeDec, value, StringComparison.Ordinal)) return; coverageCodeDec = value; OnPropertyChanged(nameof(CoverageCodeDec)); OnPropertyChanged(nameof(_CoverageCodeDec)); } } private string coverageCodeDec;
		/// <summary>
		/// Last of the twelve monthly box 14 setters. Any change to the clearing rule has to be
		/// made in all twelve and in CoverageCodeAll to keep the pairs symmetric.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 14: ")]
		public string CoverageCodeDec { get => _CoverageCodeDec; set { if (string.Equals(CoverageCodeDec, value, StringComparison.Ordinal)) return; _CoverageCodeDec = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_CoverageCodeDec)) CoverageCodeAll = null; }; OnPropertyChanged(); } }

		/// <summary>
		/// Mapped storage for the all-year box 15 amount. It has no length limit because it is a
		/// decimal, and like the string pairs it bypasses the clearing rule.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribAll))] // database column name
		private decimal? _ContribAll { get => contribAll; set { if (EqualityComparer<decimal?>.Default.Equals(contribAll, value)) return; contribAll = value; OnPropertyChanged(nameof(ContribAll)); OnPropertyChanged(nameof(_ContribAll)); } } private decimal? contribAll;
		/// <summary>
		/// Unlike the string pairs, the test is for null rather than blank, and the amount is
		/// stored without rounding or any other change. Any non-null amount, zero included, clears
		/// the twelve monthly amounts through one chained assignment that passes null to each month
		/// setter; those setters see null and leave ContribAll alone. Example: ContribAll = 0m
		/// empties ContribJan through ContribDec, while ContribAll = null keeps them.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribAll { get => _ContribAll; set { if (EqualityComparer<decimal?>.Default.Equals(ContribAll, value)) return; _ContribAll = value; { if (_ContribAll != null) { ContribJan = ContribFeb = ContribMar = ContribApr = ContribMay = ContribJun = ContribJul = ContribAug = ContribSep = ContribOct = ContribNov = ContribDec = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribJan))] // database column name
		private decimal? _ContribJan { get => contribJan; set { if (EqualityComparer<decimal?>.Default.Equals(contribJan, value)) return; contribJan = value; OnPropertyChanged(nameof(ContribJan)); OnPropertyChanged(nameof(_ContribJan)); } } private decimal? contribJan;
		/// <summary>
		/// A non-null monthly amount, zero included, sets ContribAll to null, while assigning null
		/// to a month only clears that month. The eleven following months repeat this rule.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribJan { get => _ContribJan; set { if (EqualityComparer<decimal?>.Default.Equals(ContribJan, value)) return; _ContribJan = value; { if (_ContribJan != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribFeb))] // database column name
		private decimal? _ContribFeb { get => contribFeb; set { if (EqualityComparer<decimal?>.Default.Equals(contribFeb, value)) return; contribFeb = value; OnPropertyChanged(nameof(ContribFeb)); OnPropertyChanged(nameof(_ContribFeb)); } } private decimal? contribFeb;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribFeb { get => _ContribFeb; set { if (EqualityComparer<decimal?>.Default.Equals(ContribFeb, value)) return; _ContribFeb = value; { if (_ContribFeb != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribMar))] // database column name
		private decimal? _ContribMar { get => contribMar; set { if (EqualityComparer<decimal?>.Default.Equals(contribMar, value)) return; contribMar = value; OnPropertyChanged(nameof(ContribMar)); OnPropertyChanged(nameof(_ContribMar)); } } private decimal? contribMar;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribMar { get => _ContribMar; set { if (EqualityComparer<decimal?>.Default.Equals(ContribMar, value)) return; _ContribMar = value; { if (_ContribMar != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribApr))] // database column name
		private decimal? _ContribApr { get => contribApr; set { if (EqualityComparer<decimal?>.Default.Equals(contribApr, value)) return; contribApr = value; OnPropertyChanged(nameof(ContribApr)); OnPropertyChanged(nameof(_ContribApr)); } } private decimal? contribApr;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribApr { get => _ContribApr; set { if (EqualityComparer<decimal?>.Default.Equals(ContribApr, value)) return; _ContribApr = value; { if (_ContribApr != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribMay))] // database column name
		private decimal? _ContribMay { get => contribMay; set { if (EqualityComparer<decimal?>.Default.Equals(contribMay, value)) return; contribMay = value; OnPropertyChanged(nameof(ContribMay)); OnPropertyChanged(nameof(_ContribMay)); } } private decimal? contribMay;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribMay { get => _ContribMay; set { if (EqualityComparer<decimal?>.Default.Equals(ContribMay, value)) return; _ContribMay = value; { if (_ContribMay != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribJun))] // database column name
		private decimal? _ContribJun { get => contribJun; set { if (EqualityComparer<decimal?>.Default.Equals(contribJun, value)) return; contribJun = value; OnPropertyChanged(nameof(ContribJun)); OnPropertyChanged(nameof(_ContribJun)); } } private decimal? contribJun;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribJun { get => _ContribJun; set { if (EqualityComparer<decimal?>.Default.Equals(ContribJun, value)) return; _ContribJun = value; { if (_ContribJun != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribJul))] // database column name
		private decimal? _ContribJul { get => contribJul; set { if (EqualityComparer<decimal?>.Default.Equals(contribJul, value)) return; contribJul = value; OnPropertyChanged(nameof(ContribJul)); OnPropertyChanged(nameof(_ContribJul)); } } private decimal? contribJul;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribJul { get => _ContribJul; set { if (EqualityComparer<decimal?>.Default.Equals(ContribJul, value)) return; _ContribJul = value; { if (_ContribJul != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribAug))] // database column name
		private decimal? _ContribAug { get => contribAug; set { if (EqualityComparer<decimal?>.Default.Equals(contribAug, value)) return; contribAug = value; OnPropertyChanged(nameof(ContribAug)); OnPropertyChanged(nameof(_ContribAug)); } } private decimal? contribAug;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribAug { get => _ContribAug; set { if (EqualityComparer<decimal?>.Default.Equals(ContribAug, value)) return; _ContribAug = value; { if (_ContribAug != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribSep))] // database column name
		private decimal? _ContribSep { get => contribSep; set { if (EqualityComparer<decimal?>.Default.Equals(contribSep, value)) return; contribSep = value; OnPropertyChanged(nameof(ContribSep)); OnPropertyChanged(nameof(_ContribSep)); } } private decimal? contribSep;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribSep { get => _ContribSep; set { if (EqualityComparer<decimal?>.Default.Equals(ContribSep, value)) return; _ContribSep = value; { if (_ContribSep != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribOct))] // database column name
		private decimal? _ContribOct { get => contribOct; set { if (EqualityComparer<decimal?>.Default.Equals(contribOct, value)) return; contribOct = value; OnPropertyChanged(nameof(ContribOct)); OnPropertyChanged(nameof(_ContribOct)); } } private decimal? contribOct;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribOct { get => _ContribOct; set { if (EqualityComparer<decimal?>.Default.Equals(ContribOct, value)) return; _ContribOct = value; { if (_ContribOct != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribNov))] // database column name
		private decimal? _ContribNov { get => contribNov; set { if (EqualityComparer<decimal?>.Default.Equals(contribNov, value)) return; contribNov = value; OnPropertyChanged(nameof(ContribNov)); OnPropertyChanged(nameof(_ContribNov)); } } private decimal? contribNov;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribNov { get => _ContribNov; set { if (EqualityComparer<decimal?>.Default.Equals(ContribNov, value)) return; _ContribNov = value; { if (_ContribNov != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ContribDec))] // database column name
		private decimal? _ContribDec { get => contribDec; set { if (EqualityComparer<decimal?>.Default.Equals(contribDec, value)) return; contribDec = value; OnPropertyChanged(nameof(ContribDec)); OnPropertyChanged(nameof(_ContribDec)); } } private decimal? contribDec;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 15: ")]
		public decimal? ContribDec { get => _ContribDec; set { if (EqualityComparer<decimal?>.Default.Equals(ContribDec, value)) return; _ContribDec = value; { if (_ContribDec != null) { ContribAll = null; } }; OnPropertyChanged(); } }

		/// <summary>
		/// Mapped storage for the box 16 all-year code in a 2-character column. Like the other
		/// private mapped properties, it skips normalization and clearing.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeAll))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeAll { get => otherCodeAll; set { if (string.Equals(otherCodeAll, value, StringComparison.Ordinal)) return; otherCodeAll = value; OnPropertyChanged(nameof(OtherCodeAll)); OnPropertyChanged(nameof(_OtherCodeAll)); } } private string otherCodeAll;
		/// <summary>
		/// Follows the same rule as CoverageCodeAll, applied to the box 16 family: trim, uppercase,
		/// and a non-blank value nulls OtherCodeJan through OtherCodeDec. Validate2 checks these
		/// values against OtherCodesList, not against the coverage codes.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeAll { get => _OtherCodeAll; set { if (string.Equals(OtherCodeAll, value, StringComparison.Ordinal)) return; _OtherCodeAll = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeAll)) { OtherCodeJan = null; OtherCodeFeb = null; OtherCodeMar = null; OtherCodeApr = null; OtherCodeMay = null; OtherCodeJun = null; OtherCodeJul = null; OtherCodeAug = null; OtherCodeSep = null; OtherCodeOct = null; OtherCodeNov = null; OtherCodeDec = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeJan))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeJan { get => otherCodeJan; set { if (string.Equals(otherCodeJan, value, StringComparison.Ordinal)) return; otherCodeJan = value; OnPropertyChanged(nameof(OtherCodeJan)); OnPropertyChanged(nameof(_OtherCodeJan)); } } private string otherCodeJan;
		/// <summary>
		/// A non-blank January code clears OtherCodeAll. The remaining month setters in this family
		/// do the same for their own month.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeJan { get => _OtherCodeJan; set { if (string.Equals(OtherCodeJan, value, StringComparison.Ordinal)) return; _OtherCodeJan = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeJan)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeFeb))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeFeb { get => otherCodeFeb; set { if (string.Equals(otherCodeFeb, value, StringComparison.Ordinal)) return; otherCodeFeb = value; OnPropertyChanged(nameof(OtherCodeFeb)); OnPropertyChanged(nameof(_OtherCodeFeb)); } } private string otherCodeFeb;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeFeb { get => _OtherCodeFeb; set { if (string.Equals(OtherCodeFeb, value, StringComparison.Ordinal)) return; _OtherCodeFeb = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeFeb)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeMar))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeMar { get => otherCodeMar; set { if (string.Equals(otherCodeMar, value, StringComparison.Ordinal)) return; otherCodeMar = value; OnPropertyChanged(nameof(OtherCodeMar)); OnPropertyChanged(nameof(_OtherCodeMar)); } } private string otherCodeMar;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeMar { get => _OtherCodeMar; set { if (string.Equals(OtherCodeMar, value, StringComparison.Ordinal)) return; _OtherCodeMar = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeMar)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeApr))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeApr { get => otherCodeApr; set { if (string.Equals(otherCodeApr, value, StringComparison.Ordinal)) return; otherCodeApr = value; OnPropertyChanged(nameof(OtherCodeApr)); OnPropertyChanged(nameof(_OtherCodeApr)); } } private string otherCodeApr;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeApr { get => _OtherCodeApr; set { if (string.Equals(OtherCodeApr, value, StringComparison.Ordinal)) return; _OtherCodeApr = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeApr)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeMay))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeMay { get => otherCodeMay; set { if (string.Equals(otherCodeMay, value, StringComparison.Ordinal)) return; otherCodeMay = value; OnPropertyChanged(nameof(OtherCodeMay)); OnPropertyChanged(nameof(_OtherCodeMay)); } } private string otherCodeMay;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeMay { get => _OtherCodeMay; set { if (string.Equals(OtherCodeMay, value, StringComparison.Ordinal)) return; _OtherCodeMay = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeMay)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeJun))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeJun { get => otherCodeJun; set { if (string.Equals(otherCodeJun, value, StringComparison.Ordinal)) return; otherCodeJun = value; OnPropertyChanged(nameof(OtherCodeJun)); OnPropertyChanged(nameof(_OtherCodeJun)); } } private string otherCodeJun;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeJun { get => _OtherCodeJun; set { if (string.Equals(OtherCodeJun, value, StringComparison.Ordinal)) return; _OtherCodeJun = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeJun)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeJul))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeJul { get => otherCodeJul; set { if (string.Equals(otherCodeJul, value, StringComparison.Ordinal)) return; otherCodeJul = value; OnPropertyChanged(nameof(OtherCodeJul)); OnPropertyChanged(nameof(_OtherCodeJul)); } } private string otherCodeJul;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeJul { get => _OtherCodeJul; set { if (string.Equals(OtherCodeJul, value, StringComparison.Ordinal)) return; _OtherCodeJul = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeJul)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeAug))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeAug { get => otherCodeAug; set { if (string.Equals(otherCodeAug, value, StringComparison.Ordinal)) return; otherCodeAug = value; OnPropertyChanged(nameof(OtherCodeAug)); OnPropertyChanged(nameof(_OtherCodeAug)); } } private string otherCodeAug;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeAug { get => _OtherCodeAug; set { if (string.Equals(OtherCodeAug, value, StringComparison.Ordinal)) return; _OtherCodeAug = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeAug)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeSep))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeSep { get => otherCodeSep; set { if (string.Equals(otherCodeSep, value, StringComparison.Ordinal)) return; otherCodeSep = value; OnPropertyChanged(nameof(OtherCodeSep)); OnPropertyChanged(nameof(_OtherCodeSep)); } } private string otherCodeSep;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeSep { get => _OtherCodeSep; set { if (string.Equals(OtherCodeSep, value, StringComparison.Ordinal)) return; _OtherCodeSep = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeSep)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeOct))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeOct { get => otherCodeOct; set { if (string.Equals(otherCodeOct, value, StringComparison.Ordinal)) return; otherCodeOct = value; OnPropertyChanged(nameof(OtherCodeOct)); OnPropertyChanged(nameof(_OtherCodeOct)); } } private string otherCodeOct;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeOct { get => _OtherCodeOct; set { if (string.Equals(OtherCodeOct, value, StringComparison.Ordinal)) return; _OtherCodeOct = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeOct)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeNov))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeNov { get => otherCodeNov; set { if (string.Equals(otherCodeNov, value, StringComparison.Ordinal)) return; otherCodeNov = value; OnPropertyChanged(nameof(OtherCodeNov)); OnPropertyChanged(nameof(_OtherCodeNov)); } } private string otherCodeNov;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeNov { get => _OtherCodeNov; set { if (string.Equals(OtherCodeNov, value, StringComparison.Ordinal)) return; _OtherCodeNov = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeNov)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(OtherCodeDec))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(2)] // database column maximum length
		private string _OtherCodeDec { get => otherCodeDec; set { if (string.Equals(otherCodeDec, value, StringComparison.Ordinal)) return; otherCodeDec = value; OnPropertyChanged(nameof(OtherCodeDec)); OnPropertyChanged(nameof(_OtherCodeDec)); } } private string otherCodeDec;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 16: ")]
		public string OtherCodeDec { get => _OtherCodeDec; set { if (string.Equals(OtherCodeDec, value, StringComparison.Ordinal)) return; _OtherCodeDec = value?.Trim()?.ToUpper(); { if (!string.IsNullOrWhiteSpace(_OtherCodeDec)) OtherCodeAll = null; }; OnPropertyChanged(); } }

		/// <summary>
		/// Mapped storage for the box 17 all-year value. This family allows up to 10 characters per
		/// column, unlike the 2-character code columns.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipAll))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipAll { get => zipAll; set { if (string.Equals(zipAll, value, StringComparison.Ordinal)) return; zipAll = value; OnPropertyChanged(nameof(ZipAll)); OnPropertyChanged(nameof(_ZipAll)); } } private string zipAll;
		/// <summary>
		/// Trims the input but, unlike the code properties, does not uppercase it, and nothing here
		/// or in Validate2 checks its format. A non-blank value nulls ZipJan through ZipDec.
		/// Example: " 12345-6789 " is stored as "12345-6789", exactly the 10-character column
		/// limit.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipAll { get => _ZipAll; set { if (string.Equals(ZipAll, value, StringComparison.Ordinal)) return; _ZipAll = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipAll)) { ZipJan = null; ZipFeb = null; ZipMar = null; ZipApr = null; ZipMay = null; ZipJun = null; ZipJul = null; ZipAug = null; ZipSep = null; ZipOct = null; ZipNov = null; ZipDec = null; } }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipJan))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipJan { get => zipJan;  set { if (string.Equals(zipJan, value, StringComparison.Ordinal)) return; zipJan = value; OnPropertyChanged(nameof(ZipJan)); OnPropertyChanged(nameof(_ZipJan)); } } private string zipJan;
		/// <summary>
		/// A non-blank trimmed monthly value clears ZipAll, while a blank or null one leaves ZipAll
		/// as it is. The other eleven monthly setters in this family repeat this rule.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipJan { get => _ZipJan; set { if (string.Equals(ZipJan, value, StringComparison.Ordinal)) return; _ZipJan = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipJan)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipFeb))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipFeb { get => zipFeb; set { if (string.Equals(zipFeb, value, StringComparison.Ordinal)) return; zipFeb = value; OnPropertyChanged(nameof(ZipFeb)); OnPropertyChanged(nameof(_ZipFeb)); } } private string zipFeb;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipFeb { get => _ZipFeb; set { if (string.Equals(ZipFeb, value, StringComparison.Ordinal)) return; _ZipFeb = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipFeb)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipMar))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipMar { get => zipMar; set { if (string.Equals(zipMar, value, StringComparison.Ordinal)) return; zipMar = value; OnPropertyChanged(nameof(ZipMar)); OnPropertyChanged(nameof(_ZipMar)); } } private string zipMar;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipMar { get => _ZipMar; set { if (string.Equals(ZipMar, value, StringComparison.Ordinal)) return; _ZipMar = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipMar)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipApr))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipApr { get => zipApr; set { if (string.Equals(zipApr, value, StringComparison.Ordinal)) return; zipApr = value; OnPropertyChanged(nameof(ZipApr)); OnPropertyChanged(nameof(_ZipApr)); } } private string zipApr;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipApr { get => _ZipApr; set { if (string.Equals(ZipApr, value, StringComparison.Ordinal)) return; _ZipApr = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipApr)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipMay))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipMay { get => zipMay; set { if (string.Equals(zipMay, value, StringComparison.Ordinal)) return; zipMay = value; OnPropertyChanged(nameof(ZipMay)); OnPropertyChanged(nameof(_ZipMay)); } } private string zipMay;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipMay { get => _ZipMay; set { if (string.Equals(ZipMay, value, StringComparison.Ordinal)) return; _ZipMay = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipMay)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipJun))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipJun { get => zipJun; set { if (string.Equals(zipJun, value, StringComparison.Ordinal)) return; zipJun = value; OnPropertyChanged(nameof(ZipJun)); OnPropertyChanged(nameof(_ZipJun)); } } private string zipJun;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipJun { get => _ZipJun; set { if (string.Equals(ZipJun, value, StringComparison.Ordinal)) return; _ZipJun = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipJun)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipJul))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipJul { get => zipJul; set { if (string.Equals(zipJul, value, StringComparison.Ordinal)) return; zipJul = value; OnPropertyChanged(nameof(ZipJul)); OnPropertyChanged(nameof(_ZipJul)); } } private string zipJul;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipJul { get => _ZipJul; set { if (string.Equals(ZipJul, value, StringComparison.Ordinal)) return; _ZipJul = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipJul)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipAug))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipAug { get => zipAug; set { if (string.Equals(zipAug, value, StringComparison.Ordinal)) return; zipAug = value; OnPropertyChanged(nameof(ZipAug)); OnPropertyChanged(nameof(_ZipAug)); } } private string zipAug;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipAug { get => _ZipAug; set { if (string.Equals(ZipAug, value, StringComparison.Ordinal)) return; _ZipAug = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipAug)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipSep))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipSep { get => zipSep; set { if (string.Equals(zipSep, value, StringComparison.Ordinal)) return; zipSep = value; OnPropertyChanged(nameof(ZipSep)); OnPropertyChanged(nameof(_ZipSep)); } } private string zipSep;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipSep { get => _ZipSep; set { if (string.Equals(ZipSep, value, StringComparison.Ordinal)) return; _ZipSep = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipSep)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipOct))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipOct { get => zipOct; set { if (string.Equals(zipOct, value, StringComparison.Ordinal)) return; zipOct = value; OnPropertyChanged(nameof(ZipOct)); OnPropertyChanged(nameof(_ZipOct)); } } private string zipOct;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipOct { get => _ZipOct; set { if (string.Equals(ZipOct, value, StringComparison.Ordinal)) return; _ZipOct = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipOct)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipNov))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipNov { get => zipNov; set { if (string.Equals(zipNov, value, StringComparison.Ordinal)) return; zipNov = value; OnPropertyChanged(nameof(ZipNov)); OnPropertyChanged(nameof(_ZipNov)); } } private string zipNov;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipNov { get => _ZipNov; set { if (string.Equals(ZipNov, value, StringComparison.Ordinal)) return; _ZipNov = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipNov)) ZipAll = null; }; OnPropertyChanged(); } }

		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(ZipDec))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(10)] // database column maximum length
		private string _ZipDec { get => zipDec; set { if (string.Equals(zipDec, value, StringComparison.Ordinal)) return; zipDec = value; OnPropertyChanged(nameof(ZipDec)); OnPropertyChanged(nameof(_ZipDec)); } } private string zipDec;
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "Box 17: ")]
		public string ZipDec { get => _ZipDec; set { if (string.Equals(ZipDec, value, StringComparison.Ordinal)) return; _ZipDec = value?.Trim(); { if (!string.IsNullOrWhiteSpace(_ZipDec)) ZipAll = null; }; OnPropertyChanged(); } }

		/// <summary>
		/// Mapped storage for SelfInsured in a 1-character column. Values written here skip
		/// ConvertValueToYesNo.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(SelfInsured))] // database column name
		[System.ComponentModel.DataAnnotations.MaxLength(1)] // database column maximum length
		private string _SelfInsured { get => selfInsured; set { if (string.Equals(selfInsured, value, StringComparison.Ordinal)) return; selfInsured = value; OnPropertyChanged(nameof(SelfInsured)); OnPropertyChanged(nameof(_SelfInsured)); } } private string selfInsured;
		/// <summary>
		/// The setter stores whatever ConvertValueToYesNo returns for the input, not the input
		/// itself, so the stored value can differ from what was assigned. The early return compares
		/// the raw input with that stored result. This field has no all-year/month pairing, and
		/// Validate2 does not check it.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		[QuaveNixAttribute(ShortDescription = "")]
		public string SelfInsured { get => _SelfInsured; set { if (string.Equals(SelfInsured, value, StringComparison.Ordinal)) return; _SelfInsured = ConvertValueToYesNo(value); OnPropertyChanged(); } }

		/// <summary>
		/// Holds the JSON form of the Individuals list and is the only part of it mapped to a
		/// column, named Individuals. Setting it raises PropertyChanged for both Individuals and
		/// IndividualsText, but it does not drop an already-built list. The Individuals getter
		/// reads this text only while its cached list is still null.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.Column(nameof(Individuals))]
		public string IndividualsText { get => individualsText; set { if (string.Equals(individualsText, value, StringComparison.Ordinal)) return; individualsText = value; OnPropertyChanged(nameof(Individuals)); OnPropertyChanged(nameof(IndividualsText)); } } private string individualsText;

		/// <summary>
		/// Column metadata for this entity. It is computed through GetFields on first access and
		/// then served from the shared static cache.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public static Fields Fields { get {
			{
				if (fields == null) fields = GetFields(typeof(Payee1095C));
				return fields;
			}
		} }

		/// <summary>
		/// The base defaults are applied first. SelfInsured is then assigned through its public
		/// setter, so the stored value is whatever ConvertValueToYesNo returns for "N".
		/// </summary>
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			SelfInsured = "N";
		}

		/// <summary>
		/// Returns a new, empty list on every call, so this entity supplies no Amount entries
		/// through this method.
		/// </summary>
		public override IEnumerable<QuaveNix.Printing.Amount> GetAmounts() => new List<QuaveNix.Printing.Amount> { };

		/// <summary>
		/// Creates the duplicate through the base Copy&lt;Payee1095C&gt;, then assigns each box 14,
		/// 15 and 16 field and each covered individual through the public setters. As a result,
		/// trimming, uppercasing and the all/month clearing run again on the copy.
		/// </summary>
		public Payee1095C Copy()
		{
			var payee1095C = Copy<Payee1095C>();
			payee1095C.Age = Age;
			payee1095C.StartMonth = StartMonth;
			// All-year values are assigned before the months. A non-blank month clears its
			// all-year value, so a source holding both (possible through the mapped properties)
			// ends up on the copy with only the months.
			payee1095C.CoverageCodeAll = CoverageCodeAll;
			payee1095C.CoverageCodeJan = CoverageCodeJan;
			payee1095C.CoverageCodeFeb = CoverageCodeFeb;
			payee1095C.CoverageCodeMar = CoverageCodeMar;
			payee1095C.CoverageCodeApr = CoverageCodeApr;
			payee1095C.CoverageCodeMay = CoverageCodeMay;
			payee1095C.CoverageCodeJun = CoverageCodeJun;
			payee1095C.CoverageCodeJul = CoverageCodeJul;
			payee1095C.CoverageCodeAug = CoverageCodeAug;
			payee1095C.CoverageCodeSep = CoverageCodeSep;
			payee1095C.CoverageCodeOct = CoverageCodeOct;
			payee1095C.CoverageCodeNov = CoverageCodeNov;
			payee1095C.CoverageCodeDec = CoverageCodeDec;
			// The amounts follow the same order: ContribAll first, then the months, where any
			// non-null month clears the copy's ContribAll.
			payee1095C.ContribAll = ContribAll;
			payee1095C.ContribJan = ContribJan;
			payee1095C.ContribFeb = ContribFeb;
			payee1095C.ContribMar = ContribMar;
			payee1095C.ContribApr = ContribApr;
			payee1095C.ContribMay = ContribMay;
			payee1095C.ContribJun = ContribJun;
			payee1095C.ContribJul = ContribJul;
			payee1095C.ContribAug = ContribAug;
			payee1095C.ContribSep = ContribSep;
			payee1095C.ContribOct = ContribOct;
			payee1095C.ContribNov = ContribNov;
			payee1095C.ContribDec = ContribDec;
			payee1095C.OtherCodeAll = OtherCodeAll;
			payee1095C.OtherCodeJan = OtherCodeJan;
			payee1095C.OtherCodeFeb = OtherCodeFeb;
			payee1095C.OtherCodeMar = OtherCodeMar;
			payee1095C.OtherCodeApr = OtherCodeApr;
			payee1095C.OtherCodeMay = OtherCodeMay;
			payee1095C.OtherCodeJun = OtherCodeJun;
			payee1095C.OtherCodeJul = OtherCodeJul;
			payee1095C.OtherCodeAug = OtherCodeAug;
			payee1095C.OtherCodeSep = OtherCodeSep;
			payee1095C.OtherCodeOct = OtherCodeOct;
			payee1095C.OtherCodeNov = OtherCodeNov;
			payee1095C.OtherCodeDec = OtherCodeDec;
			// Walks the source list by index and writes into the copy's list at the same position.
			// Each assignment raises the target individual's PropertyChanged, which saves the
			// copy's list into its IndividualsText, so that text is rewritten once for every field
			// that changes.
			for (int i = 0; i < Individuals.Count; i++)
			{
				var source = Individuals[i];
				// Reading the copy's Individuals triggers its getter, which on first use builds
				// the list from the copy's IndividualsText and pads it to at least 13 entries
				// before anything is assigned.
				var target = payee1095C.Individuals[i];
				// Name goes through the target's setter and is trimmed and uppercased again; a
				// name that is already normalized comes through unchanged.
				target.Name = source.Name;
				target.Tin = source.Tin;
				target.Dob = source.Dob;
				// All is copied before the month flags. A month flag that is true clears the
				// copy's All flag, the same way the box field setters behave.
				target.All = source.All;
				target.Jan = source.Jan;
				target.Feb = source.Feb;
				target.Mar = source.Mar;
				target.Apr = source.Apr;
				target.May = source.May;
				target.Jun = source.Jun;
				target.Jul = source.Jul;
				target.Aug = source.Aug;
				target.Sep = source.Sep;
				target.Oct = source.Oct;
				target.Nov = source.Nov;
				target.Dec = source.Dec;
			}
			return payee1095C;
		}

		/// <summary>
		/// Evaluated on every read. When ParentId is not blank, it returns the first entry of
		/// Context.Payee1095Cs whose Id equals ParentId, or null if none matches; nothing is
		/// cached, so each read repeats the search.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		/// <summary>The parent of this Item, or null.</summary>
		public virtual Payee1095C Parent { get {
			{
				if (!string.IsNullOrWhiteSpace(ParentId)) return Context.Payee1095Cs.FirstOrDefault(p => p.Id == ParentId);
				return null;
			}
		} }

		/// <summary>
		/// Lazily built list of covered individuals backed by IndividualsText. Once built, the list
		/// is kept in _Individuals and returned as is on later reads.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public virtual IndividualsList Individuals {
			get {
				if (_Individuals == null)
				{
					// Non-blank text is deserialized, and each item's Parent is then set, because
					// Parent is marked JsonIgnore and never comes from the JSON. Properties set
					// during deserialization trigger no save, since the items have no Parent at
					// that point.
					if (!string.IsNullOrWhiteSpace(IndividualsText))
					{
						_Individuals = JsonConvert.DeserializeObject<IndividualsList>(IndividualsText);
						foreach (var individual in _Individuals) individual.Parent = _Individuals;
					}
					else
						_Individuals = new IndividualsList();
					while (_Individuals.Count < 13) _Individuals.Add(new Individual { Parent = _Individuals });
					// Payee is linked last, so none of the loading steps above rewrite
					// IndividualsText. From this point on, item changes are saved into this payee.
					_Individuals.Payee = this;
				}
				return _Individuals;
			}
			// Replaces the cached list and raises PropertyChanged. It does not link the new list's
			// Payee, set item parents or update IndividualsText.
			internal set {
				if (Equals(_Individuals, value)) return;
				_Individuals = value;
				OnPropertyChanged();
			}
		}
		private IndividualsList _Individuals;

		/// <summary>
		/// Observable list of Individual that reaches its owning payee through a weak reference and
		/// writes itself back into that payee's IndividualsText. The payee holds the list strongly
		/// while the list holds the payee weakly, so the list does not keep a payee alive.
		/// </summary>
		public class IndividualsList : ObservableCollection<Individual>
		{
			/// <summary>
			/// Subscribes to its own CollectionChanged so that removals are saved. The overload
			/// below chains to this constructor before setting Payee.
			/// </summary>
			public IndividualsList() => CollectionChanged += new NotifyCollectionChangedEventHandler(OnCollectionChanged);
			public IndividualsList(Payee1095C payee) : this() => Payee = payee;

			/// <summary>The Payee1095C that contains this <see cref="IndividualsList"/>.</summary>
			internal Payee1095C Payee {
				get {
					// Returns the payee while it is still reachable. It returns null when no payee
					// was ever set or the payee has been collected, and Save then does nothing.
					if (payeeRef?.TryGetTarget(out Payee1095C target) ?? false) return target;
					return null;
				}
				set {
					// Compares against the currently reachable payee, so assigning the same
					// instance again neither replaces the weak reference nor raises
					// PropertyChanged.
					if (Equals(Payee, value)) return;
					this.payeeRef = new WeakReference<Payee1095C>(value);
					OnPropertyChanged(new PropertyChangedEventArgs(nameof(Payee)));
				}
			}

			/// <summary>
			/// Serializes the whole list as compact JSON, leaving out null and default values, and
			/// assigns the result to the payee's IndividualsText. With no reachable payee the call
			/// does nothing. Example: an entry whose only non-default value is Jan true becomes
			/// {"Jan":true}, and a blank padding entry becomes {}.
			/// </summary>
			internal void Save()
			{
				var payee = Payee;
				// IndividualsText ignores text identical to what it already holds, so a save that
				// produces the same JSON raises no further notifications on the payee.
				if (payee != null) payee.IndividualsText = JsonConvert.SerializeObject(this, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
			}

			private WeakReference<Payee1095C> payeeRef = null;
			/// <summary>
			/// Only Remove actions save the list. Add, Replace, Move and Reset (which Clear raises)
			/// leave IndividualsText unchanged until some item property changes afterwards.
			/// </summary>
			private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
			{
				if (e.Action == NotifyCollectionChangedAction.Remove) Save();
			}
		}

		/// <summary>
		/// One entry in the Individuals list, with Name, Tin, Dob and month flags. Every property
		/// change notifies listeners and then saves the owning list, so edits reach IndividualsText
		/// immediately.
		/// </summary>
		public class Individual : INotifyPropertyChanged
		{
			/// <summary>
			/// Marked JsonIgnore, so this link is not written into IndividualsText and must be
			/// restored after loading, which the Individuals getter does.
			/// </summary>
			[JsonIgnore]
			public IndividualsList Parent { 
			    get {
			        if (parentRef?.TryGetTarget(out IndividualsList target) ?? false)
			            return target;
			        return null;
			    }
			    set {
			        // Compares with the currently reachable list, so a repeat assignment does
			        // nothing. A real change raises PropertyChanged, which in turn calls Save on
			        // the new list.
			        if (object.Equals(Parent, value)) return;
			        this.parentRef = new WeakReference<IndividualsList>(value);
			        OnPropertyChanged();
			    }
			}

			/// <summary>
			/// Trims and uppercases like the box code setters. The early return compares the raw
			/// input with the stored normalized name, so "x" over a stored "X" still raises a
			/// change and a save.
			/// </summary>
			public string Name { get => _Name; set { if (string.Equals(_Name, value, StringComparison.Ordinal)) return; _Name = value?.Trim()?.ToUpper(); OnPropertyChanged(); } } private string _Name;
			/// <summary>
			/// Stored exactly as given, with no trimming or format check.
			/// </summary>
			public string Tin { get => tin; set { if (string.Equals(tin, value, StringComparison.Ordinal)) return; tin = value; OnPropertyChanged(); } } private string tin;
			/// <summary>
			/// Stored as given; a null value is left out of the saved JSON.
			/// </summary>
			public DateTime? Dob { get => dob; set { if (EqualityComparer<DateTime?>.Default.Equals(dob, value)) return; dob = value; OnPropertyChanged(); } } private DateTime? dob;

			/// <summary>
			/// Setting All to true raises its own change and then clears every month flag; setting
			/// it to false leaves the months as they are. Each step saves the list, so turning All
			/// on while three months are set writes IndividualsText four times.
			/// </summary>
			public bool All { get => _All; set { if (_All != value) { _All = value; OnPropertyChanged(); if (value) { Jan = false; Feb = false; Mar = false; Apr = false; May = false; Jun = false; Jul = false; Aug = false; Sep = false; Oct = false; Nov = false; Dec = false; } } } }
			/// <summary>
			/// Turning a month on clears All. Turning a month off never touches All, which keeps
			/// the month and All setters from calling each other without end. The eleven other
			/// months repeat this rule.
			/// </summary>
			public bool Jan { get => _Jan; set { if (_Jan != value) { _Jan = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Feb { get => _Feb; set { if (_Feb != value) { _Feb = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Mar { get => _Mar; set { if (_Mar != value) { _Mar = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Apr { get => _Apr; set { if (_Apr != value) { _Apr = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool May { get => _May; set { if (_May != value) { _May = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Jun { get => _Jun; set { if (_Jun != value) { _Jun = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Jul { get => _Jul; set { if (_Jul != value) { _Jul = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Aug { get => _Aug; set { if (_Aug != value) { _Aug = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Sep { get => _Sep; set { if (_Sep != value) { _Sep = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Oct { get => _Oct; set { if (_Oct != value) { _Oct = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Nov { get => _Nov; set { if (_Nov != value) { _Nov = value; OnPropertyChanged(); if (value) { All = false; } } } }
			public bool Dec { get => _Dec; set { if (_Dec != value) { _Dec = value; OnPropertyChanged(); if (value) { All = false; } } } }

			/// <summary>
			/// Backing flags for All and the twelve months. They default to false, which is also
			/// the value left out of the saved JSON.
			/// </summary>
			private bool _All;
			private bool _Jan;
			private bool _Feb;
			private bool _Mar;
			private bool _Apr;
			private bool _May;
			private bool _Jun;
			private bool _Jul;
			private bool _Aug;
			private bool _Sep;
			private bool _Oct;
			private bool _Nov;
			private bool _Dec;

			public event PropertyChangedEventHandler PropertyChanged;
			/// <summary>
			/// Fills in the caller's member name, so each setter above raises PropertyChanged with
			/// its own property name.
			/// </summary>
			protected void OnPropertyChanged([CallerMemberName] string propertyName = null) => OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
			/// <summary>
			/// Listeners are notified before the list is saved, so a handler that reads
			/// IndividualsText still sees the text from before this change.
			/// </summary>
			protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
			{
				PropertyChanged?.Invoke(this, eventArgs);
				// With no reachable parent list, for example while the list is being deserialized,
				// no save happens.
				Parent?.Save();
			}

			/// <summary>
			/// Held weakly, so an individual does not keep its list alive; Parent returns null once
			/// the list is gone.
			/// </summary>
			private WeakReference<IndividualsList> parentRef = null;
		}

		/// <summary>
		/// Box 14 code constants. Each field's value is its name without the leading underscore,
		/// which is needed because a C# identifier cannot start with a digit.
		/// </summary>
		public static class CoverageCodes
		{
			public const string _1A = "1A";
			public const string _1B = "1B";
			public const string _1C = "1C";
			public const string _1D = "1D";
			public const string _1E = "1E";
			public const string _1F = "1F";
			public const string _1G = "1G";
			public const string _1H = "1H";
			public const string _1J = "1J";
			public const string _1K = "1K";
			public const string _1L = "1L";
			public const string _1M = "1M";
			public const string _1N = "1N";
			public const string _1O = "1O";
			public const string _1P = "1P";
			public const string _1Q = "1Q";
			public const string _1R = "1R";
			public const string _1S = "1S";
			public const string _1T = "1T";
			public const string _1U = "1U";
		}

		/// <summary>
		/// Box 16 code constants, named the same way as CoverageCodes; OtherCodesList is built from
		/// them.
		/// </summary>
		public static class OtherCodes
		{
			public const string _2A = "2A";
			public const string _2B = "2B";
			public const string _2C = "2C";
			public const string _2D = "2D";
			public const string _2E = "2E";
			public const string _2F = "2F";
			public const string _2G = "2G";
			public const string _2H = "2H";
			public const string _2I = "2I";
		}

		/// <summary>
		/// Dictionary of the box 14 codes in which each key equals its value. Validate2 checks
		/// membership with ContainsValue, which uses the default string comparison, ordinal and
		/// case-sensitive, so only the uppercase forms in this list match.
		/// </summary>
		public class CoverageCodesList : Dictionary<string, string>
		{
			/// <summary>
			/// Shared instance without the blank entry; Validate2 reads it through
			/// coverageCodesList.
			/// </summary>
			public static CoverageCodesList Default { get; } = new CoverageCodesList();
			public CoverageCodesList() : this(false) { }
			/// <summary>
			/// With includeBlank true, an empty key and value are added ahead of the 20 codes. Add
			/// throws on a duplicate key, so each code can appear only once.
			/// </summary>
			public CoverageCodesList(bool includeBlank)
			{
				if (includeBlank)
					Add(string.Empty, string.Empty);
				Add(CoverageCodes._1A, CoverageCodes._1A);
				Add(CoverageCodes._1B, CoverageCodes._1B);
				Add(CoverageCodes._1C, CoverageCodes._1C);
				Add(CoverageCodes._1D, CoverageCodes._1D);
				Add(CoverageCodes._1E, CoverageCodes._1E);
				Add(CoverageCodes._1F, CoverageCodes._1F);
				Add(CoverageCodes._1G, CoverageCodes._1G);
				Add(CoverageCodes._1H, CoverageCodes._1H);
				Add(CoverageCodes._1J, CoverageCodes._1J);
				Add(CoverageCodes._1K, CoverageCodes._1K);
				Add(CoverageCodes._1L, CoverageCodes._1L);
				Add(CoverageCodes._1M, CoverageCodes._1M);
				Add(CoverageCodes._1N, CoverageCodes._1N);
				Add(CoverageCodes._1O, CoverageCodes._1O);
				Add(CoverageCodes._1P, CoverageCodes._1P);
				Add(CoverageCodes._1Q, CoverageCodes._1Q);
				Add(CoverageCodes._1R, CoverageCodes._1R);
				Add(CoverageCodes._1S, CoverageCodes._1S);
				Add(CoverageCodes._1T, CoverageCodes._1T);
				Add(CoverageCodes._1U, CoverageCodes._1U);
			}
		}

		/// <summary>
		/// Has the same shape as CoverageCodesList and holds the 9 box 16 codes, optionally
		/// preceded by a blank entry.
		/// </summary>
		public class OtherCodesList : Dictionary<string, string>
		{
			public static OtherCodesList Default { get; } = new OtherCodesList();
			public OtherCodesList() : this(false) { }
			public OtherCodesList(bool includeBlank)
			{
				if (includeBlank)
					Add(string.Empty, string.Empty);
				Add(OtherCodes._2A, OtherCodes._2A);
				Add(OtherCodes._2B, OtherCodes._2B);
				Add(OtherCodes._2C, OtherCodes._2C);
				Add(OtherCodes._2D, OtherCodes._2D);
				Add(OtherCodes._2E, OtherCodes._2E);
				Add(OtherCodes._2F, OtherCodes._2F);
				Add(OtherCodes._2G, OtherCodes._2G);
				Add(OtherCodes._2H, OtherCodes._2H);
				Add(OtherCodes._2I, OtherCodes._2I);
			}
		}

		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			base.BeforeSave(Changes);
		}

		/// <summary>
		/// Static references to the shared default lists, taken once when the class is initialized,
		/// so every Validate2 call checks against the same instances.
		/// </summary>
		private static CoverageCodesList coverageCodesList = Payee1095C.CoverageCodesList.Default;
		private static OtherCodesList otherCodesList = Payee1095C.OtherCodesList.Default;

		/// <summary>
		/// Runs lazily: each check executes only as the caller enumerates the results. It yields
		/// one "Code might not be valid" result, naming the field, for each non-blank box 14 or box
		/// 16 field whose value is not in its list. At most 26 results come back, 13 per family;
		/// the amount, Zip, Age, StartMonth and SelfInsured fields are not checked here.
		/// </summary>
		public override IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate2(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
		{
			// Blank values are skipped. Example: CoverageCodeAll "1Z" yields a result for
			// CoverageCodeAll. "1a" assigned through the public setter becomes "1A" and passes,
			// but "1a" written through _CoverageCodeAll stays lowercase and yields a result.
			if (!string.IsNullOrWhiteSpace(CoverageCodeAll) && !coverageCodesList.ContainsValue(CoverageCodeAll))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeAll" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeJan) && !coverageCodesList.ContainsValue(CoverageCodeJan))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeJan" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeFeb) && !coverageCodesList.ContainsValue(CoverageCodeFeb))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeFeb" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeMar) && !coverageCodesList.ContainsValue(CoverageCodeMar))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeMar" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeApr) && !coverageCodesList.ContainsValue(CoverageCodeApr))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeApr" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeMay) && !coverageCodesList.ContainsValue(CoverageCodeMay))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeMay" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeJun) && !coverageCodesList.ContainsValue(CoverageCodeJun))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeJun" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeJul) && !coverageCodesList.ContainsValue(CoverageCodeJul))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeJul" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeAug) && !coverageCodesList.ContainsValue(CoverageCodeAug))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeAug" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeSep) && !coverageCodesList.ContainsValue(CoverageCodeSep))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeSep" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeOct) && !coverageCodesList.ContainsValue(CoverageCodeOct))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeOct" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeNov) && !coverageCodesList.ContainsValue(CoverageCodeNov))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeNov" });
			if (!string.IsNullOrWhiteSpace(CoverageCodeDec) && !coverageCodesList.ContainsValue(CoverageCodeDec))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "CoverageCodeDec" });
			// Box 16 fields are checked against otherCodesList, so a box 14 code such as "1A"
			// placed here is reported.
			if (!string.IsNullOrWhiteSpace(OtherCodeAll) && !otherCodesList.ContainsValue(OtherCodeAll))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeAll" });
			if (!string.IsNullOrWhiteSpace(OtherCodeJan) && !otherCodesList.ContainsValue(OtherCodeJan))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeJan" });
			if (!string.IsNullOrWhiteSpace(OtherCodeFeb) && !otherCodesList.ContainsValue(OtherCodeFeb))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeFeb" });
			if (!string.IsNullOrWhiteSpace(OtherCodeMar) && !otherCodesList.ContainsValue(OtherCodeMar))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeMar" });
			if (!string.IsNullOrWhiteSpace(OtherCodeApr) && !otherCodesList.ContainsValue(OtherCodeApr))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeApr" });
			if (!string.IsNullOrWhiteSpace(OtherCodeMay) && !otherCodesList.ContainsValue(OtherCodeMay))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeMay" });
			if (!string.IsNullOrWhiteSpace(OtherCodeJun) && !otherCodesList.ContainsValue(OtherCodeJun))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeJun" });
			if (!string.IsNullOrWhiteSpace(OtherCodeJul) && !otherCodesList.ContainsValue(OtherCodeJul))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeJul" });
			if (!string.IsNullOrWhiteSpace(OtherCodeAug) && !otherCodesList.ContainsValue(OtherCodeAug))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeAug" });
			if (!string.IsNullOrWhiteSpace(OtherCodeSep) && !otherCodesList.ContainsValue(OtherCodeSep))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeSep" });
			if (!string.IsNullOrWhiteSpace(OtherCodeOct) && !otherCodesList.ContainsValue(OtherCodeOct))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeOct" });
			if (!string.IsNullOrWhiteSpace(OtherCodeNov) && !otherCodesList.ContainsValue(OtherCodeNov))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeNov" });
			if (!string.IsNullOrWhiteSpace(OtherCodeDec) && !otherCodesList.ContainsValue(OtherCodeDec))
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Code might not be valid", new[] { "OtherCodeDec" });
		}
	}
}
