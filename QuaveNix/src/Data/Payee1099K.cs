/*
 * Holds one payee record for the 1099K file type as a Payee subtype mapped to the 1099Ks table.
 * Each box value sits in a private field behind a property whose setter stores the value and
 * raises OnPropertyChanged only when it really differs. A lazily built static Fields map gives
 * per-property metadata, which GetPaymentAmountNames reads to label the same 16 slots that
 * GetPaymentAmounts fills, so the two arrays must keep one order, and Get1096Values picks two of
 * those slots. CreateSecondCorrection copies the record and then zeroes the amounts on the source,
 * BeforeSave upper-cases some changed text fields, and Validate2 yields the form-specific errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Forms;
using System.Linq;

namespace QuaveNix.Data
{
	/// <summary>
	/// The Table attribute repeats TableName as a literal, so the two must be changed together to
	/// stay in step.
	/// </summary>
	[Serializable]
	[Table("1099Ks")]
	public class Payee1099K : Payee, IFIRESystemPayee<Payee1099K>
	{
		public const string TableName = "1099Ks";

		public const string FileType = "1099K";

		/// <summary>
		/// Holds one of the FilerTypes codes, and MaxLength(1) fits those single-character values;
		/// Validate2 reports it when null or empty.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "FILER Type: Payment settlement entity/Electronic Payment Facilitator ")]
		[MaxLength(1)]
		public string FilerType
		{
			get
			{
				return this.mFilerType;
			}
			set
			{
				// Ordinal comparison means a change of letter case alone counts as a change and
				// raises the event, while setting the same text again does nothing; every string
				// setter here works this way.
				if (string.Equals(this.mFilerType, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mFilerType = value;
				this.OnPropertyChanged("FilerType");
			}
		}

		private string mFilerType;

		[QuaveNixAttribute(ShortDescription = "Payment Type: Payment card/Third party network")]
		[MaxLength(1)]
		public string PaymentType
		{
			get
			{
				return this.mPaymentType;
			}
			set
			{
				if (string.Equals(this.mPaymentType, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mPaymentType = value;
				this.OnPropertyChanged("PaymentType");
			}
		}

		private string mPaymentType;

		[QuaveNixAttribute(ShortDescription = "PSE'S name")]
		[MaxLength(40)]
		public string PseName
		{
			get
			{
				return this.mPseName;
			}
			set
			{
				if (string.Equals(this.mPseName, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mPseName = value;
				this.OnPropertyChanged("PseName");
			}
		}

		private string mPseName;

		[MaxLength(20)]
		[QuaveNixAttribute(ShortDescription = "PSE's Telephone Number")]
		public string PsePhone
		{
			get
			{
				return this.mPsePhone;
			}
			set
			{
				if (string.Equals(this.mPsePhone, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mPsePhone = value;
				this.OnPropertyChanged("PsePhone");
			}
		}

		private string mPsePhone;

		/// <summary>
		/// Slot 0 of GetPaymentAmounts and Item2 of Get1096Values.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "Box 1a: Gross amount of payment card / third party network transactions")]
		public decimal? GrossAmt
		{
			get
			{
				return this.mGrossAmt;
			}
			set
			{
				// object.Equals on nullable decimals treats two nulls as equal and otherwise
				// compares the numbers, so replacing 5.0 with 5.00 raises no event; every amount
				// setter here works this way.
				if (object.Equals(this.mGrossAmt, value))
				{
					return;
				}
				this.mGrossAmt = value;
				this.OnPropertyChanged("GrossAmt");
			}
		}

		private decimal? mGrossAmt;

		[QuaveNixAttribute(ShortDescription = "Box 1b: Card Not Present transactions")]
		public decimal? CardNotPresent
		{
			get
			{
				return this.mCardNotPresent;
			}
			set
			{
				if (object.Equals(this.mCardNotPresent, value))
				{
					return;
				}
				this.mCardNotPresent = value;
				this.OnPropertyChanged("CardNotPresent");
			}
		}

		private decimal? mCardNotPresent;

		/// <summary>
		/// Upper-cased by BeforeSave when it changes.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "Box 2: Merchant category code")]
		[MaxLength(4)]
		public string MerchantCode
		{
			get
			{
				return this.mMerchantCode;
			}
			set
			{
				if (string.Equals(this.mMerchantCode, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mMerchantCode = value;
				this.OnPropertyChanged("MerchantCode");
			}
		}

		private string mMerchantCode;

		/// <summary>
		/// Kept as text of up to 20 characters, not as a number, and upper-cased by BeforeSave like
		/// the other free-text fields.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "Box 3: Number of payment transactions")]
		[MaxLength(20)]
		public string PurchaseTrans
		{
			get
			{
				return this.mPurchaseTrans;
			}
			set
			{
				if (string.Equals(this.mPurchaseTrans, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mPurchaseTrans = value;
				this.OnPropertyChanged("PurchaseTrans");
			}
		}

		private string mPurchaseTrans;

		/// <summary>
		/// Slot 3 of GetPaymentAmounts and Item1 of Get1096Values.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "Box 4: Federal income tax withheld")]
		public decimal? FedTax
		{
			get
			{
				return this.mFedTax;
			}
			set
			{
				if (object.Equals(this.mFedTax, value))
				{
					return;
				}
				this.mFedTax = value;
				this.OnPropertyChanged("FedTax");
			}
		}

		private decimal? mFedTax;

		/// <summary>
		/// The twelve monthly amounts fill slots 4 to 15 of GetPaymentAmounts in calendar order.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "Box 5a: January amount")]
		public decimal? JanAmt
		{
			get
			{
				return this.mJanAmt;
			}
			set
			{
				if (object.Equals(this.mJanAmt, value))
				{
					return;
				}
				this.mJanAmt = value;
				this.OnPropertyChanged("JanAmt");
			}
		}

		private decimal? mJanAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5b: February amount")]
		public decimal? FebAmt
		{
			get
			{
				return this.mFebAmt;
			}
			set
			{
				if (object.Equals(this.mFebAmt, value))
				{
					return;
				}
				this.mFebAmt = value;
				this.OnPropertyChanged("FebAmt");
			}
		}

		private decimal? mFebAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5c: March amount")]
		public decimal? MarAmt
		{
			get
			{
				return this.mMarAmt;
			}
			set
			{
				if (object.Equals(this.mMarAmt, value))
				{
					return;
				}
				this.mMarAmt = value;
				this.OnPropertyChanged("MarAmt");
			}
		}

		private decimal? mMarAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5d: April amount")]
		public decimal? AprAmt
		{
			get
			{
				return this.mAprAmt;
			}
			set
			{
				if (object.Equals(this.mAprAmt, value))
				{
					return;
				}
				this.mAprAmt = value;
				this.OnPropertyChanged("AprAmt");
			}
		}

		private decimal? mAprAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5e: May amount")]
		public decimal? MayAmt
		{
			get
			{
				return this.mMayAmt;
			}
			set
			{
				if (object.Equals(this.mMayAmt, value))
				{
					return;
				}
				this.mMayAmt = value;
				this.OnPropertyChanged("MayAmt");
			}
		}

		private decimal? mMayAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5f: June amount")]
		public decimal? JunAmt
		{
			get
			{
				return this.mJunAmt;
			}
			set
			{
				if (object.Equals(this.mJunAmt, value))
				{
					return;
				}
				this.mJunAmt = value;
				this.OnPropertyChanged("JunAmt");
			}
		}

		private decimal? mJunAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5g: July amount")]
		public decimal? JulAmt
		{
			get
			{
				return this.mJulAmt;
			}
			set
			{
				if (object.Equals(this.mJulAmt, value))
				{
					return;
				}
				this.mJulAmt = value;
				this.OnPropertyChanged("JulAmt");
			}
		}

		private decimal? mJulAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5h: August amount")]
		public decimal? AugAmt
		{
			get
			{
				return this.mAugAmt;
			}
			set
			{
				if (object.Equals(this.mAugAmt, value))
				{
					return;
				}
				this.mAugAmt = value;
				this.OnPropertyChanged("AugAmt");
			}
		}

		private decimal? mAugAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5i: September amount")]
		public decimal? SepAmt
		{
			get
			{
				return this.mSepAmt;
			}
			set
			{
				if (object.Equals(this.mSepAmt, value))
				{
					return;
				}
				this.mSepAmt = value;
				this.OnPropertyChanged("SepAmt");
			}
		}

		private decimal? mSepAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5j: October amount")]
		public decimal? OctAmt
		{
			get
			{
				return this.mOctAmt;
			}
			set
			{
				if (object.Equals(this.mOctAmt, value))
				{
					return;
				}
				this.mOctAmt = value;
				this.OnPropertyChanged("OctAmt");
			}
		}

		private decimal? mOctAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5k: November amount")]
		public decimal? NovAmt
		{
			get
			{
				return this.mNovAmt;
			}
			set
			{
				if (object.Equals(this.mNovAmt, value))
				{
					return;
				}
				this.mNovAmt = value;
				this.OnPropertyChanged("NovAmt");
			}
		}

		private decimal? mNovAmt;

		[QuaveNixAttribute(ShortDescription = "Box 5l: December amount")]
		public decimal? DecAmt
		{
			get
			{
				return this.mDecAmt;
			}
			set
			{
				if (object.Equals(this.mDecAmt, value))
				{
					return;
				}
				this.mDecAmt = value;
				this.OnPropertyChanged("DecAmt");
			}
		}

		private decimal? mDecAmt;

		/// <summary>
		/// St1 pairs with StTax1 and St2 with StTax2; Validate2 compares St1 and St2 when the payer
		/// uses combined federal/state filing.
		/// </summary>
		[QuaveNixAttribute(ShortDescription = "Box 6: State 1")]
		[MaxLength(2)]
		public string St1
		{
			get
			{
				return this.mSt1;
			}
			set
			{
				if (string.Equals(this.mSt1, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mSt1 = value;
				this.OnPropertyChanged("St1");
			}
		}

		private string mSt1;

		[QuaveNixAttribute(ShortDescription = "Box 8: State income tax withheld 1")]
		public decimal? StTax1
		{
			get
			{
				return this.mStTax1;
			}
			set
			{
				if (object.Equals(this.mStTax1, value))
				{
					return;
				}
				this.mStTax1 = value;
				this.OnPropertyChanged("StTax1");
			}
		}

		private decimal? mStTax1;

		[MaxLength(2)]
		[QuaveNixAttribute(ShortDescription = "Box 6: State 2")]
		public string St2
		{
			get
			{
				return this.mSt2;
			}
			set
			{
				if (string.Equals(this.mSt2, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mSt2 = value;
				this.OnPropertyChanged("St2");
			}
		}

		private string mSt2;

		[QuaveNixAttribute(ShortDescription = "Box 8: State income tax withheld 2")]
		public decimal? StTax2
		{
			get
			{
				return this.mStTax2;
			}
			set
			{
				if (object.Equals(this.mStTax2, value))
				{
					return;
				}
				this.mStTax2 = value;
				this.OnPropertyChanged("StTax2");
			}
		}

		private decimal? mStTax2;

		/// <summary>
		/// Cache behind the Fields property of this class; null until the first read.
		/// </summary>
		protected static Fields fields;

		[NotMapped]
		public new static Fields Fields
		{
			get
			{
				// Built on the first read through Item.GetFields for this exact type and reused by
				// every later call; the new keyword hides the base class's Fields, so this class
				// keeps its own map.
				if (Payee1099K.fields == null)
				{
					Payee1099K.fields = Item.GetFields(typeof(Payee1099K));
				}
				return Payee1099K.fields;
			}
		}

		/// <summary>
		/// Returns 16 labels taken from each property's QuaveNixAttribute ShortDescription, index
		/// for index with GetPaymentAmounts; index 2 is null because no property fills that slot.
		/// The strings used as keys must match the property names, so renaming a property means
		/// updating them here.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[]
			{
				Payee1099K.Fields["GrossAmt"].ShortDescription,
				Payee1099K.Fields["CardNotPresent"].ShortDescription,
				null,
				Payee1099K.Fields["FedTax"].ShortDescription,
				Payee1099K.Fields["JanAmt"].ShortDescription,
				Payee1099K.Fields["FebAmt"].ShortDescription,
				Payee1099K.Fields["MarAmt"].ShortDescription,
				Payee1099K.Fields["AprAmt"].ShortDescription,
				Payee1099K.Fields["MayAmt"].ShortDescription,
				Payee1099K.Fields["JunAmt"].ShortDescription,
				Payee1099K.Fields["JulAmt"].ShortDescription,
				Payee1099K.Fields["AugAmt"].ShortDescription,
				Payee1099K.Fields["SepAmt"].ShortDescription,
				Payee1099K.Fields["OctAmt"].ShortDescription,
				Payee1099K.Fields["NovAmt"].ShortDescription,
				Payee1099K.Fields["DecAmt"].ShortDescription
			};
		}

		/// <summary>
		/// Same 16-slot layout: 0 GrossAmt, 1 CardNotPresent, 2 always null, 3 FedTax, 4 to 15
		/// January to December.
		/// </summary>
		public decimal?[] GetPaymentAmounts()
		{
			return new decimal?[]
			{
				this.GrossAmt,
				this.CardNotPresent,
				default(decimal?),
				this.FedTax,
				this.JanAmt,
				this.FebAmt,
				this.MarAmt,
				this.AprAmt,
				this.MayAmt,
				this.JunAmt,
				this.JulAmt,
				this.AugAmt,
				this.SepAmt,
				this.OctAmt,
				this.NovAmt,
				this.DecAmt
			};
		}

		/// <summary>
		/// Reads the slot array rather than the properties, so the result follows that layout:
		/// Item1 is slot 3 (FedTax), Item2 is slot 0 (GrossAmt), Item3 is always false. With FedTax
		/// 12.50 and GrossAmt 900 it returns (12.50, 900, false).
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			decimal?[] array = this.GetPaymentAmounts();
			return new Tuple<decimal?, decimal?, bool>(array[3], array[0], false);
		}

		public Payee1099K Copy() => this.Copy<Payee1099K>();

		/// <summary>
		/// Builds a new object through Utilities.CopyPayeeForSecondCorrection, carries the form
		/// fields across, then zeroes the amounts on this record, so the returned object keeps the
		/// original figures while this one is changed in place to hold zeros.
		/// </summary>
		public Payee1099K CreateSecondCorrection()
		{
			Payee1099K payee1099K = Utilities.CopyPayeeForSecondCorrection<Payee1099K>(this);
			// Each form property is assigned by hand, so a property added to the class must also
			// be added here to be carried across by this method.
			payee1099K.FilerType = this.FilerType;
			payee1099K.PaymentType = this.PaymentType;
			payee1099K.PseName = this.PseName;
			payee1099K.PsePhone = this.PsePhone;
			payee1099K.GrossAmt = this.GrossAmt;
			payee1099K.CardNotPresent = this.CardNotPresent;
			payee1099K.MerchantCode = this.MerchantCode;
			payee1099K.PurchaseTrans = this.PurchaseTrans;
			payee1099K.FedTax = this.FedTax;
			payee1099K.JanAmt = this.JanAmt;
			payee1099K.FebAmt = this.FebAmt;
			payee1099K.MarAmt = this.MarAmt;
			payee1099K.AprAmt = this.AprAmt;
			payee1099K.MayAmt = this.MayAmt;
			payee1099K.JunAmt = this.JunAmt;
			payee1099K.JulAmt = this.JulAmt;
			payee1099K.AugAmt = this.AugAmt;
			payee1099K.SepAmt = this.SepAmt;
			payee1099K.OctAmt = this.OctAmt;
			payee1099K.NovAmt = this.NovAmt;
			payee1099K.DecAmt = this.DecAmt;
			payee1099K.St1 = this.St1;
			payee1099K.StTax1 = this.StTax1;
			payee1099K.St2 = this.St2;
			payee1099K.StTax2 = this.StTax2;
			// Zeroing runs only after every value is copied; done first, the copy would receive
			// zeros. Only amounts that have a value become 0, so a null box stays null, and text
			// fields such as names, codes and states keep their values.
			if (this.GrossAmt.HasValue)
			{
				this.GrossAmt = 0m;
			}
			if (this.CardNotPresent.HasValue)
			{
				this.CardNotPresent = 0m;
			}
			if (this.FedTax.HasValue)
			{
				this.FedTax = 0m;
			}
			if (this.JanAmt.HasValue)
			{
				this.JanAmt = 0m;
			}
			if (this.FebAmt.HasValue)
			{
				this.FebAmt = 0m;
			}
			if (this.MarAmt.HasValue)
			{
				this.MarAmt = 0m;
			}
			if (this.AprAmt.HasValue)
			{
				this.AprAmt = 0m;
			}
			if (this.MayAmt.HasValue)
			{
				this.MayAmt = 0m;
			}
			if (this.JunAmt.HasValue)
			{
				this.JunAmt = 0m;
			}
			if (this.JulAmt.HasValue)
			{
				this.JulAmt = 0m;
			}
			if (this.AugAmt.HasValue)
			{
				this.AugAmt = 0m;
			}
			if (this.SepAmt.HasValue)
			{
				this.SepAmt = 0m;
			}
			if (this.OctAmt.HasValue)
			{
				this.OctAmt = 0m;
			}
			if (this.NovAmt.HasValue)
			{
				this.NovAmt = 0m;
			}
			if (this.DecAmt.HasValue)
			{
				this.DecAmt = 0m;
			}
			if (this.StTax1.HasValue)
			{
				this.StTax1 = 0m;
			}
			if (this.StTax2.HasValue)
			{
				this.StTax2 = 0m;
			}
			return payee1099K;
		}

		/// <summary>
		/// Runs the base hook first, then, for each change to PseName, MerchantCode or
		/// PurchaseTrans, replaces the value with its upper-case form in the current culture,
		/// keeping null as null. A changed PseName of "abc pay" becomes "ABC PAY", and because the
		/// setter sees different text it raises OnPropertyChanged again.
		/// </summary>
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			base.BeforeSave(Changes);
			foreach (ChangeItem item in Changes)
			{
				if (item.PropertyName == "PseName")
				{
					string pseName = this.PseName;
					this.PseName = ((pseName != null) ? pseName.ToUpper() : null);
				}
				else if (item.PropertyName == "MerchantCode")
				{
					string merchantCode = this.MerchantCode;
					this.MerchantCode = ((merchantCode != null) ? merchantCode.ToUpper() : null);
				}
				else if (item.PropertyName == "PurchaseTrans")
				{
					string purchaseTrans = this.PurchaseTrans;
					this.PurchaseTrans = ((purchaseTrans != null) ? purchaseTrans.ToUpper() : null);
				}
			}
		}

		/// <summary>
		/// Lazy iterator: the checks run only when the result is enumerated, and each failed rule
		/// yields its own result, so up to three errors can come back.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if (string.IsNullOrEmpty(this.FilerType))
			{
				yield return new ValidationResult("Filer Type is required", new string[]
				{
					"FilerType"
				});
			}
			if (string.IsNullOrEmpty(this.PaymentType))
			{
				yield return new ValidationResult("Transaction Type is required", new string[]
				{
					"PaymentType"
				});
			}
			// Flags two state codes only when the payer's FedStateFiling is "Y", the codes differ
			// ignoring case, and both are values in the IRS state code table; with no Payer the
			// test is false. For example St1 "CA" and St2 "NY", if both are in the table, give an
			// error on St2 and StTax2, while "ca" and "CA" count as the same and pass.
			if (((this.Payer != null) ? this.Payer.FedStateFiling : null) == "Y" && !string.Equals(this.St1, this.St2, StringComparison.CurrentCultureIgnoreCase) && Utilities.GetIRSStateCodes().ContainsValue(this.St1) && Utilities.GetIRSStateCodes().ContainsValue(this.St2))
			{
				yield return new ValidationResult(string.Format("{0} and {1} can't be on the same form when using Combined Federal/State Filing", this.St1, this.St2), new string[]
				{
					"St2",
					"StTax2"
				});
			}
			yield break;
		}

		/// <summary>
		/// The record this one corrects (ParentId), or null.
		/// </summary>
		[NotMapped]
		public virtual Payee1099K Parent => string.IsNullOrWhiteSpace(ParentId) ? null : Context.Payee1099Ks.FirstOrDefault(p => p.Id == ParentId);

		/// <summary>
		/// Codes stored in PaymentType; the one-character strings fit its MaxLength(1).
		/// </summary>
		public static class TransactionTypes
		{
			public const string PaymentCard = "1";

			public const string ThirdPartyNetwork = "2";
		}

		/// <summary>
		/// Codes stored in FilerType.
		/// </summary>
		public static class FilerTypes
		{
			public const string PaymentSettlementEntity = "1";

			public const string ElectronicPaymentFacilitator = "2";
		}
	}
}
