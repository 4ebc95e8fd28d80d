using System;
using System.Linq;

namespace QuaveNix {
    /// <summary>Useful boolean extensions</summary>
    public static class Boolean {
 
        /// <summary>Parse from string to nullable boolean</summary>
        public static bool? Parse(string s)	{
            bool? d = null;
            // Input that does not parse, including null, yields null.
            TryParse(s,out d);
            return d;
        }

        /// <summary>Parse from string to nullable boolean</summary>
        public static bool? TryParse(string s, out bool? result) {
            bool d;
            // Only "true" or "false", in any case and with surrounding spaces, parse.
            if (bool.TryParse(s, out d)) {
                result = d;
                return true;
            }
            result = null;
            return false;
        }
   }
}
