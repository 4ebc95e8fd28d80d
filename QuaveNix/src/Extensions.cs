using System.Collections.Generic;
using System.Linq;

namespace QuaveNix {
    /// <summary>Useful decimal extensions</summary>
    public static class Extensions {
        /// <summary>Add two numbers that are known to not be null</summary>
        public static decimal? Add(this decimal? d, decimal? value) {
            // Sums only when both have values; otherwise the second argument is returned.
            if (d.HasValue && value.HasValue) { return d.Value + value.Value; }
            return value;
        }

        /// <summary>Add the values into one sum, ignoring nulls; null when all are null</summary>
        public static decimal? Add(this IEnumerable<decimal?> values) {
            return Decimal.Add(values.ToArray());
        }

        /// <summary>The value as a sequence of one</summary>
        public static IEnumerable<T> ToSingleEnumerable<T>(this T value) {
            yield return value;
        }

        /// <summary>The value cut to at most maxLength characters</summary>
        public static string TrimToMaxLength(this string value, int maxLength) {
            return Utilities.TrimToMaxLength(value, maxLength);
        }
    }
}
