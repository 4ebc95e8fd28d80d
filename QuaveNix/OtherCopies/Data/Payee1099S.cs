/*
 * Models a 1099-S payee record stored in the 1099Ss table, whose properties raise change
 * notifications only when a value actually changes. Each of the two yes/no boxes is stored through
 * a private column-mapped property, while its public counterpart passes input through
 * ConvertValueToYesNo. Gross proceeds and the buyer's tax sit at fixed slots of a sixteen-slot
 * amount array, which Get1096Values reads. CreateSecondCorrection copies the record and then
 * zeroes the original's amounts, while BeforeSave uppercases the address and Validate2 checks the
 * two amounts and the address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows;
using System.Xml.Serialization;

namespace QuaveNix.Data
{
	/// <summary>
	/// 1099-S Payee
	/// </summary>
	[Serializable]
	[Table("1099Ss")]
	public class Payee1099S : Payee, IFIRESystemPayee<Payee1099S>
	{
		#region Fields
		public const string TableName = "1099Ss";
		public const string FileType = "1099S";
		/// <summary>
		/// Hides the base cache so this type keeps its own field metadata, which the Fields getter
		/// fills on first read and reuses afterwards.
		/// </summary>
		new protected static Fields fields = null;

		public Payee1099S()
		{
			SetDefaultValues();
		}

		#region Fields
		[NotMapped]
		new public static Fields Fields
		{
			get
			{
				if (fields == null)
					fields = Item.GetFields(typeof(Payee1099S));
				return Payee1099S.fields;
			}
		}
		/// <summary>
		/// Names and amounts line up by index: slot 1 is box 2 (GProceeds) and slot 4 is box 6
		/// (Buyers), and the other slots of the 16 stay null, so any change here must be mirrored
		/// in GetPaymentAmounts.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[] { null, Fields["GProceeds"].ShortDescription, null, null, Fields["Buyers"].ShortDescription, null, null, null, null, null, null, null, null, null, null, null };
		}
		public decimal?[] GetPaymentAmounts()
		{
			return new decimal?[] { null, GProceeds, null, null, Buyers, null, null, null, null, null, null, null, null, null, null, null };
		}
		#endregion
		#region Properties
		[QuaveNix(ShortDescription = "Box 1: Date of closing")]
		public DateTime? CloseDate
		{
			get { return this.closeDate; }
			set
			{
				if (this.closeDate != value)
				{
					this.closeDate = value;
					OnPropertyChanged("CloseDate");
				}
			}
		}
		private DateTime? closeDate;

		[QuaveNix(ShortDescription = "Box 2: Gross proceeds")]

		public decimal? GProceeds
		{
			get { return this.gProceeds; }
			set
			{
				if (this.gProceeds != value)
				{
					this.gProceeds = value;
					OnPropertyChanged("GProceeds");
				}
			}
		}
		private decimal? gProceeds;
		[MaxLength(100)]
		[QuaveNix(ShortDescription = "Box 3: Address or legal description")]
		public string PropAddress
		{
			get { return this.propAddress; }
			set
			{
				if (this.propAddress != value)
				{
					this.propAddress = value;
					OnPropertyChanged("PropAddress");
				}
			}
		}
		private string propAddress;
		/// <summary>
		/// Only this private property maps to the PST column; it stores what it is given and raises
		/// both PST and _PST so bindings on either name refresh.
		/// </summary>
		[Column("PST")]
		[MaxLength(1)]
		private string _PST
		{
			get { return this.pst; }
			set
			{
				if (this.pst != value)
				{
					this.pst = value;
					OnPropertyChanged("PST");
					this.OnPropertyChanged("_PST");
				}
			}
		}
		private string pst;

		[QuaveNix(ShortDescription = "Box 4: Transferor received or will receive property or services as part of the consideration (if checked)")]
		[NotMapped]
		public string PST
		{
			get { return this._PST; }
			set
			{
				// Compares against the stored value before conversion, then writes the
				// ConvertValueToYesNo result through _PST so the column and the notifications stay
				// in step.
				if (this.PST != value)
				{
					this._PST = ConvertValueToYesNo(value);
					this.OnPropertyChanged("PST");
				}
			}
		}
		[Column("ForeignTransferor")]
		[MaxLength(1)]
		private string _ForeignTransferor
		{
			get { return this.foreignTransferor; }
			set
			{
				if (this.foreignTransferor != value)
				{
					this.foreignTransferor = value;
					OnPropertyChanged("ForeignTransferor");
					this.OnPropertyChanged("_ForeignTransferor");
				}
			}
		}
		private string foreignTransferor;

		[QuaveNix(ShortDescription = "Box 5: Transferor is a foreign person (nonresident alien, foreign partnership, foreign estate, or foreign trust)")]
		[NotMapped]
		public string ForeignTransferor
		{
			get { return this._ForeignTransferor; }
			set
			{
				if (this.ForeignTransferor != value)
				{
					this._ForeignTransferor = ConvertValueToYesNo(value);
					this.OnPropertyChanged("ForeignTransferor");
				}
			}
		}
		[QuaveNix(ShortDescription = "Box 6: Buyer's part of real estate tax")]

		public decimal? Buyers
		{
			get { return this.buyers; }
			set
			{
				if (this.buyers != value)
				{
					this.buyers = value;
					OnPropertyChanged("Buyers");
				}
			}
		}
		private decimal? buyers;
		#endregion Properties
		#region Utilities
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			// the second value must be the value to appear on the 1096
			var values = this.GetPaymentAmounts();
			// Slot 1 is GProceeds, so gross proceeds is the 1096 amount; for example, 250000 in
			// proceeds yields (0, 250000, false).
			return new Tuple<decimal?, decimal?, bool>(0, values[1], false);
		}

		public Payee1099S CreateSecondCorrection()
		{
			// The copy must take this payee's amounts before they are zeroed below.
			var newPayee = Utilities.CopyPayeeForSecondCorrection(this);
			newPayee.CloseDate = this.CloseDate;
			newPayee.GProceeds = this.GProceeds;
			newPayee.PST = this.PST;
			newPayee.ForeignTransferor = this.ForeignTransferor;
			newPayee.Buyers = this.Buyers;
			newPayee.PropAddress = this.PropAddress;
			// Only amounts that were set are reset to 0 on the original, so null stays null:
			// GProceeds 1500 with Buyers null leaves the copy at 1500/null and the original at
			// 0/null. The date, address and check boxes on the original are kept.
			if (this.GProceeds != null)
				this.GProceeds = 0;
			if (this.Buyers != null)
				this.Buyers = 0;
			return newPayee;
		}
		#endregion
		#endregion

		#region Overrides
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			 base.BeforeSave(Changes);

			// Only a PropAddress change triggers the rewrite, and a null address stays null.
			foreach (var change in Changes)
			{
				switch (change.PropertyName)
				{
					case nameof(PropAddress):
						PropAddress = PropAddress?.ToUpper();
						break;
				}
			}
		}

		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			// These go through the public setters, so the defaults pass through
			// ConvertValueToYesNo just like user input.
			PST = "N";
			ForeignTransferor = "N";
		}

		/// <summary>
		/// Validate the given item.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			// The checks are independent and are yielded lazily, so one enumeration can report
			// both amounts and the address at once.
			if (ValueIsNegative(this.GProceeds))
				yield return new ValidationResult("Gross proceeds must be a positive amount", new string[] { "GProceeds" });

			if (ValueIsNegative(this.Buyers))
				yield return new ValidationResult("Buyers part of tax must be a positive amount", new string[] { "Buyers" });

			if (string.IsNullOrWhiteSpace(this.PropAddress))
				yield return new ValidationResult("Property address is required", new string[] { "PropAddress" });
		}
		#endregion
	}
}
