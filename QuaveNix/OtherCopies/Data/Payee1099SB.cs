/*
 * Models a 1099-SB payee record stored in the 1099SBs table, with change-notifying properties for
 * the two box amounts and the issuer's name. The amounts fill the first two slots of a
 * sixteen-slot array, and Get1096Values adds them together for the 1096 total.
 * CreateSecondCorrection copies the record before zeroing the original's amounts. BeforeSave
 * uppercases a changed issuer name, and Validate2 checks both amounts for negatives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows;

namespace QuaveNix.Data
{
	/// <summary>
	/// 1099-SB Payee
	/// </summary>
	[Serializable]
	[Table("1099SBs")]
	public class Payee1099SB : Payee, IFIRESystemPayee<Payee1099SB>
	{
		public const string TableName = "1099SBs";
		public const string FileType = "1099SB";
		/// <summary>
		/// Hides the base cache so this type keeps its own field metadata, filled on the first read
		/// of Fields.
		/// </summary>
		new protected static Fields fields = null;

		public Payee1099SB()
		{
			SetDefaultValues();
		}

		#region Fields
		/// <summary>Gets the data fields</summary>
		[NotMapped]
		new public static Fields Fields
		{
			get
			{
				if (fields == null)
					fields = Item.GetFields(typeof(Payee1099SB));
				return fields;
			}
		}

		/// <summary>
		/// Slot 0 is box 1 Investment and slot 1 is box 2 SurrenderAmt; these indexes must match
		/// GetPaymentAmounts.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[] { Fields["Investment"].ShortDescription, Fields["SurrenderAmt"].ShortDescription, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		}

		public decimal?[] GetPaymentAmounts()
		{
			return new decimal?[] { Investment, SurrenderAmt, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		}
		#endregion
		#region Properties
		[QuaveNix(ShortDescription = "Box 1: Investment in contract")]
		public decimal? Investment
		{
			get { return investment; }
			set
			{
				if (investment != value)
				{
					investment = value;
					OnPropertyChanged("Investment");
				}
			}
		}
		private decimal? investment;
		[QuaveNix(ShortDescription = "Box 2: Surrender amount")]
		public decimal? SurrenderAmt
		{
			get { return surrenderAmt; }
			set
			{
				if (surrenderAmt != value)
				{
					surrenderAmt = value;
					OnPropertyChanged("SurrenderAmt");
				}
			}
		}
		private decimal? surrenderAmt;
		/// <summary>
		/// Limited to 20 characters and uppercased by BeforeSave whenever it changes.
		/// </summary>
		[QuaveNix(ShortDescription = "Issuer's Name")]
		[MaxLength(20)]
		public string IssuersName
		{
			get { return issuersName; }
			set
			{
				if (issuersName != value)
				{
					issuersName = value;
					OnPropertyChanged("IssuersName");
				}
			}
		}
		private string issuersName;
		#endregion Properties
		#region Utilities
		/// <summary>
		/// For example, Investment 1000 and SurrenderAmt 1200 yield (0, 2200, false).
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			// the second value must be the value to appear on the 1096
			var values = this.GetPaymentAmounts();
			// Box 1 (Investment) and box 2 (surrender amount in slot 1) are summed for the total.
			return new Tuple<decimal?, decimal?, bool>(0, Decimal.Add(values[0], values[1]), false);
		}

		public Payee1099SB CreateSecondCorrection()
		{
			var newPayee = Utilities.CopyPayeeForSecondCorrection(this);
			newPayee.Investment = this.Investment;
			newPayee.SurrenderAmt = this.SurrenderAmt;
			newPayee.IssuersName = this.IssuersName;
			// Only non-null amounts on the original are reset to 0, and its issuer name is kept.
			if (this.Investment != null)
				this.Investment = 0;
			if (this.SurrenderAmt != null)
				this.SurrenderAmt = 0;
			return newPayee;
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Runs only the base defaults, since this form has no yes/no boxes to preset.
		/// </summary>
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
		}

		/// <summary>
		/// Validate the given item.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if (ValueIsNegative(this.Investment))
				yield return new ValidationResult("Investment amount must be a positive amount", new string[] { "Investment" });

			if (ValueIsNegative(this.SurrenderAmt))
				yield return new ValidationResult("Surrender Amount must be a positive amount", new string[] { "SurrenderAmt" });
		}
		#endregion
		#region Event Handlers
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			 base.BeforeSave(Changes);

			// Only an IssuersName change triggers the rewrite, and a null name stays null.
			foreach (var change in Changes)
			{
				switch (change.PropertyName)
				{
					case nameof(IssuersName):
						IssuersName = IssuersName?.ToUpper();
						break;
				}
			}
		}


		#endregion
	}
}
