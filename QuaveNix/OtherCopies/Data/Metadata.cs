/*
 * Key-value entity for the Metadata table, keyed by a string of up to 50 characters; Keys holds
 * constant key names equal to their identifiers, so Year is "Year".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Table("Metadata")]
    public class Metadata
    {
        [Key, MaxLength(50)]
        public string Key { get; set; }

        [MaxLength(1024)]
        public string Value { get; set; }

        public static class Keys
        {
            public const string Year = nameof(Year);
            public const string DateCreated = nameof(DateCreated);
        }
    }
}
