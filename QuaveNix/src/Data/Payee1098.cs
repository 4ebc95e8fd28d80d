/*
 * Represents one mortgage interest record as a Payee subtype stored in the 1098s table. Each
 * nullable box amount raises a change notice only when its value really changes. The Box 7 yes/no
 * flag is stored through a private mapped column property, and the public property passes its
 * input through ConvertValueToYesNo. Printing and filing code read the amounts in two shapes:
 * fixed 18-slot arrays whose names and values line up by index, and a lettered Amount sequence.
 */
using QuaveNix.Printing;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
	[Serializable, Table("1098s")]
	public class Payee1098 : Payee, IFIRESystemPayee<Payee1098>
	{
		public const string TableName = "1098s";
		public const string FileType = "1098";

		/// <summary>
		/// Shared by all instances and filled by the Fields getter on first read.
		/// </summary>
		protected static Fields fields;

		public Payee1098()
		{
			// Defaults are applied in the constructor, so a new record starts with the Box 7 flag
			// already converted from "N".
			SetDefaultValues();
		}

		#region Properties

		private decimal? mInt;
		[QuaveNix(ShortDescription = "Box 1: Mortgage interest rec'd from payer(s)/borrower(s)*")]
		public decimal? MInt
		{
			get => mInt;
			set
			{
				// Assigning the same amount, null to null included, raises no notice. The other
				// setters follow the same guard.
				if (Nullable.Equals(mInt, value)) return;
				mInt = value;
				OnPropertyChanged("MInt");
			}
		}

		private decimal? outstandingMtg;
		[QuaveNix(ShortDescription = "Box 2: Outstanding mortgage principal as January 1st of this tax year")]
		public decimal? OutstandingMtg
		{
			get => outstandingMtg;
			set
			{
				if (Nullable.Equals(outstandingMtg, value)) return;
				outstandingMtg = value;
				OnPropertyChanged("OutstandingMtg");
			}
		}

		private DateTime? mtgDate;
		[QuaveNix(ShortDescription = "Box 3: Mortgage origination date")]
		public DateTime? MtgDate
		{
			get => mtgDate;
			set
			{
				if (Nullable.Equals(mtgDate, value)) return;
				mtgDate = value;
				OnPropertyChanged("MtgDate");
			}
		}

		private decimal? refund;
		[QuaveNix(ShortDescription = "Box 4: Refund of overpaid interest")]
		public decimal? Refund
		{
			get => refund;
			set
			{
				if (Nullable.Equals(refund, value)) return;
				refund = value;
				OnPropertyChanged("Refund");
			}
		}

		private decimal? insPrem;
		[QuaveNix(ShortDescription = "Box 5: Mortgage ins. premiums")]
		public decimal? InsPrem
		{
			get => insPrem;
			set
			{
				if (Nullable.Equals(insPrem, value)) return;
				insPrem = value;
				OnPropertyChanged("InsPrem");
			}
		}

		private decimal? points;
		[QuaveNix(ShortDescription = "Box 6: Points paid on purchase of principal residence")]
		public decimal? Points
		{
			get => points;
			set
			{
				if (Nullable.Equals(points, value)) return;
				points = value;
				OnPropertyChanged("Points");
			}
		}

		private string borrowerAddressSame;
		/// <summary>
		/// This one-character mapped column backs the Box 7 flag. Its setter announces both the
		/// public name and the private name, so bindings on either one refresh.
		/// </summary>
		[Column("BorrowerAddressSame"), MaxLength(1)]
		private string _BorrowerAddressSame
		{
			get => this.borrowerAddressSame;
			set
			{
				if (string.Equals(borrowerAddressSame, value, StringComparison.Ordinal)) return;
				borrowerAddressSame = value;
				OnPropertyChanged("BorrowerAddressSame");
				OnPropertyChanged("_BorrowerAddressSame");
			}
		}
		[NotMapped, QuaveNix(ShortDescription = "Box 7: Address of prop securing mortgage same as PAYER'S/BORROWER'S address?")]
		public string BorrowerAddressSame
		{
			get => _BorrowerAddressSame;
			set
			{
				// The guard compares the raw input, not the converted value. If the input differs
				// but converts to the stored value, the private setter's own check stops the
				// write.
				if (string.Equals(BorrowerAddressSame, value, StringComparison.Ordinal)) return;
				_BorrowerAddressSame = ConvertValueToYesNo(value);
				OnPropertyChanged("BorrowerAddressSame");
			}
		}

		private string propAddress;
		[QuaveNix(ShortDescription = "Box 8: Address of property securing mortgage"), MaxLength(100)]
		public string PropAddress
		{
			get => propAddress;
			set
			{
				if (string.Equals(propAddress, value, StringComparison.Ordinal)) return;
				propAddress = value;
				OnPropertyChanged("PropAddress");
			}
		}

		private double? numProp;
		[QuaveNix(ShortDescription = "Box 9: Number of mortgaged properties")]
		public double? NumProp
		{
			get => numProp;
			set
			{
				if (Nullable.Equals(numProp, value)) return;
				numProp = value;
				OnPropertyChanged("NumProp");
			}
		}

		private string optional;
		[QuaveNix(ShortDescription = "Box 10: Other"), MaxLength(67)]
		public string Optional
		{
			get => optional;
			set
			{
				if (string.Equals(optional, value, StringComparison.Ordinal)) return;
				optional = value;
				OnPropertyChanged("Optional");
			}
		}

		private DateTime? mtgAcquisistionDate;
		[QuaveNix(ShortDescription = "Box 11: Mortgage acquisition date")]
		public DateTime? MtgAcquisistionDate
		{
			get => mtgAcquisistionDate;
			set
			{
				if (Nullable.Equals(mtgAcquisistionDate, value)) return;
				mtgAcquisistionDate = value;
				OnPropertyChanged("MtgAcquisistionDate");
			}
		}

		[NotMapped]
		public static Fields Fields
		{
			get
			{
				// Item.GetFields is called once for this type; later reads return the cached
				// object, and every lookup by member name below goes through it.
				if (fields == null)
				{
					fields = Item.GetFields(typeof(Payee1098));
				}

				return fields;
			}
		}

		#endregion Properties

		/// <summary>
		/// Returns 18 slots, and slot i names the amount in slot i of GetPaymentAmounts. Interest
		/// is in slot 0, points in 1, refund in 2, premiums in 3 and outstanding principal in 5. A
		/// null slot has no amount.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[]
			{
				Fields["MInt"].ShortDescription,
				Fields["Points"].ShortDescription,
				Fields["Refund"].ShortDescription,
				Fields["InsPrem"].ShortDescription,
				null,
				Fields["OutstandingMtg"].ShortDescription,
				null, null, null, null, null, null, null, null, null, null, null, null
			};
		}

		/// <summary>
		/// This must keep the slot order of GetPaymentAmountNames, and Get1096Values also reads
		/// slots 0 and 1 by position.
		/// </summary>
		public decimal?[] GetPaymentAmounts()
		{
			var lis = new[]
			{
				MInt,
				Points,
				Refund,
				InsPrem,
				null,
				OutstandingMtg,
				null, null, null, null, null, null, null, null, null, null, null, null
			};
			return lis;
		}

		/// <summary>
		/// The first value is always 0 and the flag is always false. The second value adds slots 0
		/// and 1, so moving interest or points in GetPaymentAmounts changes this total.
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			var lis = GetPaymentAmounts();

			// The second value is interest plus points, for example 1200.00 + 300.00 = 1500.00. It
			// is null only if both amounts are null.
			return Tuple.Create<decimal?, decimal?, bool>(0, Decimal.Add(lis[0], lis[1]), false);
		}

		/// <summary>
		/// Starts from the base copy, marks it corrected and zeroes each box amount that has a
		/// value. Null amounts keep whatever the base copy set, and the other members carry over.
		/// For example, MInt 1200 with Refund null gives MInt 0 and leaves Refund untouched.
		/// </summary>
		public Payee1098 CreateSecondCorrection()
		{
			var item = Copy<Payee1098>();
			item.Corrected = "Y";
			if (MInt.HasValue) item.MInt = 0;
			if (OutstandingMtg.HasValue) item.OutstandingMtg = 0;
			item.MtgDate = MtgDate;
			if (Refund.HasValue) item.Refund = 0;
			if (InsPrem.HasValue) item.InsPrem = 0;
			if (Points.HasValue) item.Points = 0;
			item.BorrowerAddressSame = BorrowerAddressSame;
			item.PropAddress = PropAddress;
			item.Optional = Optional;
			item.NumProp = NumProp;

			return item;
		}

		/// <summary>
		/// The base step runs first. Then, for each changed address or Box 10 text, the text is
		/// upper-cased in place. Null stays null, and text that is already upper case raises no new
		/// notice.
		/// </summary>
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			base.BeforeSave(Changes);
			foreach (var change in Changes)
			{
				switch (change.PropertyName)
				{
				case "PropAddress":
					PropAddress = PropAddress?.ToUpper();
					break;

				case "Optional":
					Optional = Optional?.ToUpper();
					break;
				}
			}
		}

		/// <summary>
		/// Base defaults come first, then the flag is set through the converting property.
		/// </summary>
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			BorrowerAddressSame = "N";
		}

		/// <summary>
		/// Yields the five amounts in letter order A to E, null ones included. This order differs
		/// from the array slots: OutstandingMtg is B here but slot 5 there.
		/// </summary>
		public override IEnumerable<Amount> GetAmounts()
		{
			var fields = Fields;
			yield return new Amount("MInt", fields["MInt"].ShortDescription,
									 MInt, "A");
			yield return new Amount("OutstandingMtg", fields["OutstandingMtg"].ShortDescription,
									 OutstandingMtg, "B");
			yield return new Amount("Refund", fields["Refund"].ShortDescription,
									 Refund, "C");
			yield return new Amount("InsPrem", fields["InsPrem"].ShortDescription,
									 InsPrem, "D");
			yield return new Amount("Points", fields["Points"].ShortDescription,
									 Points, "E");

		}

		[NotMapped]
		public virtual Payee1098 Parent
		{
			get
			{
				// you don't need to go to the database to check to see if ther is a parent
				// since the parent id is proivded
				if (!string.IsNullOrWhiteSpace(ParentId))
				{
					// A null, empty or whitespace ParentId skips the query. Otherwise every read
					// queries again, and FirstOrDefault gives null when no record has that id.
					return Context.Payee1098s.FirstOrDefault(p => p.Id == ParentId);
				}
				return null;
			}
		}

		#region Copy

		/// <summary>
		/// Each member is copied onto the base copy, and the flag passes through
		/// ConvertValueToYesNo again.
		/// </summary>
		public Payee1098 Copy()
		{
			var item = Copy<Payee1098>();
			item.MInt = MInt;
			item.OutstandingMtg = OutstandingMtg;
			item.MtgDate = MtgDate;
			item.Refund = Refund;
			item.InsPrem = InsPrem;
			item.Points = Points;
			item.BorrowerAddressSame = BorrowerAddressSame;
			item.PropAddress = PropAddress;
			item.Optional = Optional;
			item.NumProp = NumProp;
			return item;
		}

		#endregion Copy

		#region Validation

		/// <summary>
		/// Each negative amount yields its own result tagged with that member's name, so one record
		/// can return several results. Dates and NumProp are not checked.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if (ValueIsNegative(MInt))
			{
				yield return new ValidationResult("Mortgage interest must be a positive amount", new[] { "MInt" });
			}

			if (ValueIsNegative(OutstandingMtg))
			{
				yield return new ValidationResult("Outstanding mortgage must be a positive amount", new[] { "OutstandingMtg" });
			}

			if (ValueIsNegative(Points))
			{
				yield return new ValidationResult("Points must be a positive amount", new[] { "Points" });
			}

			if (ValueIsNegative(Refund))
			{
				yield return new ValidationResult("Refund must be a positive amount", new[] { "Refund" });
			}

			if (ValueIsNegative(InsPrem))
			{
				yield return new ValidationResult("Insurance premium must be a positive amount", new[] { "InsPrem" });
			}
		}
		#endregion Validation
	}
}
