using System.Linq;

namespace QuaveNix {
    /// <summary>Useful float extensions</summary>
    public static class Float {
 
        /// <summary>Parse from string to nullable float (no math invovled here)</summary>
        public static bool TryParse(string s, out float? result) {
            float d;
            // Float parsing uses the current culture; failure sets result to null.
            if (float.TryParse(s, out d)) {
                result = d;
                return true;
            }
            result = null;
            return false;
        }
   }
}
