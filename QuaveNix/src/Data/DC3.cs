/*
 * One catalog entry, keyed by form number and field number together, so within one form each field
 * number appears once, with its name and code.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Table("dc3")]
    public class DC3
    {
        [Key]
        [Column(Order = 1)]
        public double FormNumber { get; set; }
        [Key]
        [Column(Order = 2)]
        public double FldNumber { get; set; }
        [MaxLength(40)]
        public string FldName { get; set; }
        [MaxLength(40)]
        public string Fld { get; set; }
    }
}
