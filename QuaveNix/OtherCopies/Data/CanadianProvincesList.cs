/*
 * Maps two-letter Canadian province and territory codes to upper-case names. Default shares one
 * list built without a blank entry.
 */
using System.Collections.Generic;

namespace QuaveNix.Data {
    /// <summary>This is used to select a Canadian province</summary>
    public class CanadianProvincesList : Dictionary<string, string> {
		public static CanadianProvincesList Default { get; } = new CanadianProvincesList();

		public CanadianProvincesList() :this(false) { }

        public CanadianProvincesList(bool includeBlank){
            // With includeBlank, an empty code mapped to an empty name is added before the
            // thirteen real entries, giving fourteen in all.
            if (includeBlank){Add(string.Empty, string.Empty);}
			Add("AB", "ALBERTA");
			Add("BC", "BRITISH COLUMBIA");
			Add("MB", "MANITOBA");
			Add("NB", "NEW BRUNSWICK");
			Add("NL", "NEWFOUNDLAND/LABRADOR");
			Add("NT", "NORTHWEST TERRITORIES");
			Add("NS", "NOVA SCOTIA");
			Add("NU", "NUNAVUT");
			Add("ON", "ONTARIO");
			Add("PE", "PRINCE EDWARD ISLAND");
			Add("QC", "QUEBEC");
			Add("SK", "SASKATCHEWAN");
			Add("YT", "YUKON");
        }
    }
}
