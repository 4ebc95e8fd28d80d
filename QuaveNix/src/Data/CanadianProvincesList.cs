/*
 * Maps the two-letter codes of the thirteen Canadian provinces and territories to their upper-case
 * names, with an optional blank entry, and exposes one shared default instance without it.
 */
using System.Collections.Generic;

namespace QuaveNix.Data
{
	public class CanadianProvincesList : Dictionary<string, string>
	{
		public static CanadianProvincesList Default { get; } = new CanadianProvincesList();

		public CanadianProvincesList() : this(false) { }
		public CanadianProvincesList(bool includeBlank)
		{
			// When requested, the blank entry has an empty key and value, giving 14 entries
			// instead of 13.
			if (includeBlank) { Add(string.Empty, string.Empty); }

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
