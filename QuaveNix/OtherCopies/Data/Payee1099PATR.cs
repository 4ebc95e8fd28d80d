/*
 * Models one payee's patronage dividend return, with nullable box amounts, a pass-through
 * description and a multiple flag that defaults to "N". Setters raise OnPropertyChanged only on an
 * actual change. GetPaymentAmounts lays the amounts into a 16-slot array that Get1096Values reads
 * by index. CreateSecondCorrection copies every value to a new payee before zeroing the populated
 * amounts here. BeforeSave uppercases an edited PassThroughDesc, and Validate2 yields a result for
 * each negative checked amount.
 */
namespace QuaveNix.Data
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	[Serializable]
	[Table(TableName)]
	public class Payee1099PATR : Payee, IFIRESystemPayee<Payee1099PATR>
	{
		[QuaveNix(ShortDescription = "Box 1: Patronage dividends")]
		public decimal? Patron
		{
			get { return m_Patron; }
			set
			{
				// Two nulls compare equal here, so reassigning null to an empty box raises no
				// notification.
				if (Nullable.Equals(m_Patron, value))
					return;
				m_Patron = value;
				OnPropertyChanged(nameof(Patron));
			}
		}
		private decimal? m_Patron;

		[QuaveNix(ShortDescription = "Box 2: Nonpatronage distributions")]
		public decimal? NonPatron
		{
			get { return m_NonPatron; }
			set
			{
				if (Nullable.Equals(m_NonPatron, value))
					return;
				m_NonPatron = value;
				OnPropertyChanged(nameof(NonPatron));
			}
		}
		private decimal? m_NonPatron;

		[QuaveNix(ShortDescription = "Box 3: Per-unit retain allocations")]
		public decimal? PerUnit
		{
			get { return m_PerUnit; }
			set
			{
				if (Nullable.Equals(m_PerUnit, value))
					return;
				m_PerUnit = value;
				OnPropertyChanged(nameof(PerUnit));
			}
		}
		private decimal? m_PerUnit;

		[QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
		public decimal? FedTax
		{
			get { return m_FedTax; }
			set
			{
				if (Nullable.Equals(m_FedTax, value))
					return;
				m_FedTax = value;
				OnPropertyChanged(nameof(FedTax));
			}
		}
		private decimal? m_FedTax;

		[QuaveNix(ShortDescription = "Box 5: Redemption of nonqualified notices and retain allocations")]
		public decimal? Redempt
		{
			get { return m_Redempt; }
			set
			{
				if (Nullable.Equals(m_Redempt, value))
					return;
				m_Redempt = value;
				OnPropertyChanged(nameof(Redempt));
			}
		}
		private decimal? m_Redempt;

		[QuaveNix(ShortDescription = "Box 6: Section 199A(g) deduction")]
		public decimal? Deduction
		{
			get { return m_Deduction; }
			set
			{
				if (Nullable.Equals(m_Deduction, value))
					return;
				m_Deduction = value;
				OnPropertyChanged(nameof(Deduction));
			}
		}
		private decimal? m_Deduction;

		[QuaveNix(ShortDescription = "Box 7: Qualified payments")]
		public decimal? QualifiedPayments
		{
			get { return m_QualifiedPayments; }
			set
			{
				if (Nullable.Equals(m_QualifiedPayments, value))
					return;
				m_QualifiedPayments = value;
				OnPropertyChanged(nameof(QualifiedPayments));
			}
		}
		private decimal? m_QualifiedPayments;

		[QuaveNix(ShortDescription = "Box 8: Section 199A(a) qual. items")]
		public decimal? QualifiedItems
		{
			get { return m_QualifiedItems; }
			set
			{
				if (Nullable.Equals(m_QualifiedItems, value))
					return;
				m_QualifiedItems = value;
				OnPropertyChanged(nameof(QualifiedItems));
			}
		}
		private decimal? m_QualifiedItems;

		[QuaveNix(ShortDescription = "Box 9: Section 199A(a) SSTB items")]
		public decimal? SSTBItems
		{
			get { return m_SSTBItems; }
			set
			{
				if (Nullable.Equals(m_SSTBItems, value))
					return;
				m_SSTBItems = value;
				OnPropertyChanged(nameof(SSTBItems));
			}
		}
		private decimal? m_SSTBItems;

		[QuaveNix(ShortDescription = "Box 10: Investment credit")]
		public decimal? InvestmentCred
		{
			get { return m_InvestmentCred; }
			set
			{
				if (Nullable.Equals(m_InvestmentCred, value))
					return;
				m_InvestmentCred = value;
				OnPropertyChanged(nameof(InvestmentCred));
			}
		}
		private decimal? m_InvestmentCred;

		[QuaveNix(ShortDescription = "Box 11: Work opportunity credit")]
		public decimal? JobCred
		{
			get { return m_JobCred; }
			set
			{
				if (Nullable.Equals(m_JobCred, value))
					return;
				m_JobCred = value;
				OnPropertyChanged(nameof(JobCred));
			}
		}
		private decimal? m_JobCred;

		[QuaveNix(ShortDescription = "Box 12: Other credits and deductions")]
		public decimal? PassThrough
		{
			get { return m_PassThrough; }
			set
			{
				if (Nullable.Equals(m_PassThrough, value))
					return;
				m_PassThrough = value;
				OnPropertyChanged(nameof(PassThrough));
			}
		}
		private decimal? m_PassThrough;

		/// <summary>
		/// Text for box 12, at most 20 characters; BeforeSave uppercases it when it appears in the
		/// change list.
		/// </summary>
		[MaxLength(20)]
		[QuaveNix(ShortDescription = "Box 12: Description of Other credits and deductions")]
		public string PassThroughDesc
		{
			get { return m_PassThroughDesc; }
			set
			{
				if (string.Equals(m_PassThroughDesc, value, StringComparison.Ordinal))
					return;
				m_PassThroughDesc = value;
				OnPropertyChanged(nameof(PassThroughDesc));
			}
		}
		private string m_PassThroughDesc;

		/// <summary>
		/// Single character, set to "N" by SetDefaultValues during construction.
		/// </summary>
		[MaxLength(1)]
		[QuaveNix(ShortDescription = "Box 13: Multiple T/B")]
		public string MultipleTB
		{
			get { return m_MultipleTB; }
			set
			{
				if (string.Equals(m_MultipleTB, value, StringComparison.Ordinal))
					return;
				m_MultipleTB = value;
				OnPropertyChanged(nameof(MultipleTB));
			}
		}
		private string m_MultipleTB;

		public Payee1099PATR()
		{
			// SetDefaultValues is overridden below, so a new payee starts with the base defaults
			// plus MultipleTB "N".
			SetDefaultValues();
		}
		public const string TableName = "1099PATRs";

		[NotMapped]
		public static new Fields Fields
		{
			get
			{
				// Item.GetFields runs on first access only, and the result is cached for this
				// type.
				if (fields == null)
					fields = Item.GetFields(typeof(Payee1099PATR));
				return fields;
			}
		}
		/// <summary>
		/// Hides the base field so this type's metadata cache stays separate from Payee's.
		/// </summary>
		protected new static Fields fields;

		public const string FileType = "1099PATR";

		//box amounts
		public static string[] GetPaymentAmountNames()
		{
			// Builds 16 labels from each property's ShortDescription; null marks slots with no
			// label, such as 5, 6 and 8.
			return new string[] {Fields[nameof(Patron)].ShortDescription,
				Fields[nameof(NonPatron)].ShortDescription,
				Fields[nameof(PerUnit)].ShortDescription,
				Fields[nameof(FedTax)].ShortDescription,
				Fields[nameof(Redempt)].ShortDescription,
				null,
				null,
				Fields[nameof(JobCred)].ShortDescription,
				null,
				Fields[nameof(PassThrough)].ShortDescription,
				null,
				null,
				null,
				null,
				null,
				null};
		}
		public decimal?[] GetPaymentAmounts()
		{
			// Fixed 16-slot order read by Get1096Values; index 3 is FedTax and index 10 holds
			// QualifiedPayments.
			return new decimal?[] { Patron, NonPatron, PerUnit, FedTax, Redempt, null
				, null
				, JobCred, null
				, PassThrough, QualifiedPayments
				, null, null, null
				, null, null};
		}

		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			var boxAmounts = GetPaymentAmounts();
			// Tax withheld is index 3 (FedTax); the gross adds indexes 0, 1, 2 and 4, so Patron
			// 50, NonPatron 10, PerUnit 5 and Redempt 5 give 70, and JobCred and PassThrough are
			// left out.
			return new Tuple<decimal?, decimal?, bool>(
				boxAmounts[3],
				Decimal.Add(new decimal?[] { boxAmounts[0], boxAmounts[1], boxAmounts[2], boxAmounts[4] }),
				false);
		}
		public Payee1099PATR CreateSecondCorrection()
		{
			// The new payee comes from Utilities.CopyPayeeForSecondCorrection, and every box plus
			// both text fields is copied onto it before anything here is cleared.
			var newFile = Utilities.CopyPayeeForSecondCorrection(this);
			newFile.Patron = Patron;						
			newFile.NonPatron = NonPatron;						
			newFile.PerUnit = PerUnit;						
			newFile.FedTax = FedTax;						
			newFile.Redempt = Redempt;						
			newFile.Deduction = Deduction;						
			newFile.QualifiedPayments = QualifiedPayments;						
			newFile.QualifiedItems = QualifiedItems;						
			newFile.SSTBItems = SSTBItems;						
			newFile.InvestmentCred = InvestmentCred;						
			newFile.JobCred = JobCred;						
			newFile.PassThrough = PassThrough;
			newFile.PassThroughDesc = PassThroughDesc;
			newFile.MultipleTB = MultipleTB;
			// Only boxes that hold a value become 0, so nulls stay null; PassThroughDesc and
			// MultipleTB are left unchanged on this payee.
			if (Patron.HasValue)
				Patron = 0;						
			if (NonPatron.HasValue)
				NonPatron = 0;						
			if (PerUnit.HasValue)
				PerUnit = 0;						
			if (FedTax.HasValue)
				FedTax = 0;						
			if (Redempt.HasValue)
				Redempt = 0;						
			if (Deduction.HasValue)
				Deduction = 0;						
			if (QualifiedPayments.HasValue)
				QualifiedPayments = 0;						
			if (QualifiedItems.HasValue)
				QualifiedItems = 0;						
			if (SSTBItems.HasValue)
				SSTBItems = 0;						
			if (InvestmentCred.HasValue)
				InvestmentCred = 0;						
			if (JobCred.HasValue)
				JobCred = 0;						
			if (PassThrough.HasValue)
				PassThrough = 0;
			return newFile;
		}

		public override void BeforeSave(IEnumerable<ChangeItem> changes)
		{
			// Base save processing runs before the uppercase step.
			base.BeforeSave(changes);
			foreach (var change in changes)
			{
				switch (change.PropertyName)
				{
					case nameof(PassThroughDesc):
						// Uppercased with the current culture; an already uppercase value leaves
						// the setter silent.
						PassThroughDesc = PassThroughDesc?.ToUpper();
						break;
				}
			}
		}
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			// Applied after the base defaults, so "N" is the value a new payee starts with.
			MultipleTB = "N";
		}

		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			// Checks Patron, NonPatron, PerUnit, FedTax, Redempt, PassThrough and JobCred,
			// yielding one result per negative value; Deduction, QualifiedPayments,
			// QualifiedItems, SSTBItems and InvestmentCred are not checked.
			if (ValueIsNegative(Patron))
				yield return new ValidationResult("Patronage dividend must be a positive amount", new[] { nameof(Payee1099PATR.Patron) });

			if (ValueIsNegative(NonPatron))
				yield return new ValidationResult("NonPatronage dividend must be a positive amount", new[] { nameof(Payee1099PATR.NonPatron) });

			if (ValueIsNegative(PerUnit))
				yield return new ValidationResult("Per unit retain allocation must be a positive amount", new[] { nameof(Payee1099PATR.PerUnit) });

			if (ValueIsNegative(FedTax))
				yield return new ValidationResult("Federal income tax withheld must be a positive amount", new[] { nameof(Payee1099PATR.FedTax) });

			if (ValueIsNegative(Redempt))
				yield return new ValidationResult("Redemption... must be a positive amount", new[] { nameof(Payee1099PATR.Redempt) });

			if (ValueIsNegative(PassThrough))
				yield return new ValidationResult("Pass through credits must be a positive amount", new[] { nameof(Payee1099PATR.PassThrough) });

			if (ValueIsNegative(JobCred))
				yield return new ValidationResult("Work opportunity credit must be a positive amount", new[] { nameof(Payee1099PATR.JobCred) });
		}
	}
}
