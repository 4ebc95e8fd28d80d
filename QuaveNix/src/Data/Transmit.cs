/*
 * Defines a change-notifying entity for one row of the "Transmit" table, holding business and
 * transmitter contact details, control codes and filing choices as string columns. Each column
 * property compares the incoming value with its backing field and calls the inherited
 * OnPropertyChanged only when the value differs. The transmitter EIN is stored without dashes in a
 * private mapped property, and a public unmapped property shows it with a dash after the second
 * character. Validate picks its rules from the value of WhatToFile. The IDataErrorInfo members
 * rerun Validate on every read and join the messages for one column, or for all columns.
 * BeforeSave trims and uppercases the changed fields before they are written, and the nested
 * classes supply the preparer and filing codes that the rules compare against.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Windows;

namespace QuaveNix.Data
{
    /// <summary>
    /// Serves as both a data-annotated entity and a validating view model: the same instance
    /// carries the column rules, the cross-field rules in Validate, and the per-column error text
    /// through IDataErrorInfo.
    /// </summary>
    [Table( "Transmit" )]
    public class Transmit : Item, IValidatableObject, IDataErrorInfo
    {
        /// <summary>
        /// The database assigns the key on insert, so a new instance keeps the int default of 0
        /// until it is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated( DatabaseGeneratedOption.Identity )]
        public int RecordNumber
        {
            get => _mRecordNumber;
            set
            {
                // Returning early on an equal value means assigning the same number again raises
                // no notification.
                if ( _mRecordNumber == value ) return;
                _mRecordNumber = value;
                OnPropertyChanged();
            }
        }

        #region Columns

        [MaxLength( 80 )]
        public string Company
        {
            get => _mCompany;
            set
            {
                // The ordinal comparison makes a change in letter case alone, such as "acme" to
                // "ACME", count as a change and raise a notification, while two nulls compare
                // equal and raise none. Every string column below uses the same pattern.
                if ( string.Equals( _mCompany, value, StringComparison.Ordinal ) ) return;
                _mCompany = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 100 )]
        public string FileTo
        {
            get => _mFileTo;
            set
            {
                if ( string.Equals( _mFileTo, value, StringComparison.Ordinal ) ) return;
                _mFileTo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Single-character columns like this one hold short flags or codes; the constructor sets
        /// several of them to "N", and Validate compares ForeignCorp with "Y".
        /// </summary>
        [MaxLength( 1 )]
        public string FilingType
        {
            get => _mFilingType;
            set
            {
                if ( string.Equals( _mFilingType, value, StringComparison.Ordinal ) ) return;
                _mFilingType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validate compares this value, ignoring case, with the WhatToFiles constants to decide
        /// which control codes and IDs are required; the longest constant has 16 characters and
        /// fits the 20-character limit.
        /// </summary>
        [MaxLength( 20 )]
        public string WhatToFile
        {
            get => _mWhatToFile;
            set
            {
                if ( string.Equals( _mWhatToFile, value, StringComparison.Ordinal ) ) return;
                _mWhatToFile = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validate requires this value to be non-blank, but its content is not checked.
        /// </summary>
        [MaxLength( 20 )]
        public string YearToFile
        {
            get => _mYearToFile;
            set
            {
                if ( string.Equals( _mYearToFile, value, StringComparison.Ordinal ) ) return;
                _mYearToFile = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor starts this flag at "N".
        /// </summary>
        [MaxLength( 1 )]
        public string BusinessSameAsPayer
        {
            get => _mBusinessSameAsPayer;
            set
            {
                if ( string.Equals( _mBusinessSameAsPayer, value, StringComparison.Ordinal ) ) return;
                _mBusinessSameAsPayer = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 40 )]
        public string BusinessContact
        {
            get => _mBusinessContact;
            set
            {
                if ( string.Equals( _mBusinessContact, value, StringComparison.Ordinal ) ) return;
                _mBusinessContact = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 50 )]
        public string BusinessEmail
        {
            get => _mBusinessEmail;
            set
            {
                if ( string.Equals( _mBusinessEmail, value, StringComparison.Ordinal ) ) return;
                _mBusinessEmail = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 40 )]
        public string Address
        {
            get => _mAddress;
            set
            {
                if ( string.Equals( _mAddress, value, StringComparison.Ordinal ) ) return;
                _mAddress = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 30 )]
        public string City
        {
            get => _mCity;
            set
            {
                if ( string.Equals( _mCity, value, StringComparison.Ordinal ) ) return;
                _mCity = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 2 )]
        public string State
        {
            get => _mState;
            set
            {
                if ( string.Equals( _mState, value, StringComparison.Ordinal ) ) return;
                _mState = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 10 )]
        public string Zip
        {
            get => _mZip;
            set
            {
                if ( string.Equals( _mZip, value, StringComparison.Ordinal ) ) return;
                _mZip = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 20 )]
        public string BusinessPhone
        {
            get => _mBusinessPhone;
            set
            {
                if ( string.Equals( _mBusinessPhone, value, StringComparison.Ordinal ) ) return;
                _mBusinessPhone = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 10 )]
        public string BusinessPhoneExt
        {
            get => _mBusinessPhoneExt;
            set
            {
                if ( string.Equals( _mBusinessPhoneExt, value, StringComparison.Ordinal ) ) return;
                _mBusinessPhoneExt = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor starts this at an empty string rather than null.
        /// </summary>
        [MaxLength( 50 )]
        public string BusinessCountryCode
        {
            get => _mBusinessCountryCode;
            set
            {
                if ( string.Equals( _mBusinessCountryCode, value, StringComparison.Ordinal ) ) return;
                _mBusinessCountryCode = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 1 )]
        public string TransmitterSameAsPayer
        {
            get => _mTransmitterSameAsPayer;
            set
            {
                if ( string.Equals( _mTransmitterSameAsPayer, value, StringComparison.Ordinal ) ) return;
                _mTransmitterSameAsPayer = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 40 )]
        public string TransmitterContact
        {
            get => _mTransmitterContact;
            set
            {
                if ( string.Equals( _mTransmitterContact, value, StringComparison.Ordinal ) ) return;
                _mTransmitterContact = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 40 )]
        public string Transmitter1
        {
            get => _mTransmitter1;
            set
            {
                if ( string.Equals( _mTransmitter1, value, StringComparison.Ordinal ) ) return;
                _mTransmitter1 = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 40 )]
        public string Transmitter2
        {
            get => _mTransmitter2;
            set
            {
                if ( string.Equals( _mTransmitter2, value, StringComparison.Ordinal ) ) return;
                _mTransmitter2 = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 40 )]
        public string TransmitterAddress
        {
            get => _mTransmitterAddress;
            set
            {
                if ( string.Equals( _mTransmitterAddress, value, StringComparison.Ordinal ) ) return;
                _mTransmitterAddress = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 30 )]
        public string TransmitterCity
        {
            get => _mTransmitterCity;
            set
            {
                if ( string.Equals( _mTransmitterCity, value, StringComparison.Ordinal ) ) return;
                _mTransmitterCity = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 2 )]
        public string TransmitterState
        {
            get => _mTransmitterState;
            set
            {
                if ( string.Equals( _mTransmitterState, value, StringComparison.Ordinal ) ) return;
                _mTransmitterState = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 10 )]
        public string TransmitterZip
        {
            get => _mTransmitterZip;
            set
            {
                if ( string.Equals( _mTransmitterZip, value, StringComparison.Ordinal ) ) return;
                _mTransmitterZip = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 50 )]
        public string TransmitterCountryCode
        {
            get => _mTransmitterCountryCode;
            set
            {
                if ( string.Equals( _mTransmitterCountryCode, value, StringComparison.Ordinal ) ) return;
                _mTransmitterCountryCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This private property is the one mapped to the TransmitterEIN column, and it holds the
        /// value with its dashes removed, so the 12-character limit applies to the stripped form.
        /// </summary>
        [Column( "TransmitterEIN" )]
        [MaxLength( 12 )]
        private string _TransmitterEin
        {
            get => _mTransmitterEIN;
            set
            {
                if ( string.Equals( _mTransmitterEIN, value, StringComparison.Ordinal ) ) return;
                _mTransmitterEIN = value;
                // Raising the notification for the public formatted name as well as this one lets
                // bindings to TransmitterEin refresh whenever the stored digits change.
                OnPropertyChanged( nameof( TransmitterEin ) );
                OnPropertyChanged( "_TransmitterEin" );
            }
        }

        [NotMapped]
        public string TransmitterEin
        {
            get
            {
                // Null, empty, one-character and two-character values are returned unchanged,
                // because there is no third character to place a dash before.
                if ( string.IsNullOrEmpty( _TransmitterEin ) || _TransmitterEin.Length < 3 )
                    return _TransmitterEin;
                // A dash is inserted after the first two characters, so a stored "123456789" reads
                // as "12-3456789". The stored value has no dashes, so the result has exactly one.
                return _TransmitterEin.Substring( 0, 2 ) + "-" + _TransmitterEin.Substring( 2 );
            }
            set
            {
                // The comparison is against the formatted value. Setting "12-3456789" while
                // "123456789" is stored is therefore a no-op. Setting "123456789" passes this
                // check, because "12-3456789" differs from it, but the private setter then finds
                // the same digits and stays silent, so only the notification on the next lines is
                // raised.
                if ( string.Equals( TransmitterEin, value, StringComparison.Ordinal ) ) return;
                // Every dash is stripped, not only the one after the second character, so "1-2-3"
                // is stored as "123". A null value stays null.
                _TransmitterEin = value?.Replace( "-", "" );
                OnPropertyChanged();
            }
        }

        [MaxLength( 20 )]
        public string Phone
        {
            get => _mPhone;
            set
            {
                if ( string.Equals( _mPhone, value, StringComparison.Ordinal ) ) return;
                _mPhone = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 10 )]
        public string PhoneExt
        {
            get => _mPhoneExt;
            set
            {
                if ( string.Equals( _mPhoneExt, value, StringComparison.Ordinal ) ) return;
                _mPhoneExt = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 20 )]
        public string Fax
        {
            get => _mFax;
            set
            {
                if ( string.Equals( _mFax, value, StringComparison.Ordinal ) ) return;
                _mFax = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 50 )]
        public string TransmitterEmail
        {
            get => _mTransmitterEmail;
            set
            {
                if ( string.Equals( _mTransmitterEmail, value, StringComparison.Ordinal ) ) return;
                _mTransmitterEmail = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only the exact value "Y" lets Validate skip the city, state and zip requirements; "y",
        /// null or blank still require them. The constructor starts this at "N".
        /// </summary>
        [MaxLength( 1 )]
        public string ForeignCorp
        {
            get => _mForeignCorp;
            set
            {
                if ( string.Equals( _mForeignCorp, value, StringComparison.Ordinal ) ) return;
                _mForeignCorp = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor starts this flag at "N".
        /// </summary>
        [MaxLength( 1 )]
        public string LastFilingYear
        {
            get => _mLastFilingYear;
            set
            {
                if ( string.Equals( _mLastFilingYear, value, StringComparison.Ordinal ) ) return;
                _mLastFilingYear = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 1 )]
        public string RecipientStmtExt
        {
            get => _mRecipientStmtExt;
            set
            {
                if ( string.Equals( _mRecipientStmtExt, value, StringComparison.Ordinal ) ) return;
                _mRecipientStmtExt = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// For 1099 filings Validate rejects a blank value or one shorter than 5 characters, and
        /// the 5-character limit means only exactly 5 passes. BeforeSave trims and uppercases it.
        /// </summary>
        [MaxLength( 5 )]
        public string TCC
        {
            get => _mTCC;
            set
            {
                if ( string.Equals( _mTCC, value, StringComparison.Ordinal ) ) return;
                _mTCC = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// For 1042-S filings Validate only checks that this is not blank; its length is not tested
        /// there.
        /// </summary>
        [MaxLength( 5 )]
        public string TCC1042S
        {
            get => _mTCC1042S;
            set
            {
                if ( string.Equals( _mTCC1042S, value, StringComparison.Ordinal ) ) return;
                _mTCC1042S = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validate requires this value to be non-blank for W-2 filings and for W-2 state filings.
        /// </summary>
        [MaxLength( 17 )]
        public string PIN
        {
            get => _mPIN;
            set
            {
                if ( string.Equals( _mPIN, value, StringComparison.Ordinal ) ) return;
                _mPIN = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 20 )]
        public string Resubmittal
        {
            get => _mResubmittal;
            set
            {
                if ( string.Equals( _mResubmittal, value, StringComparison.Ordinal ) ) return;
                _mResubmittal = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 1 )]
        public string NotificationCode
        {
            get => _mNotificationCode;
            set
            {
                if ( string.Equals( _mNotificationCode, value, StringComparison.Ordinal ) ) return;
                _mNotificationCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validate requires this for W-2 filings. The PreparerCodes constants are single letters,
        /// which fit the 1-character limit.
        /// </summary>
        [MaxLength( 1 )]
        public string PreparerCode
        {
            get => _mPreparerCode;
            set
            {
                if ( string.Equals( _mPreparerCode, value, StringComparison.Ordinal ) ) return;
                _mPreparerCode = value;
                OnPropertyChanged();
            }
        }

        [MaxLength( 2 )]
        public string StateFiling
        {
            get => _mStateFiling;
            set
            {
                if ( string.Equals( _mStateFiling, value, StringComparison.Ordinal ) ) return;
                _mStateFiling = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// How the 1099, 1042-S or W-2 file goes out: MAG_FIRE, IRS_IRIS, IRS_PORTAL, SSA_EWRWS, or
        /// blank for a manual upload.
        /// </summary>
        [MaxLength( 20 )]
        public string Interface
        {
            get => _mInterface;
            set
            {
                if ( string.Equals( _mInterface, value, StringComparison.Ordinal ) ) return;
                _mInterface = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// How the 1095 file goes out: MAG_AIR, IRS_AIR_UI or IRS_AIR_A2A.
        /// </summary>
        [MaxLength( 20 )]
        public string Interface1095
        {
            get => _mInterface1095;
            set
            {
                if ( string.Equals( _mInterface1095, value, StringComparison.Ordinal ) ) return;
                _mInterface1095 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validate applies no rule to this code.
        /// </summary>
        [MaxLength( 5 )]
        public string TCC1095
        {
            get => _mTCC1095;
            set
            {
                if ( string.Equals( _mTCC1095, value, StringComparison.Ordinal ) ) return;
                _mTCC1095 = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Results are produced lazily by an iterator, so each caller that enumerates it reruns
        /// every check against the current property values. Each result names exactly one member,
        /// which the indexer uses to filter. A null or unrecognized WhatToFile matches none of the
        /// three filing blocks, so only the general checks apply. Because the constants are
        /// distinct, at most one filing block can match.
        /// </summary>
        public IEnumerable<ValidationResult> Validate( ValidationContext validationContext )
        {
            // The check receives the formatted value with its dash, as TransmitterEin returns it,
            // not the stored digits.
            if ( !Utilities.ValidateTin( TransmitterEin ) )
                yield return new ValidationResult( "Tax ID Number (Tax Number) may be invalid.  Please check your records.  Leave blank if missing.",
                    new[] { nameof( TransmitterEin ) } );
            // The comparison ignores case under the current culture, so a stored "filing1099state"
            // still turns on the TCC rule.
            if ( string.Equals( WhatToFile, WhatToFiles.Filing1099, StringComparison.CurrentCultureIgnoreCase ) ||
                string.Equals( WhatToFile, WhatToFiles.Filing1099State, StringComparison.CurrentCultureIgnoreCase ) )
            {
                // IsNullOrWhiteSpace is evaluated first, so Length is never read on null. A
                // 4-character value such as "AB12" fails the length test and yields the message.
                if ( string.IsNullOrWhiteSpace( TCC ) || TCC.Length < 5 )
                    yield return new ValidationResult( "Transmitter Control Code (TCC) must be 5 alpha/numeric characters.", new[] { nameof( TCC ) } );
            }

            // W-2 filings need a user ID and a preparer code instead of a TCC.
            if ( string.Equals( WhatToFile, WhatToFiles.FilingW2, StringComparison.CurrentCultureIgnoreCase ) ||
                string.Equals( WhatToFile, WhatToFiles.FilingW2State, StringComparison.CurrentCultureIgnoreCase ) )
            {
                if ( string.IsNullOrWhiteSpace( PIN ) )
                    yield return new ValidationResult( "User ID is required", new[] { nameof( PIN ) } );
                if ( string.IsNullOrWhiteSpace( PreparerCode ) )
                    yield return new ValidationResult( "Preparer Code is required", new[] { nameof( PreparerCode ) } );
            }

            if ( string.Equals( WhatToFile, WhatToFiles.Filing1042S, StringComparison.CurrentCultureIgnoreCase ) ||
                string.Equals( WhatToFile, WhatToFiles.Filing1042SState, StringComparison.CurrentCultureIgnoreCase ) )
            {
                if ( string.IsNullOrWhiteSpace( TCC1042S ) )
                    yield return new ValidationResult( "Transmitter Control Code (TCC) must be 5 alpha/numeric characters.",
                        new[] { nameof( TCC1042S ) } );
            }

            // The rules from here to the end apply to every record, whatever WhatToFile holds.
            if ( string.IsNullOrWhiteSpace( Transmitter1 ) )
                yield return new ValidationResult( "Company Name is required.", new[] { nameof( Transmitter1 ) } );
            if ( string.IsNullOrWhiteSpace( TransmitterAddress ) )
                yield return new ValidationResult( "Address is required.", new[] { nameof( TransmitterAddress ) } );
            // The comparison is ordinal and case-sensitive, so only an upper-case "Y" waives the
            // three address checks that follow.
            if ( ForeignCorp != "Y" )
            {
                if ( string.IsNullOrWhiteSpace( TransmitterCity ) )
                    yield return new ValidationResult( "City is required.", new[] { nameof( TransmitterCity ) } );
                if ( string.IsNullOrWhiteSpace( TransmitterState ) )
                    yield return new ValidationResult( "State is required.", new[] { nameof( TransmitterState ) } );
                if ( string.IsNullOrWhiteSpace( TransmitterZip ) )
                    yield return new ValidationResult( "Zip is required.", new[] { nameof( TransmitterZip ) } );
            }
            if ( string.IsNullOrWhiteSpace( TransmitterContact ) )
                yield return new ValidationResult( "Contact is required.", new[] { nameof( TransmitterContact ) } );

            // Tax year is required whether or not a filing type is chosen.
            if ( string.IsNullOrWhiteSpace( YearToFile ) )
                yield return new ValidationResult( "Tax year is required.", new[] { nameof( YearToFile ) } );
        }

        /// <summary>
        /// Passing an empty string makes the indexer skip its column filter, so Error returns every
        /// message from Validate joined by newlines, or null when there are none.
        /// </summary>
        public string Error => this[string.Empty];

        /// <summary>
        /// A binding engine reads this for each bound column. Each read runs the whole of Validate
        /// and keeps only the results whose MemberNames contain the given name, for example "TCC".
        /// It returns null rather than an empty string when nothing matches.
        /// </summary>
        public string this[string columnName]
        {
            get
            {

                string errors = null;
                // A fresh ValidationContext with no service provider and no items is built on
                // every read, and Validate does not use it.
                foreach ( var result in ( this as IValidatableObject ).Validate( new ValidationContext( this, null, null ) ) )
                {
                    // A null or empty column name disables the filter, which is how Error collects
                    // every message.
                    if ( !string.IsNullOrEmpty( columnName ) && !result.MemberNames.Contains( columnName ) )
                        continue;
                    // The newline goes only between messages. Two failures for the same column
                    // come back as the first message, a newline, and then the second, with no
                    // leading or trailing newline.
                    if ( !string.IsNullOrEmpty( errors ) )
                        errors += Environment.NewLine;
                    errors += result.ErrorMessage;
                }
                return errors;
            }
        }

        /// <summary>
        /// The defaults go through the property setters, so each assignment that changes a null
        /// field raises a notification while the object is being constructed. The two country codes
        /// start as empty strings, not null.
        /// </summary>
        public Transmit()
        {
            BusinessSameAsPayer = "N";
            BusinessCountryCode = "";
            TransmitterSameAsPayer = "N";
            TransmitterCountryCode = "";
            ForeignCorp = "N";
            LastFilingYear = "N";
        }

        /// <summary>
        /// The base method runs first, then each reported change is normalized by property name.
        /// Only the eight properties listed are touched; a changed Company or Zip, for example, is
        /// saved as entered. Assigning the normalized value goes through the setter, so a
        /// notification fires only when trimming or uppercasing actually changes the text, and a
        /// repeated entry for the same property is harmless because the second pass finds nothing
        /// to change.
        /// </summary>
        public override void BeforeSave( IEnumerable<ChangeItem> Changes )
        {
            base.BeforeSave( Changes );
            foreach ( var change in Changes )
            {
                switch ( change.PropertyName )
                {
                    case nameof( Transmitter1 ):
                        Transmitter1 = Transmitter1?.Trim();
                        break;
                    case nameof( Transmitter2 ):
                        Transmitter2 = Transmitter2?.Trim();
                        break;
                    case nameof( TransmitterAddress ):
                        TransmitterAddress = TransmitterAddress?.Trim();
                        break;
                    case nameof( TransmitterCity ):
                        TransmitterCity = TransmitterCity?.Trim();
                        break;
                    case nameof( TransmitterState ):
                        TransmitterState = TransmitterState?.Trim();
                        break;
                    case nameof( TCC ):
                        // The null-conditional chain keeps a null TCC null, and ToUpper uses the
                        // current culture; " ab12c " is saved as "AB12C".
                        TCC = TCC?.Trim()?.ToUpper();
                        break;
                    case nameof( TransmitterContact ):
                        // The contact and the email are uppercased as well as trimmed, so
                        // mixed-case input is not kept.
                        TransmitterContact = TransmitterContact?.Trim()?.ToUpper();
                        break;
                    case nameof( TransmitterEmail ):
                        TransmitterEmail = TransmitterEmail?.Trim()?.ToUpper();
                        break;
                    default:
                        // Any other property name is passed over unchanged; within the loop this
                        // behaves the same as break.
                        continue;
                }
            }
        }
        /// <summary>
        /// Maps each preparer code to its upper-case label, so it can serve as a source for a
        /// selector that stores the code in PreparerCode.
        /// </summary>
        public class PreparerCodesList : Dictionary<string, string>
        {
            /// <summary>
            /// Chains to the other constructor with false, so the default list has only the five
            /// real codes.
            /// </summary>
            public PreparerCodesList()
                : this( false )
            {
            }
            public PreparerCodesList( bool includeBlank )
            {
                // The optional blank entry is added before the codes and uses the empty string as
                // both key and label; adding a second empty key would throw, which the single call
                // here avoids.
                if ( includeBlank )
                    Add( string.Empty, string.Empty );
                Add( PreparerCodes.AccountingFirm, "ACCOUNTING FIRM" );
                Add( PreparerCodes.SelfPrepared, "SELF PREPARED" );
                Add( PreparerCodes.ServiceBureau, "SERVICE BUREAU" );
                Add( PreparerCodes.ParentCompany, "PARENT COMPANY" );
                Add( PreparerCodes.Other, "OTHER" );
            }
        }
        /// <summary>
        /// Each code is a single letter, so any of them fits the 1-character PreparerCode column.
        /// </summary>
        public static class PreparerCodes
        {
            public const string AccountingFirm = "A";
            public const string SelfPrepared = "L";
            public const string ServiceBureau = "S";
            public const string ParentCompany = "P";
            public const string Other = "O";
        }

        /// <summary>
        /// Validate compares these values with WhatToFile, ignoring case. Each filing type has a
        /// plain form and a State form, and both forms turn on the same rules.
        /// </summary>
        public static class WhatToFiles
        {
            public const string Filing1099 = "FILING1099";
            public const string Filing1099State = "FILING1099STATE";
            public const string FilingW2 = "FILINGW2";
            public const string FilingW2State = "FILINGW2STATE";
            public const string Filing1042S = "FILING1042S";
            public const string Filing1042SState = "FILING1042SSTATE";
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Backing fields for the column properties. The properties compare against them before
        /// assigning, and _mTransmitterEIN holds the EIN without dashes.
        /// </summary>
        private int _mRecordNumber;
        private string _mCompany;
        private string _mFileTo;
        private string _mFilingType;
        private string _mWhatToFile;
        private string _mYearToFile;
        private string _mBusinessSameAsPayer;
        private string _mBusinessContact;
        private string _mBusinessEmail;
        private string _mAddress;
        private string _mCity;
        private string _mState;
        private string _mZip;
        private string _mBusinessPhone;
        private string _mBusinessPhoneExt;
        private string _mBusinessCountryCode;
        private string _mTransmitterSameAsPayer;
        private string _mTransmitterContact;
        private string _mTransmitter1;
        private string _mTransmitter2;
        private string _mTransmitterAddress;
        private string _mTransmitterCity;
        private string _mTransmitterState;
        private string _mTransmitterZip;
        private string _mTransmitterCountryCode;
        private string _mTransmitterEIN;
        private string _mPhone;
        private string _mPhoneExt;
        private string _mFax;
        private string _mTransmitterEmail;
        private string _mForeignCorp;
        private string _mLastFilingYear;
        private string _mRecipientStmtExt;
        private string _mTCC;
        private string _mTCC1042S;
        private string _mPIN;
        private string _mResubmittal;
        private string _mNotificationCode;
        private string _mPreparerCode;
        private string _mStateFiling;
        private string _mInterface;
        private string _mInterface1095;
        private string _mTCC1095;

        #endregion
    }
}
