/*
 * A dictionary from two-letter code to upper-case name for the 50 states plus DC. The optional
 * constructor argument adds an empty-string entry before all others, to use as a blank choice.
 * Default is one shared instance built without the blank.
 */
using System.Collections.Generic;

namespace QuaveNix.Data
{
    public class StatesList : Dictionary<string, string>
    {
        /// <summary>
        /// Default is a single mutable dictionary, so any change made through it is seen by every
        /// user of it.
        /// </summary>
        public static StatesList Default { get; } = new StatesList();

        public StatesList() : this(false)
        {
        }
        public StatesList(bool includeBlank)
        {
            // The blank entry is added first, before the real codes; Add throws on a duplicate
            // key, so each code may appear only once.
            if (includeBlank) Add(string.Empty, string.Empty);
            Add("AL", "ALABAMA");
            Add("AK", "ALASKA");
            Add("AZ", "ARIZONA");
            Add("AR", "ARKANSAS");
            Add("CA", "CALIFORNIA");
            Add("CO", "COLORADO");
            Add("CT", "CONNECTICUT");
            Add("DE", "DELAWARE");
            Add("DC", "DIST OF COLUMNBIA");
            Add("FL", "FLORIDA");
            Add("GA", "GEORGIA");
            Add("HI", "HAWAII");
            Add("ID", "IDAHO");
            Add("IL", "ILLINOIS");
            Add("IN", "INDIANA");
            Add("IA", "IOWA");
            Add("KS", "KANSAS");
            Add("KY", "KENTUCKY");
            Add("LA", "LOUISIANA");
            Add("ME", "MAINE");
            Add("MD", "MARYLAND");
            Add("MA", "MASSACHUSETTS");
            Add("MI", "MICHIGAN");
            Add("MN", "MINNESOTA");
            Add("MS", "MISSISSIPPI");
            Add("MO", "MISSOURI");
            Add("MT", "MONTANA");
            Add("NE", "NEBRASKA");
            Add("NV", "NEVADA");
            Add("NH", "NEW HAMPSHIRE");
            Add("NJ", "NEW JERSEY");
            Add("NM", "NEW MEXICO");
            Add("NY", "NEW YORK");
            Add("NC", "NORTH CAROLINA");
            Add("ND", "NORTH DAKOTA");
            Add("OH", "OHIO");
            Add("OK", "OKLAHOMA");
            Add("OR", "OREGON");
            Add("PA", "PENNSYLVANIA");
            Add("RI", "RHODE ISLAND");
            Add("SC", "SOUTH CAROLINA");
            Add("SD", "SOUTH DAKOTA");
            Add("TN", "TENNESSEE");
            Add("TX", "TEXAS");
            Add("UT", "UTAH");
            Add("VT", "VERMONT");
            Add("VA", "VIRGINIA");
            Add("WA", "WASHINGTON");
            Add("WV", "WEST VIRGINIA");
            Add("WI", "WISCONSIN");
            Add("WY", "WYOMING");
        }
    }
}
