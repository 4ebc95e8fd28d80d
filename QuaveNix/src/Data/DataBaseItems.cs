/*
 * Entity classes mapped with data annotations. User maps the "Users" table with a
 * database-generated key and a fixed column order. Each setter stores a value and calls the
 * inherited OnPropertyChanged only when the value really changes. Permission and status flags are
 * one-character strings, and the constructor sets IsAdmin to "N". Field and Fields describe a
 * reflected property with display text, collected by name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    /// <summary>
    /// The table name comes from the TableName constant, so changing the constant changes the
    /// mapped table.
    /// </summary>
    [Table(TableName)]
    public class User : Item
    {
        public const string TableName = "Users";

        int recordNumber;
        string userName;
        string userPassword;
        string isAdmin;
        string activeStatus;
        string canAdd;
        string canEdit;
        string canDelete;
        string canPrint;
        string canReport;
        string maskView;
        string email;

        /// <summary>
        /// Identity makes the database assign the number on insert; a value set before the insert
        /// is not used as the key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 1)]
        public int RecordNumber
        {
            get => recordNumber;
            set
            {
                // Skipping equal values avoids change notifications for no-op assignments; string
                // != compares content, so setting the same text again raises nothing.
                if (recordNumber != value)
                {
                    recordNumber = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// MaxLength limits the column size and also feeds Entity Framework's validation of longer
        /// values on save.
        /// </summary>
        [Column(Order = 2)]
        [MaxLength(20)]
        public string UserName
        {
            get => userName;
            set
            {
                if (userName != value)
                {
                    userName = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column(Order = 3)]
        [MaxLength(20)]
        public string UserPassword
        {
            get => userPassword;
            set
            {
                if (userPassword != value)
                {
                    userPassword = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The one-character flags take single letters; the only value shown in this code is "N"
        /// for IsAdmin.
        /// </summary>
        [Column(Order = 4)]
        [MaxLength(1)]
        public string IsAdmin
        {
            get => isAdmin;
            set
            {
                if (isAdmin != value)
                {
                    isAdmin = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column(Order = 5)]
        [MaxLength(1)]
        public string ActiveStatus
        {
            get => activeStatus;
            set
            {
                if (activeStatus != value)
                {
                    activeStatus = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column(Order = 6)]
        [MaxLength(1)]
        public string CanAdd
        {
            get => canAdd;
            set
            {
                if (canAdd != value)
                {
                    canAdd = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column(Order = 7)]
        [MaxLength(1)]
        public string CanEdit
        {
            get => canEdit;
            set
            {
                if (canEdit != value)
                {
                    canEdit = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column(Order = 8)]
        [MaxLength(1)]
        public string CanDelete
        {
            get => canDelete;
            set
            {
                if (canDelete != value)
                {
                    canDelete = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column(Order = 9)]
        [MaxLength(1)]
        public string CanPrint
        {
            get => canPrint;
            set
            {
                if (canPrint != value)
                {
                    canPrint = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column(Order = 10)]
        [MaxLength(1)]
        public string CanReport
        {
            get => canReport;
            set
            {
                if (canReport != value)
                {
                    canReport = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column(Order = 11)]
        [MaxLength(1)]
        public string MaskView
        {
            get => maskView;
            set
            {
                if (maskView != value)
                {
                    maskView = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Email allows up to 255 characters, unlike the 20-character name and password.
        /// </summary>
        [Column(Order = 12)]
        [MaxLength(255)]
        public string Email
        {
            get => email;
            set
            {
                if (email != value)
                {
                    email = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Setting IsAdmin through the property raises a change notification during construction;
        /// every other flag starts as null.
        /// </summary>
        public User()
        {
            IsAdmin = "N";
        }
    }

    /// <summary>
    /// Pairs a reflected property with the same ShortDescription and Description texts that
    /// QuaveNixAttribute carries, plus an optional number.
    /// </summary>
    public class Field
    {
        public System.Reflection.PropertyInfo Property { get; set; }
        public string FieldName { get; set; }
        public string ShortDescription { get; set; }
        public string Description { get; set; }
        public double? FldNumber { get; set; }
    }

    /// <summary>
    /// Keyed by string; as with any Dictionary, adding a duplicate key throws ArgumentException.
    /// </summary>
    public class Fields : System.Collections.Generic.Dictionary<string, Field>
    { 
    }

}
