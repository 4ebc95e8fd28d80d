/*
 * Models one 1099-S payee record stored in the "1099Ss" table. It adds the closing date, gross
 * proceeds, property address, two yes/no flags and the buyer's share of real estate tax to the
 * base Payee. Each setter returns early on an unchanged value and otherwise raises
 * PropertyChanged. The two flags are stored through private column-mapped properties after
 * ConvertValueToYesNo normalises them. The amounts are exposed as an 18-slot array that lines up
 * with GetPaymentAmountNames, as coded Amount items, and as a 1096 tuple; Copy,
 * CreateSecondCorrection, MatchesExactly and Validate2 all work on the same six form fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using QuaveNix.Printing;

namespace QuaveNix.Data
{
    [Serializable]
    [Table("1099Ss")]
    public class Payee1099S : Payee, IFIRESystemPayee<Payee1099S>
    {
        public const string TableName = "1099Ss";

        public const string FileType = "1099S";

        /// <summary>
        /// Per-type cache of field metadata, shared by every instance and filled on first read of
        /// Fields.
        /// </summary>
        protected static Fields fields;

        [QuaveNix(ShortDescription = "Box 1: Date of closing")]
        public DateTime? CloseDate
        {
            get
            {
                return this.closeDate;
            }
            set
            {
                // Nullable.Equals treats two nulls as equal and null versus a date as unequal, so
                // re-assigning the same value raises no notification.
                if (Nullable.Equals<DateTime>(this.closeDate, value))
                {
                    return;
                }
                this.closeDate = value;
                this.OnPropertyChanged("CloseDate");
            }
        }

        private DateTime? closeDate;

        [QuaveNix(ShortDescription = "Box 2: Gross proceeds")]
        public decimal? GProceeds
        {
            get
            {
                return this.gProceeds;
            }
            set
            {
                if (Nullable.Equals<decimal>(this.gProceeds, value))
                {
                    return;
                }
                this.gProceeds = value;
                this.OnPropertyChanged("GProceeds");
            }
        }

        private decimal? gProceeds;

        [MaxLength(100)]
        [QuaveNix(ShortDescription = "Box 3: Address or legal description")]
        public string PropAddress
        {
            get
            {
                return this.propAddress;
            }
            set
            {
                // The ordinal comparison is case-sensitive, so changing only the letter case still
                // counts as a change and notifies.
                if (string.Equals(this.propAddress, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                this.propAddress = value;
                this.OnPropertyChanged("PropAddress");
            }
        }

        private string propAddress;

        [MaxLength(1)]
        [Column("PST")]
        private string _PST
        {
            get
            {
                return this.pst;
            }
            set
            {
                if (string.Equals(this.pst, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                this.pst = value;
                // Both names are raised so bindings to either the public or the column property
                // refresh.
                this.OnPropertyChanged("PST");
                this.OnPropertyChanged("_PST");
            }
        }

        private string pst;

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 4: Transferor received or will receive property or services as part of the consideration (if checked)")]
        public string PST
        {
            get
            {
                return this._PST;
            }
            set
            {
                // The raw incoming value is compared with the stored normalised one. If they
                // differ, the converted value is written, and that write can still be skipped by
                // _PST when it converts to what is already stored.
                if (string.Equals(this.PST, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                this._PST = Payee1099S.ConvertValueToYesNo(value);
                this.OnPropertyChanged("PST");
            }
        }

        [MaxLength(1)]
        [Column("ForeignTransferor")]
        private string _ForeignTransferor
        {
            get
            {
                return this.foreignTransferor;
            }
            set
            {
                if (string.Equals(this.foreignTransferor, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                this.foreignTransferor = value;
                this.OnPropertyChanged("ForeignTransferor");
                this.OnPropertyChanged("_ForeignTransferor");
            }
        }

        private string foreignTransferor;

        [QuaveNix(ShortDescription = "Box 5: Transferor is a foreign person (nonresident alien, foreign partnership, foreign estate, or foreign trust)")]
        [NotMapped]
        public string ForeignTransferor
        {
            get
            {
                return this._ForeignTransferor;
            }
            set
            {
                if (string.Equals(this.ForeignTransferor, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                this._ForeignTransferor = Payee1099S.ConvertValueToYesNo(value);
                this.OnPropertyChanged("ForeignTransferor");
            }
        }

        [QuaveNix(ShortDescription = "Box 6: Buyer's part of real estate tax")]
        public decimal? Buyers
        {
            get
            {
                return this.buyers;
            }
            set
            {
                if (Nullable.Equals<decimal>(this.buyers, value))
                {
                    return;
                }
                this.buyers = value;
                this.OnPropertyChanged("Buyers");
            }
        }

        private decimal? buyers;

        /// <summary>
        /// New records get both flags set to "N" through SetDefaultValues before any caller assigns
        /// values.
        /// </summary>
        public Payee1099S()
        {
            this.SetDefaultValues();
        }


        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (Payee1099S.fields == null)
                {
                    Payee1099S.fields = Item.GetFields(typeof(Payee1099S));
                }
                return Payee1099S.fields;
            }
        }

        /// <summary>
        /// Returns 18 label slots that are parallel to GetPaymentAmounts. Index 1 is gross proceeds
        /// and index 4 is the buyer's tax share, and every other slot is null.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            Fields fields = Payee1099S.Fields;
            return new string[]
            {
                null,
                fields["GProceeds"].ShortDescription,
                null,
                null,
                fields["Buyers"].ShortDescription,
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


        /// <summary>
        /// Lazily yields the two reportable amounts with codes "A" and "B"; a value may be null
        /// when the box is empty.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            Fields fields = Payee1099S.Fields;
            yield return new Amount("GProceeds", fields["GProceeds"].ShortDescription, this.GProceeds, "A");
            yield return new Amount("Buyers", fields["Buyers"].ShortDescription, this.Buyers, "B");
            yield break;
        }


        /// <summary>
        /// Same 18-slot layout as GetPaymentAmountNames, so a label and its value share an index.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[]
            {
                null,
                this.GProceeds,
                null,
                null,
                this.Buyers,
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

        /// <summary>
        /// The first item is always 0 and the third is always false. The second is slot 1 alone, so
        /// the buyer's share is left out; for example, proceeds of 250000 and buyers 1200 give (0,
        /// 250000, false), and null proceeds give a null second item.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            decimal?[] paymentAmounts = this.GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(0m, paymentAmounts[1], false);
        }


        /// <summary>
        /// Builds a corrected record from the base Copy&lt;T&gt; result. Corrected is set to "Y",
        /// the date, flags and address are reassigned, and each amount present on the source is set
        /// to 0. For example, GProceeds 300000 becomes 0, while a null Buyers is not assigned here.
        /// </summary>
        public Payee1099S CreateSecondCorrection()
        {
            Payee1099S payee = this.Copy<Payee1099S>();
            payee.Corrected = "Y";
            payee.CloseDate = this.CloseDate;
            if (this.GProceeds != null)
            {
                payee.GProceeds = 0m;
            }
            
            payee.PST = this.PST;
            payee.ForeignTransferor = this.ForeignTransferor;
            if (this.Buyers != null)
            {
                payee.Buyers = 0m;
            }

            payee.PropAddress = this.PropAddress;
            return payee;
        }

        /// <summary>
        /// The base hook runs first, then PropAddress is upper-cased only when the change list
        /// names it. A null address stays null.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (ChangeItem changeItem in Changes)
            {
                if (changeItem.PropertyName == "PropAddress")
                {
                    this.PropAddress = ((this.PropAddress != null) ? this.PropAddress.ToUpper() : null);
                }
            }
        }

        /// <summary>
        /// The flags are set through the public setters so they pass through ConvertValueToYesNo.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            this.PST = "N";
            this.ForeignTransferor = "N";
        }


        /// <summary>
        /// Exact match requires the same type and a non-blank, case-sensitive equal Tin. Name is
        /// compared ordinal ignore-case and the other text fields current-culture ignore-case. A
        /// blank value on both sides counts as equal, so a null Zip matches "  ".
        /// </summary>
        public override bool MatchesExactly<T>(T payee)
        {
            Payee1099S r = payee as Payee1099S;
            if (r != null && !string.IsNullOrWhiteSpace(this.Tin) && this.Tin == r.Tin && ((string.IsNullOrWhiteSpace(this.Name) && string.IsNullOrWhiteSpace(r.Name)) || string.Equals(this.Name, r.Name, StringComparison.OrdinalIgnoreCase)) && ((string.IsNullOrWhiteSpace(this.Name2) && string.IsNullOrWhiteSpace(r.Name2)) || string.Equals(this.Name2, r.Name2, StringComparison.CurrentCultureIgnoreCase)) && ((string.IsNullOrWhiteSpace(this.Address) && string.IsNullOrWhiteSpace(r.Address)) || string.Equals(this.Address, r.Address, StringComparison.CurrentCultureIgnoreCase)) && ((string.IsNullOrWhiteSpace(this.City) && string.IsNullOrWhiteSpace(r.City)) || string.Equals(this.City, r.City, StringComparison.CurrentCultureIgnoreCase)) && ((string.IsNullOrWhiteSpace(this.State) && string.IsNullOrWhiteSpace(r.State)) || string.Equals(this.State, r.State, StringComparison.CurrentCultureIgnoreCase)) && ((string.IsNullOrWhiteSpace(this.Zip) && string.IsNullOrWhiteSpace(r.Zip)) || string.Equals(this.Zip, r.Zip, StringComparison.CurrentCultureIgnoreCase)) && ((string.IsNullOrWhiteSpace(this.PropAddress) && string.IsNullOrWhiteSpace(r.PropAddress)) || string.Equals(this.PropAddress, r.PropAddress, StringComparison.CurrentCultureIgnoreCase)))
            {
                DateTime? closeDate = this.CloseDate;
                DateTime? closeDate2 = r.CloseDate;
                // HasValue equality is checked so that a null date does not match a set one, even
                // though GetValueOrDefault alone would compare them as equal defaults.
                if ((closeDate.HasValue == closeDate2.HasValue) && (!closeDate.HasValue || closeDate.GetValueOrDefault() == closeDate2.GetValueOrDefault()))
                {
                    decimal? gproceeds = this.GProceeds;
                    decimal? gproceeds2 = r.GProceeds;
                    // Both the value and the null-ness must agree, so null proceeds do not match
                    // 0m. The flags are compared exactly after normalisation.
                    if (gproceeds.GetValueOrDefault() == gproceeds2.GetValueOrDefault() && (gproceeds != null) == (gproceeds2 != null) && this.PST == r.PST && this.ForeignTransferor == r.ForeignTransferor)
                    {
                        // The two locals are reused for Buyers with their roles swapped; the
                        // comparison is symmetric, so the order does not matter.
                        gproceeds2 = this.Buyers;
                        gproceeds = r.Buyers;
                        if (gproceeds2.GetValueOrDefault() == gproceeds.GetValueOrDefault() && (gproceeds2 != null) == (gproceeds != null))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the record named by ParentId in Context.Payee1099Ss each time it is read. It
        /// returns null when ParentId is blank or no row matches.
        /// </summary>
        [NotMapped]
        public virtual Payee1099S Parent
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.ParentId))
                {
                    return this.Context.Payee1099Ss.FirstOrDefault((Payee1099S p) => p.Id == this.ParentId);
                }
                return null;
            }
        }

        /// <summary>
        /// Unlike CreateSecondCorrection, this keeps the amounts and does not touch Corrected; the
        /// six form fields are reassigned after the base copy.
        /// </summary>
        public Payee1099S Copy()
        {
            Payee1099S payee = this.Copy<Payee1099S>();
            payee.CloseDate = this.CloseDate;
            payee.GProceeds = this.GProceeds;
            payee.PST = this.PST;
            payee.ForeignTransferor = this.ForeignTransferor;
            payee.Buyers = this.Buyers;
            payee.PropAddress = this.PropAddress;
            return payee;
        }


        /// <summary>
        /// Each rule is checked on its own, so one record can yield several results, each tied to
        /// the member it names.
        /// </summary>
        public override IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate2(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            if (!this.CloseDate.HasValue)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Date of closing must be a valid date", new string[]
                {
                    "CloseDate"
                });
            }
            if (Payee.ValueIsNegative(this.GProceeds))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Gross proceeds must be a positive amount", new string[]
                {
                    "GProceeds"
                });
            }
            if (Payee.ValueIsNegative(this.Buyers))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Buyers part of tax must be a positive amount", new string[]
                {
                    "Buyers"
                });
            }
            if (string.IsNullOrWhiteSpace(this.PropAddress))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Property address is required", new string[]
                {
                    "PropAddress"
                });
            }
            // A non-blank efile description is surfaced as an error against EfileStatus.
            if (!string.IsNullOrWhiteSpace(this.EfileDescription))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult(this.EfileDescription, new string[]
                {
                    "EfileStatus"
                });
            }
            // In IRIS mode, any record whose Corrected is not "N" (null included) and is not yet
            // "Filed" is rejected unless its Parent exists and reports InterfaceIdIsIris. The "!=
            // true" treats a missing parent as not IRIS.
            if (Globals.ValidateForIRIS && this.Corrected != "N" && this.EfileStatus != "Filed" && this.Parent?.InterfaceIdIsIris != true)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new string[]
                {
                    "Corrected"
                });
            }
            yield break;
        }
    }
}
