/*
 * Holds the box amounts of one patronage-dividend payee record, stored in its own table and built
 * on the shared Payee base. Each property setter stores a new value and raises a change
 * notification only when the value actually differs. The same amounts are then exposed in several
 * shapes: paired 18-slot name and value arrays, a tax/total tuple, lettered print amounts and
 * validation results. Field metadata is read once into a static cache and looked up by property
 * name. Construction applies defaults, so a new record starts with MultipleTB set to "N".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
	[Serializable]
	[Table("1099PATRs")]
	public class Payee1099PATR : Payee, IFIRESystemPayee<Payee1099PATR>
	{
		/// <summary>
		/// Matches the name in the Table attribute above, so the two must be changed together.
		/// </summary>
		public const string TableName = "1099PATRs";
		public const string FileType = "1099PATR";

		private decimal? patron;

		[QuaveNix(ShortDescription = "Box 1: Patronage dividends")]
		public decimal? Patron
		{
			get => this.patron;
			set
			{
				Payee1099PATR payee = this;
				// Lifted nullable comparison: null to null counts as equal, and decimal equality
				// ignores scale, so changing 1.0 to 1.00 raises no notification.
				if (this.patron == value) return;
				this.patron = value;
				payee.OnPropertyChanged(nameof(Patron));
			}
		}

		private decimal? nonPatron;

		[QuaveNix(ShortDescription = "Box 2: Nonpatronage distributions")]
		public decimal? NonPatron
		{
			get => this.nonPatron;
			set
			{
				Payee1099PATR payee = this;
				if (this.nonPatron == value) return;
				this.nonPatron = value;
				payee.OnPropertyChanged(nameof(NonPatron));
			}
		}

		private decimal? perUnit;

		[QuaveNix(ShortDescription = "Box 3: Per-unit retain allocations")]
		public decimal? PerUnit
		{
			get => this.perUnit;
			set
			{
				Payee1099PATR payee = this;
				if (this.perUnit == value) return;
				this.perUnit = value;
				payee.OnPropertyChanged(nameof(PerUnit));
			}
		}

		private decimal? fedTax;

		[QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
		public decimal? FedTax
		{
			get => this.fedTax;
			set
			{
				Payee1099PATR payee = this;
				if (this.fedTax == value) return;
				this.fedTax = value;
				payee.OnPropertyChanged(nameof(FedTax));
			}
		}

		private decimal? redempt;

		[QuaveNix(ShortDescription = "Box 5: Redemption of nonqualified notices and retain allocations")]
		public decimal? Redempt
		{
			get => this.redempt;
			set
			{
				Payee1099PATR payee = this;
				if (this.redempt == value) return;
				this.redempt = value;
				payee.OnPropertyChanged(nameof(Redempt));
			}
		}

		private decimal? deduction;

		[QuaveNix(ShortDescription = "Box 6: Section 199A(g) deduction")]
		public decimal? Deduction
		{
			get => this.deduction;
			set
			{
				Payee1099PATR payee = this;
				if (this.deduction == value) return;
				this.deduction = value;
				payee.OnPropertyChanged(nameof(Deduction));
			}
		}

		private decimal? qualifiedPayments;

		[QuaveNix(ShortDescription = "Box 7: Qualified payments")]
		public decimal? QualifiedPayments
		{
			get => this.qualifiedPayments;
			set
			{
				Payee1099PATR payee = this;
				if (this.qualifiedPayments == value) return;
				this.qualifiedPayments = value;
				payee.OnPropertyChanged(nameof(QualifiedPayments));
			}
		}

		private decimal? qualifiedItems;

		[QuaveNix(ShortDescription = "Box 8: Section 199A(a) qual. items")]
		public decimal? QualifiedItems
		{
			get => this.qualifiedItems;
			set
			{
				Payee1099PATR payee = this;
				if (this.qualifiedItems == value) return;
				this.qualifiedItems = value;
				payee.OnPropertyChanged(nameof(QualifiedItems));
			}
		}

		private decimal? sstbItems;

		[QuaveNix(ShortDescription = "Box 9: Section 199A(a) SSTB items")]
		public decimal? SSTBItems
		{
			get => this.sstbItems;
			set
			{
				Payee1099PATR payee = this;
				if (this.sstbItems == value) return;
				this.sstbItems = value;
				payee.OnPropertyChanged(nameof(SSTBItems));
			}
		}

		private decimal? investmentCred;

		[QuaveNix(ShortDescription = "Box 10: Investment credit")]
		public decimal? InvestmentCred
		{
			get => this.investmentCred;
			set
			{
				Payee1099PATR payee = this;
				if (this.investmentCred == value) return;
				this.investmentCred = value;
				payee.OnPropertyChanged(nameof(InvestmentCred));
			}
		}

		private decimal? jobCred;

		[QuaveNix(ShortDescription = "Box 11: Work opportunity credit")]
		public decimal? JobCred
		{
			get => this.jobCred;
			set
			{
				Payee1099PATR payee = this;
				if (this.jobCred == value) return;
				this.jobCred = value;
				payee.OnPropertyChanged(nameof(JobCred));
			}
		}

		private decimal? passThrough;

		[QuaveNix(ShortDescription = "Box 12: Other credits and deductions")]
		public decimal? PassThrough
		{
			get => this.passThrough;
			set
			{
				Payee1099PATR payee = this;
				if (this.passThrough == value) return;
				this.passThrough = value;
				payee.OnPropertyChanged(nameof(PassThrough));
			}
		}

		private string passThroughDesc;

		/// <summary>
		/// Limits the stored description to 20 characters; BeforeSave upper-cases it.
		/// </summary>
		[MaxLength(20)]
		[QuaveNix(ShortDescription = "Box 12: Description of Other credits and deductions")]
		public string PassThroughDesc
		{
			get => this.passThroughDesc;
			set
			{
				Payee1099PATR payee = this;
				// The comparison is ordinal and case-sensitive, so changing "abc" to "ABC" counts
				// as a change and raises the notification.
				if (string.Equals(this.passThroughDesc, value, StringComparison.Ordinal)) return;
				this.passThroughDesc = value;
				payee.OnPropertyChanged(nameof(PassThroughDesc));
			}
		}

		private string multipleTB;

		[QuaveNix(ShortDescription = "Box 13: Specified Coop")]
		[MaxLength(1)]
		public string MultipleTB
		{
			get => this.multipleTB;
			set
			{
				Payee1099PATR payee = this;
				if (string.Equals(this.multipleTB, value, StringComparison.Ordinal)) return;
				this.multipleTB = value;
				payee.OnPropertyChanged(nameof(MultipleTB));
			}
		}

		private decimal? patronAdj;

		/// <summary>
		/// Validate2 reports a message whenever this has any value, including zero.
		/// </summary>
		[QuaveNix(ShortDescription = "Patron's Amount adjustment (2019 AND EARLIER ONLY)")]
		public decimal? PatronAdj
		{
			get => this.patronAdj;
			set
			{
				Payee1099PATR payee = this;
				if (this.patronAdj == value) return;
				this.patronAdj = value;
				payee.OnPropertyChanged(nameof(PatronAdj));
			}
		}

		/// <summary>
		/// Starts null and is filled on the first read of Fields, and every later read returns that
		/// same instance.
		/// </summary>
		protected static Fields fields;

		[NotMapped]
		public static Fields Fields
		{
			get
			{
				if (fields is null)
				{
					fields = GetFields(typeof(Payee1099PATR));
				}

				return fields;
			}
		}

		/// <summary>
		/// Slot positions must line up with GetPaymentAmounts, since callers pair the two arrays by
		/// index. Slots 8 and 13 through 17 are null in both, and the order is not box order:
		/// QualifiedPayments sits at slot 10, after PassThrough.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[18]
			{
				Fields["Patron"].ShortDescription,
				Fields["NonPatron"].ShortDescription,
				Fields["PerUnit"].ShortDescription,
				Fields["FedTax"].ShortDescription,
				Fields["Redempt"].ShortDescription,
				Fields["Deduction"].ShortDescription,
				Fields["InvestmentCred"].ShortDescription,
				Fields["JobCred"].ShortDescription,
				null,
				Fields["PassThrough"].ShortDescription,
				Fields["QualifiedPayments"].ShortDescription,
				Fields["QualifiedItems"].ShortDescription,
				Fields["SSTBItems"].ShortDescription,
				null,
				null,
				null,
				null,
				null
			};
		}

		/// <summary>
		/// Same 18-slot layout as GetPaymentAmountNames. For example, slot 3 is FedTax, which
		/// Get1096Values reads by that index.
		/// </summary>
		public decimal?[] GetPaymentAmounts()
		{
			return new decimal?[18]
			{
				Patron,
				NonPatron,
				PerUnit,
				FedTax,
				Redempt,
				Deduction,
				InvestmentCred,
				JobCred,
				null,
				PassThrough,
				QualifiedPayments,
				QualifiedItems,
				SSTBItems,
				null,
				null,
				null,
				null,
				null
			};
		}

		/// <summary>
		/// Item1 is FedTax (slot 3), and Item2 is Decimal.Add over Patron, NonPatron, PerUnit and
		/// Redempt (slots 0, 1, 2 and 4). Item3 is the constant false. If GetPaymentAmounts is
		/// reordered, these indexes must move with it.
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			decimal?[] paymentAmounts = GetPaymentAmounts();
			return Tuple.Create(paymentAmounts[3], Decimal.Add(paymentAmounts[0], paymentAmounts[1], paymentAmounts[2], paymentAmounts[4]), false);
		}

		public Payee1099PATR() : base()
		{
			// Runs after the base constructor, so the base defaults are applied before MultipleTB
			// is set to "N".
			SetDefaultValues();
		}

		/// <summary>
		/// Builds a correction clone marked Corrected = "Y" whose amounts are zeroed. Only amounts
		/// that have a value on this record are set to zero. For example, Patron 250 becomes 0 on
		/// the clone, while a null Patron is not assigned and keeps whatever the generic copy
		/// produced. The description and MultipleTB carry over unchanged.
		/// </summary>
		public Payee1099PATR CreateSecondCorrection()
		{
			Payee1099PATR clone = this.Copy<Payee1099PATR>();
			clone.Corrected = "Y";
			if (Patron.HasValue) clone.Patron = 0M;
			if (NonPatron.HasValue) clone.NonPatron = 0M;
			if (PerUnit.HasValue) clone.PerUnit = 0M;
			if (FedTax.HasValue) clone.FedTax = 0M;
			if (Redempt.HasValue) clone.Redempt = 0M;
			if (Deduction.HasValue) clone.Deduction = 0M;
			if (QualifiedPayments.HasValue) clone.QualifiedPayments = 0M;
			if (QualifiedItems.HasValue) clone.QualifiedItems = 0M;
			if (SSTBItems.HasValue) clone.SSTBItems = 0M;
			if (InvestmentCred.HasValue) clone.InvestmentCred = 0M;
			if (JobCred.HasValue) clone.JobCred = 0M;
			if (PassThrough.HasValue) clone.PassThrough = 0M;
			clone.PassThroughDesc = PassThroughDesc;
			clone.MultipleTB = MultipleTB;
			if (PatronAdj.HasValue) clone.PatronAdj = 0M;
			return clone;
		}

		/// <summary>
		/// The base runs first. Then, for each change entry that names PassThroughDesc, the current
		/// text is upper-cased with the current culture. A null description stays null. Repeated
		/// entries are harmless because upper-casing again yields the same text.
		/// </summary>
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			base.BeforeSave(Changes);
			foreach (var change in Changes)
			{
				if (change.PropertyName == nameof(PassThroughDesc))
				{
					PassThroughDesc = PassThroughDesc?.ToUpper();
				}
			}
		}

		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			MultipleTB = "N";
		}

		/// <summary>
		/// Lazy iterator: Fields is not read until enumeration starts, and it is then read once
		/// into a local. Letters run A through M but skip I, so Box 9 (SSTBItems) gets "J" and Box
		/// 12 gets "M". The yield order follows the box numbers.
		/// </summary>
		public override IEnumerable<Printing.Amount> GetAmounts()
		{
			Fields fields = Fields;
			yield return new Printing.Amount(nameof(Patron), fields["Patron"].ShortDescription, Patron, "A");
			yield return new Printing.Amount(nameof(NonPatron), fields["NonPatron"].ShortDescription, NonPatron, "B");
			yield return new Printing.Amount(nameof(PerUnit), fields["PerUnit"].ShortDescription, PerUnit, "C");
			yield return new Printing.Amount(nameof(FedTax), fields["FedTax"].ShortDescription, FedTax, "D");
			yield return new Printing.Amount(nameof(Redempt), fields["Redempt"].ShortDescription, Redempt, "E");
			yield return new Printing.Amount(nameof(Deduction), fields["Deduction"].ShortDescription, Deduction, "F");
			yield return new Printing.Amount(nameof(QualifiedPayments), fields["QualifiedPayments"].ShortDescription, QualifiedPayments, "G");
			yield return new Printing.Amount(nameof(QualifiedItems), fields["QualifiedItems"].ShortDescription, QualifiedItems, "H");
			yield return new Printing.Amount(nameof(SSTBItems), fields["SSTBItems"].ShortDescription, SSTBItems, "J");
			yield return new Printing.Amount(nameof(InvestmentCred), fields["InvestmentCred"].ShortDescription, InvestmentCred, "K");
			yield return new Printing.Amount(nameof(JobCred), fields["JobCred"].ShortDescription, JobCred, "L");
			yield return new Printing.Amount(nameof(PassThrough), fields["PassThrough"].ShortDescription, PassThrough, "M");
		}

		[NotMapped]
		public virtual Payee1099PATR Parent
		{
			get
			{
				// A null, empty or whitespace ParentId returns null without querying. Otherwise
				// every read runs a fresh query against Context, so callers that read Parent
				// repeatedly issue repeated queries.
				if (!string.IsNullOrWhiteSpace(ParentId))
				{
					return Context.Payee1099PATRs.FirstOrDefault(p => p.Id == ParentId);
				}

				return null;
			}
		}

		/// <summary>
		/// Unlike CreateSecondCorrection, this assigns every type-specific property explicitly. The
		/// clone therefore carries all values, nulls included, whatever the generic Copy did with
		/// them.
		/// </summary>
		public Payee1099PATR Copy()
		{
			Payee1099PATR patr = this.Copy<Payee1099PATR>();
			patr.Patron = Patron;
			patr.NonPatron = NonPatron;
			patr.PerUnit = PerUnit;
			patr.FedTax = FedTax;
			patr.Redempt = Redempt;
			patr.Deduction = Deduction;
			patr.QualifiedPayments = QualifiedPayments;
			patr.QualifiedItems = QualifiedItems;
			patr.SSTBItems = SSTBItems;
			patr.InvestmentCred = InvestmentCred;
			patr.JobCred = JobCred;
			patr.PassThrough = PassThrough;
			patr.PassThroughDesc = PassThroughDesc;
			patr.MultipleTB = MultipleTB;
			patr.PatronAdj = PatronAdj;
			return patr;
		}

		/// <summary>
		/// Each check is independent, so one record can yield several results. Each result names
		/// the property it belongs to, so the message can attach to that field.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if (ValueIsNegative(Patron))
			{
				yield return new ValidationResult("Patronage dividend must be a positive amount", new string[]
				{
					"Patron"
				});
			}

			if (ValueIsNegative(NonPatron))
			{
				yield return new ValidationResult("NonPatronage dividend must be a positive amount", new string[]
				{
					"NonPatron"
				});
			}

			if (ValueIsNegative(PerUnit))
			{
				yield return new ValidationResult("Per unit retain allocation must be a positive amount", new string[]
				{
					"PerUnit"
				});
			}

			if (ValueIsNegative(FedTax))
			{
				yield return new ValidationResult("Federal income tax withheld must be a positive amount", new string[]
				{
					"FedTax"
				});
			}

			if (ValueIsNegative(Redempt))
			{
				yield return new ValidationResult("Redemption... must be a positive amount", new string[]
				{
					"Redempt"
				});
			}

			if (ValueIsNegative(PassThrough))
			{
				yield return new ValidationResult("Pass through credits must be a positive amount", new string[]
				{
					"PassThrough"
				});
			}

			if (ValueIsNegative(JobCred))
			{
				yield return new ValidationResult("Work opportunity credit must be a positive amount", new string[]
				{
					"JobCred"
				});
			}

			// Any value at all, including 0, triggers this message.
			if (PatronAdj.HasValue)
			{
				yield return new ValidationResult("Patron's AMT adjustment should be entered ONLY when E-Filing 2019 and earlier", new string[]
				{
					"PatronAdj"
				});
			}

			// A stored e-file description is surfaced as a result against EfileStatus rather than
			// against its own property.
			if (!string.IsNullOrWhiteSpace(EfileDescription))
			{
				yield return new ValidationResult(EfileDescription, new string[]
				{
					"EfileStatus"
				});
			}

			// Runs only under IRIS validation and for records whose Corrected is anything but "N";
			// a null Corrected also qualifies.
			if (Globals.ValidateForIRIS && Corrected != "N")
			{
				// Parent?.InterfaceIdIsIris != true holds when there is no parent or the parent is
				// not IRIS. A record whose EfileStatus is "Filed" skips this check. Evaluating
				// Parent queries the context.
				if (EfileStatus != "Filed" && Parent?.InterfaceIdIsIris != true)
				{
					yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new string[]
					{
						"Corrected"
					});
				}
			}
		}
	}
}
