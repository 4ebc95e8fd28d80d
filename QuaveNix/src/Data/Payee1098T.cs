/*
 * Represents one tuition record as a Payee subtype stored in the 1098Ts table. It follows the same
 * pattern as the mortgage record: nullable amounts notify only on real change, and three yes/no
 * flags sit on private mapped columns behind converting public properties. The amounts are exposed
 * as 18-slot arrays aligned by index and as a lettered Amount sequence, with correction copies and
 * negative-amount validation built on the same members.
 */
using Bogus.DataSets;
using QuaveNix.Printing;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Windows;

namespace QuaveNix.Data
{
	[Serializable, Table("1098Ts")]
	public class Payee1098T : Payee, IFIRESystemPayee<Payee1098T>
	{
		public const string TableName = "1098Ts";
		public const string FileType = "1098T";

		/// <summary>
		/// Shared by all instances and filled lazily by the Fields getter.
		/// </summary>
		protected static Fields fields;

		public Payee1098T()
		{
			// Defaults run at construction, so all three flags and the TIN certification start at
			// "N".
			SetDefaultValues();
		}

		#region Properties
		private string tinCertification;
		[MaxLength(1), QuaveNix(ShortDescription = "TIN Certification")]
		public string TinCertification
		{
			get => tinCertification;
			set
			{
				// Unlike the three flags, this value is stored as given, without
				// ConvertValueToYesNo. Only MaxLength(1) limits it.
				if (string.Equals(tinCertification, value, StringComparison.Ordinal)) return;
				tinCertification = value;
				OnPropertyChanged("TinCertification");
			}
		}

		private decimal? box1;
		[QuaveNix(ShortDescription = "Box 1: Payments received for qualified tuition")]
		public decimal? Box1
		{
			get => box1;
			set
			{
				// An unchanged value, null to null included, raises no notice. The other amount
				// setters use the same guard.
				if (Nullable.Equals(box1, value)) return;
				box1 = value;
				OnPropertyChanged("Box1");
			}
		}

		private decimal? adjPriorYear;
		[QuaveNix(ShortDescription = "Box 4: Adjustments made for a prior year")]
		public decimal? AdjPriorYear
		{
			get => adjPriorYear;
			set
			{
				if (Nullable.Equals(adjPriorYear, value)) return;
				adjPriorYear = value;
				OnPropertyChanged("AdjPriorYear");
			}
		}

		private decimal? scholarships;
		[QuaveNix(ShortDescription = "Box 5: Scholarships or grants")]
		public decimal? Scholarships
		{
			get => scholarships;
			set
			{
				if (Nullable.Equals(scholarships, value)) return;
				scholarships = value;
				OnPropertyChanged("Scholarships");
			}
		}

		private decimal? adjScholarships;
		[QuaveNix(ShortDescription = "Box 6: Adjustments to scholarships or grants for a prior year")]
		public decimal? AdjScholarships
		{
			get => adjScholarships;
			set
			{
				if (Nullable.Equals(adjScholarships, value)) return;
				adjScholarships = value;
				OnPropertyChanged("AdjScholarships");
			}
		}

		private string janMarch;
		[Column("JanMarch"), MaxLength(1)]
		private string _JanMarch
		{
			get => this.janMarch;
			set
			{
				if (string.Equals(janMarch, value, StringComparison.Ordinal)) return;
				janMarch = value;
				OnPropertyChanged("JanMarch");
				OnPropertyChanged("_JanMarch");
			}
		}
		[QuaveNix(ShortDescription = "Box 7: Amounts for an academic period January-March"), NotMapped]
		public string JanMarch
		{
			get => _JanMarch;
			set
			{
				// The guard compares the raw input. An input that converts to the stored value is
				// stopped by the private setter's own check.
				if (string.Equals(JanMarch, value, StringComparison.Ordinal)) return;
				_JanMarch = ConvertValueToYesNo(value);
				OnPropertyChanged("JanMarch");
			}
		}

		private decimal? insContract;
		[QuaveNix(ShortDescription = "Box 10: Insurance contract reimb./refund")]
		public decimal? InsContract
		{
			get => insContract;
			set
			{
				if (Nullable.Equals(insContract, value)) return;
				insContract = value;
				OnPropertyChanged("InsContract");
			}
		}

		private string halfTime;
		[Column("HalfTime"), MaxLength(1)]
		private string _HalfTime
		{
			get => halfTime;
			set
			{
				if (string.Equals(halfTime, value, StringComparison.Ordinal)) return;
				halfTime = value;
				OnPropertyChanged("HalfTime");
				OnPropertyChanged("_HalfTime");
			}
		}
		[NotMapped, QuaveNix(ShortDescription = "Box 8: At least half - time student")]
		public string HalfTime
		{
			get => _HalfTime;
			set
			{
				if (string.Equals(HalfTime, value, StringComparison.Ordinal)) return;
				_HalfTime = ConvertValueToYesNo(value);
				OnPropertyChanged("HalfTime");
			}
		}

		private string graduate;
		[Column("Graduate"), MaxLength(1)]
		private string _Graduate
		{
			get => graduate;
			set
			{
				if (string.Equals(graduate, value, StringComparison.Ordinal)) return;
				graduate = value;
				OnPropertyChanged("Graduate");
				OnPropertyChanged("_Graduate");
			}
		}
		[NotMapped, QuaveNix(ShortDescription = "Box 9: A graduate student")]
		public string Graduate
		{
			get => _Graduate;
			set
			{
				if (string.Equals(Graduate, value, StringComparison.Ordinal)) return;
				_Graduate = ConvertValueToYesNo(value);
				OnPropertyChanged("Graduate");
			}
		}

		[NotMapped]
		public static Fields Fields
		{
			get
			{
				// Item.GetFields is called once for this type, and the result is cached for every
				// later lookup.
				if (fields == null)
				{
					fields = Item.GetFields(typeof(Payee1098T));
				}

				return fields;
			}
		}

		#endregion Properties

		/// <summary>
		/// Returns 18 slots, and slot i names slot i of GetPaymentAmounts. Box 1 is in slot 0,
		/// Boxes 4, 5 and 6 in slots 2 to 4, and Box 10 in slot 6. Slots 1 and 5 are empty.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[]
			{
				Fields["Box1"].ShortDescription,
				null,
				Fields["AdjPriorYear"].ShortDescription,
				Fields["Scholarships"].ShortDescription,
				Fields["AdjScholarships"].ShortDescription,
				null,
				Fields["InsContract"].ShortDescription,
				null, null, null, null, null, null, null, null, null, null, null
			};
		}

		/// <summary>
		/// This must keep the exact slot order of GetPaymentAmountNames, because callers pair the
		/// two arrays by index.
		/// </summary>
		public decimal?[] GetPaymentAmounts()
		{
			var lis = new[]
			{
				Box1,
				null,
				AdjPriorYear,
				Scholarships,
				AdjScholarships,
				null,
				InsContract,
				null, null, null, null, null, null, null, null, null, null, null
			};

			return lis;
		}

		/// <summary>
		/// Returns null, null and false for every record, whatever its amounts.
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			var lis = GetPaymentAmounts();

			return Tuple.Create<decimal?, decimal?, bool>(null, null, false);
		}

		/// <summary>
		/// Marks the base copy corrected and zeroes each amount that has a value. Null amounts keep
		/// the base copy's value, and the TIN certification and flags carry over. For example, Box1
		/// 500 with InsContract null gives Box1 0 and leaves InsContract alone.
		/// </summary>
		public Payee1098T CreateSecondCorrection()
		{
			var item = Copy<Payee1098T>();
			item.Corrected = "Y";
			item.TinCertification = TinCertification;
			if (Box1.HasValue) item.Box1 = 0;
			if (AdjPriorYear.HasValue) item.AdjPriorYear = 0;
			if (Scholarships.HasValue) item.Scholarships = 0;
			if (AdjScholarships.HasValue) item.AdjScholarships = 0;
			item.JanMarch = JanMarch;
			if (InsContract.HasValue) item.InsContract = 0;
			item.HalfTime = HalfTime;
			item.Graduate = Graduate;

			return item;
		}

		/// <summary>
		/// The base defaults run first. The flags are set through their converting properties,
		/// while TinCertification is stored as "N" directly.
		/// </summary>
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			JanMarch = "N";
			HalfTime = "N";
			Graduate = "N";
			TinCertification = "N";
		}

		/// <summary>
		/// Yields five amounts, null ones included, lettered A, C, D, E and F; no amount is given
		/// letter B.
		/// </summary>
		public override IEnumerable<Amount> GetAmounts()
		{
			var fields = Fields;
			yield return new Amount("Box1", fields["Box1"].ShortDescription,
									 Box1, "A");
			yield return new Amount("AdjPriorYear", fields["AdjPriorYear"].ShortDescription,
									 AdjPriorYear, "C");
			yield return new Amount("Scholarships", fields["Scholarships"].ShortDescription,
									 Scholarships, "D");
			yield return new Amount("AdjScholarships", fields["AdjScholarships"].ShortDescription,
									 AdjScholarships, "E");
			yield return new Amount("InsContract", fields["InsContract"].ShortDescription,
									 InsContract, "F");
		}

		[NotMapped]
		public virtual Payee1098T Parent
		{
			get
			{
				// you don't need to go to the database to check to see if ther is a parent
				// since the parent id is proivded
				if (!string.IsNullOrWhiteSpace(ParentId))
				{
					// A blank ParentId returns null without querying. Otherwise each read runs a
					// new lookup, which yields null when no record has that id.
					return Context.Payee1098Ts.FirstOrDefault(p => p.Id == ParentId);
				}
				return null;
			}
		}

		#region Copy

		/// <summary>
		/// Copies each member onto the base copy, and the three flags pass through
		/// ConvertValueToYesNo again.
		/// </summary>
		public Payee1098T Copy()
		{
			var item = Copy<Payee1098T>();
			item.TinCertification = TinCertification;
			item.Box1 = Box1;
			item.AdjPriorYear = AdjPriorYear;
			item.Scholarships = Scholarships;
			item.AdjScholarships = AdjScholarships;
			item.JanMarch = JanMarch;
			item.InsContract = InsContract;
			item.HalfTime = HalfTime;
			item.Graduate = Graduate;
			return item;
		}

		#endregion Copy

		#region Validation
		
		/// <summary>
		/// Each negative amount yields a separate result tagged with its member name, so one record
		/// can produce up to five results.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if (ValueIsNegative(Box1))
			{
				yield return new ValidationResult("Box 1 must be a positive amount", new[] { "Box1" });
			}

			if (ValueIsNegative(AdjPriorYear))
			{
				yield return new ValidationResult("Adjustments made for prior year must be a positive amount", new[] { "AdjPriorYear" });
			}

			if (ValueIsNegative(Scholarships))
			{
				yield return new ValidationResult("Scholarships or grants must be a positive amount", new[] { "Scholarships" });
			}

			if (ValueIsNegative(AdjScholarships))
			{
				yield return new ValidationResult("Adjustments made for priory year scholarships or grants must be a positive amount", new[] { "AdjScholarships" });
			}
			if (ValueIsNegative(InsContract))
			{
				yield return new ValidationResult("Insurance contract must be a positive amount", new[] { "InsContract" });
			}
		}
		#endregion Validation
	}
}
