/*
 * Holds process-wide static state, two flags and a user, that any code can read and set.
 */
using QuaveNix.Data;

namespace QuaveNix
{
    public static class Globals
    {
        public static bool Silent { get; set; }
        public static bool Silent2 { get; set; }
        public static User User { get; set; }
    }
}
