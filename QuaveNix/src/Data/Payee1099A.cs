/*
 * Represents one 1099-A payee record: the box values for a lender's acquisition or abandonment of
 * secured property, stored through setters that skip unchanged values and raise property-change
 * notifications. Box 5 is persisted through a private column-mapped property, while its public
 * counterpart normalizes input with ConvertValueToYesNo. For the FIRE layout, amounts are exposed
 * as 18-slot arrays in which only boxes 2 and 4 are filled, with labels read from a lazily cached
 * Fields table. Copy and correction helpers clone the record, and Validate2 enforces the
 * description and IRIS correction rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using QuaveNix.Printing;

namespace QuaveNix.Data
{

    [Serializable]
	[Table(Payee1099A.TableName)]
	public class Payee1099A : Payee, IFIRESystemPayee<Payee1099A> {

		public new const string TableName = "1099As";
		public new const string FileType = "1099A";

		private DateTime? _ADate;
		private decimal? _DOut;
		private decimal? _FMV;
		private string _thisLiab;
		private string _Description;

		#region INotifyPropertyChanged properties

		[QuaveNix(ShortDescription = "Box 1: Date of lenders aquisition of knowledge of abandonment")]
		public DateTime? ADate
		{
			get => _ADate;
			set
			{
				if (_ADate == value) return;

				_ADate = value;
				OnPropertyChanged("ADate");
			}
		}

		[QuaveNix(ShortDescription = "Box 2: Balance of principal outstanding")]
		public decimal? DOut
		{
			get => _DOut;
			set
			{
				if (_DOut == value) return;

				_DOut = value;
				OnPropertyChanged("DOut");
			}
		}

		[QuaveNix(ShortDescription = "Box 4: Fair market value")]
		[Column("Fmv")]
		public decimal? FMV
		{
			get => _FMV;
			set
			{
				if (_FMV == value) return;

				_FMV = value;
				OnPropertyChanged("FMV");
			}
		}

		/// <summary>
		/// Only this private property is mapped to the Liab column, because the public Liab is
		/// NotMapped; it raises both names so bindings to either one refresh.
		/// </summary>
		[Column("Liab"), MaxLength(1)]
		private string _Liab
		{
			get => _thisLiab;
			set
			{
				if (_thisLiab == value) return;

				_thisLiab = value;
				OnPropertyChanged("Liab");
				OnPropertyChanged("_Liab");
			}
		}

		/// <summary>
		/// Y=Yes
		/// N=No
		/// </summary>
		[NotMapped]
		[QuaveNix(ShortDescription = "Box 5: Was borrower personally liable for repayment of the debt")]
		public string Liab
		{
			get => _Liab;
			set
			{
				// The raw incoming value is compared with the stored, already converted value, so
				// input that differs only in form still reaches the conversion.
				if (Liab == value) return;

				// Writing through _Liab already raises Liab and _Liab, so the following call
				// notifies Liab a second time.
				_Liab = ConvertValueToYesNo(value);
				OnPropertyChanged("Liab");
			}
		}

		[QuaveNix(ShortDescription = "Box 6: Description of property")]
		[MaxLength(100)]
		public string Description
		{
			get => _Description;
			set
			{
				if (_Description == value) return;

				_Description = value;
				OnPropertyChanged("Description");
			}
		}

		#endregion INotifyPropertyChanged properties

		#region Constructor

		public Payee1099A()
		{
			SetDefaultValues();
		}

		#endregion Constructor

		#region Fields

		[NotMapped]
		public static Fields Fields
		{
			get
			{
				// Built by GetFields on first access and then reused by every instance through the
				// static field.
				if (fields == null)
					fields = GetFields(typeof(Payee1099A));

				return fields;
			}
		}

		protected static Fields fields;

		#endregion Fields

		#region FIRE File Layout

		public static string[] GetPaymentAmountNames()
		{
			// Index 0 is box 1, so the 18 slots line up with GetPaymentAmounts; for example, index
			// 1 carries the box 2 label and index 3 the box 4 label.
			return new[]
			{
				null, // 1
				Fields["DOut"].ShortDescription, // 2
				null, // 3
				Fields["FMV"].ShortDescription, // 4
				null, // 5
				null, // 6
				null, // 7
				null, // 8
				null, // 9
				null, // 10
				null, // 11
				null, // 12
				null, // 13
				null, // 14
				null, // 15
				null, // 16
				null, // 17
				null  // 18
			};
		}

		/// <returns>returns a collection of decimal? values for each of the payment boxes</returns>
		public decimal?[] GetPaymentAmounts()
		{
			return new decimal?[]
			{
				null, // 1
				DOut, // 2
				null, // 3
				FMV, // 4 
				null, // 5
				null, // 6
				null, // 7
				null, // 8
				null, // 9
				null, // 10
				null, // 11
				null, // 12
				null, // 13
				null, // 14
				null, // 15
				null, // 16
				null, // 17
				null  // 18
			};
		}

		public override IEnumerable<Amount> GetAmounts()
		{
			// The codes A and B pair the box 2 and box 4 amounts in the order they are yielded.
			yield return new Amount("DOut", Fields["DOut"].ShortDescription, DOut, "A");
			yield return new Amount("FMV", Fields["FMV"].ShortDescription, FMV, "B");
		}


		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			var paymentAmounts = GetPaymentAmounts();
			var amount1 = 0m;
			var amount2 = 0m;

			return new Tuple<decimal?, decimal?, bool>(amount1, amount2, false);
		}

		public Payee1099A CreateSecondCorrection()
		{
			// Amounts that had a value are set to zero and null ones stay null, so DOut 5000 with
			// FMV null becomes DOut 0 with FMV null; the descriptive fields are carried over
			// unchanged.
			var newRecord = Copy<Payee1099A>();

			newRecord.Corrected = "Y";
			newRecord.ADate = ADate;
			if (DOut.HasValue)
				newRecord.DOut = 0;
			if (FMV.HasValue)
				newRecord.FMV = 0;
			newRecord.Liab = Liab;
			newRecord.Description = Description;

			return newRecord;
		}
		#endregion FIRE File Layout

		#region Misc

		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			base.BeforeSave(Changes);

			foreach (var change in Changes)
			{
				if (change.PropertyName == "Description")
					Description = Description?.ToUpper();
			}
		}

		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			// The default goes through the public setter, so it passes the same Yes/No conversion
			// as user input.
			Liab = "N";
		}

		#endregion Misc

		#region EF Properties

		[NotMapped]
		public virtual Payee1099A Parent
		{
			get
			{
				// Each access runs a new query on Context; the result is null when ParentId is
				// blank or no record matches.
				if (!string.IsNullOrWhiteSpace(ParentId))
				{
					return Context.Payee1099As
						.FirstOrDefault(p => p.Id == ParentId);
				}

				return (Payee1099A)null;
			}
		}

		#endregion EF Properties

		public Payee1099A Copy()
		{
			// The base Copy<T> runs first, and the five box values are then copied explicitly.
			var copy = Copy<Payee1099A>();

			copy.ADate = ADate;
			copy.DOut = DOut;
			copy.FMV = FMV;
			copy.Liab = Liab;
			copy.Description = Description;

			return copy;
		}

		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if (string.IsNullOrWhiteSpace(Description))
				yield return new ValidationResult("Description is required", new[] { "Description" });

			if (!string.IsNullOrWhiteSpace(EfileDescription))
				yield return new ValidationResult(EfileDescription, new[] { "EfileStatus" });

			// When validating for IRIS, an unfiled correction is rejected unless its parent exists
			// and was filed through IRIS; a missing parent makes the null-conditional test yield
			// null, which is not true, so the error is raised.
			if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed" && Parent?.InterfaceIdIsIris != true)
			{
				yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new[] { "Corrected" });
			}
		}
	}
}
