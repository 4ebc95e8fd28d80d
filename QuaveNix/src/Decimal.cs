using System;

namespace QuaveNix {
    /// <summary>Useful decimal extensions</summary>
    public static class Decimal {
        /// <summary>Add into one sum, ignoring nulls but return null if both params are null</summary>
        public static decimal? Add(params decimal?[] values) {
            // Starts as null so an empty list, or one holding only nulls, returns null rather than
            // zero.
            decimal? value = null;
            foreach (var d in values) {
                if (d.HasValue) { 
					// The first non-null value seeds the sum, so Add(null, 2, 3) gives 5.
					value = (value.HasValue) ? value.Value + d.Value : (decimal?)d; 
				}
            }
            return value;
        }

        /// <summary>Parse from string to nullable decimal (no math invovled here)</summary>
        public static decimal? Parse(string s)	{
            decimal? d = null;
            // A failed parse leaves d null, so bad or null input returns null instead of throwing.
            TryParse(s, out d);
            return d;
        }
 
        /// <summary>Parse from string to nullable decimal (no math invovled here)</summary>
        public static bool TryParse(string s, out decimal? result) {
            decimal d;
            // Uses the current culture's number format.
            if (decimal.TryParse(s, out d)) {
                result = d;
                return true;
            }
            result = null;
            return false;
        }

        public static decimal? Round(decimal? value, int decimals) {
            // Math.Round rounds midpoints to even, so 2.345 at two decimals gives 2.34.
            if (value.HasValue) { return Math.Round(value.Value, decimals); }
            return value;
        }

        public static decimal? Abs(decimal? value) {
            // Only negative values change; null passes through.
            if (value.HasValue) { if (value < 0m) { return Math.Abs(value.Value); } }
		    return value;
		}
    }
}
