/*
 * Two-letter postal codes for U.S. territories and armed forces regions, held as constants so that
 * every comparison uses one shared spelling.
 */
namespace QuaveNix.Data
{
    public static class Territories
    {
        public const string AmericanSamoa = "AS";
        public const string Guam = "GU";
        public const string NorthernMarianaIslands = "MP";
        public const string PuertoRico = "PR";
        public const string VirginIslands = "VI";
        public const string ArmedForcesAmericas = "AA";
        public const string ArmedForcesEurope = "AE";
        public const string ArmedForcesPacific = "AP";
    }
}
