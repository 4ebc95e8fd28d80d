using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Windows;


namespace QuaveNix.Data
{
    /// <summary>
    /// Represents a payer that needs 1099 type eFiling.
    /// </summary>
    [Table(TableName)]
    public class EFilePayer : INotifyPropertyChanged
    {
        public const string TableName = "EFilePayers";

        private int _RecordNumber;
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber {
            get { return _RecordNumber; }
            set {
                if (_RecordNumber == value)
                    return;
                _RecordNumber = value;
                // Attachments filters on RecordNumber, so bound views are told to refresh it too.
                OnPropertyChanged("Attachments");
                OnPropertyChanged("RecordNumber");
            }
        }

        private int? _EFileRecordNumber;
        [Index]
        public int? EFileRecordNumber {
            get { return _EFileRecordNumber; }
            set {
                // object.Equals compares nullable values, so null to null raises no event and null
                // to a number does.
                if (object.Equals(_EFileRecordNumber, value))
                    return;
                _EFileRecordNumber = value;
                OnPropertyChanged("EFileRecordNumber");
            }
        }


        private int _PayerRecordNumber;
        [Index]
        /// <summary>
        /// This is the record number of the payer associated with this EFilePayer.
        /// </summary>
        public int PayerRecordNumber {
            get { return _PayerRecordNumber; }
            set {
                if (_PayerRecordNumber == value)
                    return;
                _PayerRecordNumber = value;
                OnPropertyChanged("PayerRecordNumber");
            }
        }

        private string _FileType;
        [QuaveNixAttribute(ShortDescription = "Form type")]
        [MaxLength(20)]
        /// <summary>
        /// The type of form (more generally, the type of eFile) that is related to the payer.
        /// Ideally, this would be an enum or some table of form types, but we expect more and
        /// more forms to be introduced over the years and each site will define what kinds of
        /// forms will actually be used. 
        /// </summary>
        public string FileType {
            get { return _FileType; }
            set {
                // string.Equals is ordinal and case-sensitive, so a change only in letter case
                // still raises PropertyChanged.
                if (string.Equals(_FileType, value))
                    return;
                _FileType = value;
                OnPropertyChanged("FileType");
            }
        }

        private string _Name;
        [QuaveNixAttribute(ShortDescription = "Payer name")]
        [MaxLength(40)]
        /// <summary>
        /// The Name of the payer as a person or organization.
        /// </summary>
        public string Name {
            get { return _Name; }
            set {
                if (string.Equals(_Name, value))
                    return;
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _Name2;
        [QuaveNixAttribute(ShortDescription = "Payer second name")]
        [MaxLength(40)]
        /// <summary>
        /// Additional name line, if needed.
        /// </summary>
        public string Name2 {
            get { return _Name2; }
            set {
                if (string.Equals(_Name2, value))
                    return;
                _Name2 = value;
                OnPropertyChanged("Name2");
            }
        }

        private string _Address;
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Address")]
        /// <summary>
        /// The Address of the payer.
        /// </summary>
        public string Address {
            get { return _Address; }
            set {
                if (string.Equals(_Address, value))
                    return;
                _Address = value;
                OnPropertyChanged("Address");
            }
        }


        private string _Address2;
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Second address")]
        /// <summary>
        /// The Second Address of the payer.  This is where the second address for
        /// foreign addresses are stored.
        /// </summary>
        public string Address2 {
            get { return _Address2; }
            set {
                if (string.Equals(_Address2, value))
                    return;
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }



        private string _City;
        [QuaveNixAttribute(ShortDescription = "City")]
        [MaxLength(30)]
        /// <summary>
        /// The City of the payer.
        /// </summary>
        public string City {
            get { return _City; }
            set {
                if (string.Equals(_City, value))
                    return;
                _City = value;
                OnPropertyChanged("City");
            }
        }

        private string _State;
        [QuaveNixAttribute(ShortDescription = "State")]
        [MaxLength(2)]
        /// <summary>
        /// The State of the payer.
        /// </summary>
        public string State {
            get { return _State; }
            set {
                if (string.Equals(_State, value))
                    return;
                _State = value;
                OnPropertyChanged("State");
            }
        }

        private string _Zip;
        [QuaveNixAttribute(ShortDescription = "Zip")]
        [MaxLength(10)]
        /// <summary>
        /// The Zip code for the payer.
        /// </summary>
        public string Zip {
            get { return _Zip; }
            set {
                if (string.Equals(_Zip, value))
                    return;
                _Zip = value;
                OnPropertyChanged("Zip");
            }
        }

        private string _Ein;
        [Column("Ein")]
        [MaxLength(100)]
        /// <summary>
        /// The EIN of the payer.
        /// The name is kept as Ein instead of EIN as the C# naming
        /// convention suggests only the first letter be capital.
        /// </summary>
        public string Ein {
            get { return _Ein; }
            set {
                if (string.Equals(_Ein, value))
                    return;
                _Ein = value;
                OnPropertyChanged("Ein");
            }
        }

        private int? _NumberOfPayees;
        /// <summary>
        /// The number of payees associated with this payer for the given tax year.
        /// </summary>
        public int? NumberOfPayees {
            get { return _NumberOfPayees; }
            set {
                if (object.Equals(_NumberOfPayees, value))
                    return;
                _NumberOfPayees = value;
                OnPropertyChanged("NumberOfPayees");
            }
        }

        private string _InterfaceId;
        /// <summary>
        /// This is the id that an interface uses to communicate with us.
        /// </summary>
        public string InterfaceId {
            get { return _InterfaceId; }
            set {
                if (string.Equals(_InterfaceId, value))
                    return;
                _InterfaceId = value;
                OnPropertyChanged("InterfaceId");
            }
        }

        private string _Status;
        /// <summary>
        /// This is the eFile status (returned from the IRS) and determined by the various filing programs
        /// for each of the payers and payees.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set
            {
                if (string.Equals(_Status, value))
                    return;
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        private string _StatusDescription;
        /// <summary>
        /// This is the description of the eFile status.
        /// </summary>
        public string StatusDescription
        {
            get { return _StatusDescription; }
            set
            {
                if (string.Equals(_StatusDescription, value))
                    return;
                _StatusDescription = value;
                OnPropertyChanged("StatusDescription");
            }
        }


        private EFile _EFile;
        /// <summary>
        /// Returns the related EFile for this EFilePayer using the associated keys (EFileRecordNumber).
        /// </summary>
        [ForeignKey("EFileRecordNumber")]
        public virtual EFile EFile
        {
            get { return _EFile; }
            set {
                if (object.Equals(_EFile, value))
                    return;
                _EFile = value;
                // Attachments is derived from EFile.Attachments, so replacing the EFile also
                // refreshes it.
                OnPropertyChanged("Attachments");
                OnPropertyChanged("EFile");
            }
        }


        private Payer _Payer;
        /// <summary>
        /// Returns the related Payer for this EFilePayer using the associated keys (PayerRecordNumber).
        /// </summary>
        [ForeignKey("PayerRecordNumber")]
        public virtual Payer Payer
        {
            get { return _Payer; }
            set
            {
                if (object.Equals(_Payer, value))
                    return;
                _Payer = value;
                OnPropertyChanged("Payer");
            }
        }


        /// <summary>
        /// This simply brings up a list of the attachments associated with a particular eFile.
        /// </summary>
        /// <remarks>NotMapped is specified here to avoid the EntityFramework from treating it as a
        /// navigation property for any data binding methods that we use.  Otherwise, we can get
        /// only Reference or Collection navigation properties. </remarks>
        [NotMapped]
        public virtual List<EFileAttachment> Attachments {
            get {
                // EFile must be set, or this throws. Each call returns a new list, so adding to or
                // removing from it changes nothing stored.
                return EFile.Attachments.Where(a => a.EFilePayerRecordNumber == this.RecordNumber).ToList();
            }
        }

        /// <summary>
        /// Resets eFileStatus to 'False' and eFileDate to null for the payees listed in this
        /// filer's "Payee Details Report" attachment. Returns the number of rows updated, or 0 when
        /// there is no such attachment.
        /// </summary>
        public int ClearPayeeEFileStatuses() {
            int count = 0;
            // Only the first matching attachment is read. The kind is matched ignoring case under
            // the current culture.
            var payeeDetails = Attachments.FirstOrDefault(a => string.Equals(a.Kind, "Payee Details Report", StringComparison.CurrentCultureIgnoreCase));
            if (payeeDetails != null) {
                List<int> rns = new List<int>();
                using (var memory = new System.IO.MemoryStream()) {
                    payeeDetails.Save(memory);
                    memory.Position = 0;
                    using (var reader = new System.IO.StreamReader(memory))
                    using (var csv = new CsvHelper.CsvReader(reader)) {
                        while (csv.Read()) {
                            int i;
                            // Only the first column is used. Rows whose first field is not an
                            // integer, such as a header, are skipped.
                            if (csv.TryGetField<int>(0, out i)) {
                                rns.Add(i);
                            }
                        }
                    }
                }
                // Sends the numbers in batches of at most 1000. For example, 2,500 numbers give
                // three statements of 1000, 1000 and 500. The loop ends at the first empty batch,
                // so an empty list runs no SQL.
                for (int i = 0; ; ++i) {
                    var numbers = rns.Skip(1000 * i).Take(1000);
                    if (!numbers.Any())
                        break;
                    // Every value formatted into the SQL is an int, and PayerRecordNumber keeps
                    // the update to this payer's rows. The table comes from Payer.FileType, not
                    // this record's FileType, so Payer must be loaded.
                    string sql = string.Format("UPDATE [{0}] SET eFileStatus = '{1}', eFileDate = null WHERE PayerRecordNumber = {2} AND RecordNumber IN ({3})", 
                        QuaveNixContext.GetTableName(Payer.FileType), "False", PayerRecordNumber, string.Join(",", numbers));
                    // Each batch is a separate command, so a failure leaves the earlier batches
                    // applied. A number repeated across batches updates its row again and is
                    // counted twice.
                    count += Payer.Context.Database.ExecuteSqlCommand(sql);
                }
            }
            return count;
        }

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method invokes PropertyChanged. If your class descends from any other class
        /// that implements this interface, make sure that you provide proper OnPropertyChanged
        /// methods in those classes that you cast as virtual (in C#) or Overridable (in VB.NET)
        /// so that these will have effect.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        public virtual void OnPropertyChanged(string propertyName) {
            // Copying the handler to a local keeps it from becoming null between the check and the
            // call.
            var handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
