/*
 * Holds one payee record for the 1099LS file type as a Payee subtype mapped to the 1099LSs table,
 * using the same change-detecting property pattern as Payee1099K: a setter stores the value and
 * raises OnPropertyChanged only when it differs. Its only amount, AmtPaid, sits in slot 0 of the
 * 16-slot payment array, whose label comes from the lazily built Fields map.
 * CreateSecondCorrection copies the record and zeroes AmtPaid on the source, and BeforeSave
 * upper-cases the issuer and acquirer text when they change.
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
	[Serializable]
	[Table("1099LSs")]
	public class Payee1099LS : Payee, IFIRESystemPayee<Payee1099LS>
	{
		public const string TableName = "1099LSs";

		public const string FileType = "1099LS";

		[QuaveNixAttribute(ShortDescription = "Box 1: Amount Paid")]
		public decimal? AmtPaid
		{
			get
			{
				return this.mAmtPaid;
			}
			set
			{
				if (object.Equals(this.mAmtPaid, value))
				{
					return;
				}
				this.mAmtPaid = value;
				this.OnPropertyChanged("AmtPaid");
			}
		}

		private decimal? mAmtPaid;

		[QuaveNixAttribute(ShortDescription = "Box 2: Date of Sale")]
		public DateTime? DateSale
		{
			get
			{
				return this.mDateSale;
			}
			set
			{
				// DateTime equality compares ticks only, so a value that differs just in Kind
				// raises no change event; two nulls count as equal.
				if (object.Equals(this.mDateSale, value))
				{
					return;
				}
				this.mDateSale = value;
				this.OnPropertyChanged("DateSale");
			}
		}

		private DateTime? mDateSale;

		[MaxLength(40)]
		[QuaveNixAttribute(ShortDescription = "Issuer's name")]
		public string IssuerName
		{
			get
			{
				return this.mIssuerName;
			}
			set
			{
				if (string.Equals(this.mIssuerName, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mIssuerName = value;
				this.OnPropertyChanged("IssuerName");
			}
		}

		private string mIssuerName;

		[MaxLength(200)]
		[QuaveNixAttribute(ShortDescription = "Acquirer's Information")]
		public string AcquirerInfo
		{
			get
			{
				return this.mAcquirerInfo;
			}
			set
			{
				if (string.Equals(this.mAcquirerInfo, value, StringComparison.Ordinal))
				{
					return;
				}
				this.mAcquirerInfo = value;
				this.OnPropertyChanged("AcquirerInfo");
			}
		}

		private string mAcquirerInfo;

		protected static Fields fields;

		[NotMapped]
		public new static Fields Fields
		{
			get
			{
				// Built on the first read for this class and reused afterwards, kept apart from
				// the Fields of the base class.
				if (Payee1099LS.fields == null)
				{
					Payee1099LS.fields = Item.GetFields(typeof(Payee1099LS));
				}
				return Payee1099LS.fields;
			}
		}

		/// <summary>
		/// Only slot 0 has a label; the other 15 are null so the array lines up index for index
		/// with GetPaymentAmounts.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[]
			{
				Payee1099LS.Fields["AmtPaid"].ShortDescription,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null
			};
		}

		public decimal?[] GetPaymentAmounts()
		{
			return new decimal?[]
			{
				this.AmtPaid,
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?),
				default(decimal?)
			};
		}

		/// <summary>
		/// Slot 3 is always null in this class, so Item1 is always null, Item2 is AmtPaid and Item3
		/// is false. With AmtPaid 250 it returns (null, 250, false).
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			decimal?[] array = this.GetPaymentAmounts();
			return new Tuple<decimal?, decimal?, bool>(array[3], array[0], false);
		}

		public Payee1099LS Copy() => this.Copy<Payee1099LS>();

		/// <summary>
		/// The copy keeps AmtPaid, DateSale, IssuerName and AcquirerInfo; afterwards only AmtPaid
		/// is reset to 0 on this record, and only if it had a value, while the date and text stay
		/// as they were.
		/// </summary>
		public Payee1099LS CreateSecondCorrection()
		{
			Payee1099LS payee1099LS = Utilities.CopyPayeeForSecondCorrection<Payee1099LS>(this);
			payee1099LS.AmtPaid = this.AmtPaid;
			payee1099LS.DateSale = this.DateSale;
			payee1099LS.IssuerName = this.IssuerName;
			payee1099LS.AcquirerInfo = this.AcquirerInfo;
			if (this.AmtPaid.HasValue)
			{
				this.AmtPaid = 0m;
			}
			return payee1099LS;
		}

		/// <summary>
		/// Upper-cases IssuerName or AcquirerInfo in the current culture when either appears among
		/// the changes, keeping null as null.
		/// </summary>
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			base.BeforeSave(Changes);
			foreach (ChangeItem item in Changes)
			{
				if (item.PropertyName == "IssuerName")
				{
					string issuerName = this.IssuerName;
					this.IssuerName = ((issuerName != null) ? issuerName.ToUpper() : null);
				}
				else if (item.PropertyName == "AcquirerInfo")
				{
					string acquirerInfo = this.AcquirerInfo;
					this.AcquirerInfo = ((acquirerInfo != null) ? acquirerInfo.ToUpper() : null);
				}
			}
		}

		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			return null;
		}

		/// <summary>
		/// The record this one corrects (ParentId), or null.
		/// </summary>
		[NotMapped]
		public virtual Payee1099LS Parent => string.IsNullOrWhiteSpace(ParentId) ? null : Context.Payee1099LSs.FirstOrDefault(p => p.Id == ParentId);
	}
}
