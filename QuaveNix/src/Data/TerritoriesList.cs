/*
 * A dictionary from two-letter code to upper-case name for U.S. territories and the Armed Forces
 * codes, with an optional blank entry added first and a shared Default instance without it.
 */
using System.Collections.Generic;

namespace QuaveNix.Data
{
    public class TerritoriesList : Dictionary<string, string>
    {
        public static TerritoriesList Default { get; } = new TerritoriesList();

        public TerritoriesList() : this(false)
        {
        }
        public TerritoriesList(bool includeBlank)
        {
            if (includeBlank) Add(string.Empty, string.Empty);

            Add("AS", "AMERICAN SAMOA");
            Add("GU", "GUAM");
            Add("MP", "NORTHERN MARIANA ISLANDS");
            Add("PR", "PUERTO RICO");
            Add("VI", "VIRGIN ISLANDS");
            
            // https://www.naco.org/resources/basic-us-county-state-abbreviations
            Add("AA", "ARMED FORCES AMERICAS");
            // The Armed Forces codes are stored alongside the territories.
            Add("AE", "ARMED FORCES EUROPE");
            Add("AP", "ARMED FORCES PACIFIC");
        }

    }
}
