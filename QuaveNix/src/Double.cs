using System;
using System.Linq;

namespace QuaveNix {
    /// <summary>Useful double extensions</summary>
    public static class Double {
        /// <summary>Add into one sum, ignoring nulls but return null if both params are null</summary>
        public static double? Add(params double?[] values) {
            // Null stays the result until a non-null value arrives, so an empty list or all nulls
            // give null.
            double? value = null;
            foreach (var d in values) {
                if (d.HasValue) {
                    // The first non-null value is taken as is; later ones add to it.
                    value = (value.HasValue) ? value.Value + d.Value : (double?)d;
                }
            }
            return value;
        }

        /// <summary>Parse from string to nullable double (no math invovled here)</summary>
        public static double? Parse(string s) {
            double? d = null;
            // The parse result is ignored; d is already null on failure.
            TryParse(s, out d);
            return d;
        }

        /// <summary>Parse from string to nullable double (no math invovled here)</summary>
        public static bool TryParse(string s, out double? result) {
            double d;
            // Uses the current culture, so a comma may be read as the decimal separator.
            if (double.TryParse(s, out d)) {
                result = d;
                return true;
            }
            result = null;
            return false;
        }
    }
}
