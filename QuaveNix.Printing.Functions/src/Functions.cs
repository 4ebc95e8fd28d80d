/*
 * Static helpers that turn raw payee, payer, address, amount and country fields into the strings
 * printed on forms. Several name helpers strip a leading '*', and unless tinType is "1" they split
 * the value at its first comma into the part before it and the part after it. GetLastName relies
 * on GetSuffix to cut a trailing suffix from that part. The payer and address formatters nest:
 * FormatPayer calls FormatName and FormatAddress, which calls FormatStreetAddress and
 * FormatCityStateZip, and each joins only its non-empty pieces with Environment.NewLine. No member
 * keeps state between calls, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuaveNix.Data;

namespace QuaveNix.Printing.Functions
{
	public static class Functions
	{
		/// <summary>
		/// Builds a payee block of at most two lines: name1, possibly reordered, then name2 on its
		/// own line. Neither name is trimmed here, unlike in FormatName, so spaces around name2
		/// print as given.
		/// </summary>
		public static string FormatPayeeName(string tinType, string name1, string name2, float maxWidth, string fontName = "Arial", float fontSize = 10f)
		{
			var bldr = new StringBuilder();

			if (!string.IsNullOrEmpty(name1))
			{
				// When tinType is not "1" and there is no '*' prefix, the first comma swaps the
				// parts. "SMITH, JOHN" becomes " JOHN" plus a space plus "SMITH", and Trim drops
				// the leading blank to give "JOHN SMITH". A '*' prefix keeps the comma order as
				// written.
				if (tinType != "1" && !name1.StartsWith("*"))
				{
					int index = name1.IndexOf(',');
					if (index > -1)
					{
						name1 = (name1.Substring(index + 1) + " " + name1.Substring(0, index)).Trim();
					}
				}
				// The '*' is removed after the swap decision and whatever tinType is, so it never
				// reaches the printed text.
				if (name1.StartsWith("*"))
				{
					name1 = name1.Substring(1);
				}
				bldr.Append(name1);
			}

			if (!string.IsNullOrEmpty(name2))
			{
				// The line break is written only between two non-empty names, so a missing name1
				// puts name2 on the first line.
				if (bldr.Length > 0)
				{
					bldr.Append(Environment.NewLine);
				}
				bldr.Append(name2);
			}

			return bldr.ToString();
		}
		/// <summary>
		/// Returns the text before the first comma, with any trailing suffix cut off. When tinType
		/// is "1", the comma and '*' handling are skipped and the whole name is used. Null or empty
		/// input is returned unchanged.
		/// </summary>
		public static string GetLastName(string tinType, string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				// The suffix is taken from the untouched name. GetSuffix repeats the same '*' and
				// comma stripping itself, so it inspects the same text this method ends up with.
				string suffix = GetSuffix(tinType, name);

				if (tinType != "1" && name.StartsWith("*"))
				{
					name = name.Substring(1);
				}
				// The '*' strip above runs first, so a single '*' prefix does not stop the comma
				// split here, unlike in FormatPayeeName.
				if (tinType != "1" && !name.StartsWith("*"))
				{
					int index = name.IndexOf(',');
					if (index > -1)
					{
						name = name.Substring(0, index).Trim();
					}
				}
				// The cut removes the suffix plus the space that GetSuffix requires before it. For
				// "SMITH JR,JOHN" the name is now "SMITH JR" and the suffix is "JR", so 8 - 2 - 1
				// = 5 characters remain: "SMITH". Only the suffix length is used, so its casing
				// does not matter.
				if (!string.IsNullOrEmpty(suffix))
				{
					name = name.Substring(0, name.Length - suffix.Length - 1);
				}
			}
			return name;
		}
		/// <summary>
		/// Returns the trimmed text after the first comma, so "SMITH, JOHN A" gives "JOHN A". With
		/// no comma, the name comes back whole. When tinType is "1", it is returned exactly as
		/// passed, '*' included.
		/// </summary>
		public static string GetFirstName(string tinType, string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				if (tinType != "1" && name.StartsWith("*"))
				{
					name = name.Substring(1);
				}
				if (tinType != "1" && !name.StartsWith("*"))
				{
					int index = name.IndexOf(',');
					if (index > -1)
					{
						name = name.Substring(index + 1).Trim();
					}
				}
			}
			return name;
		}
		/// <summary>
		/// Reduces the name the same way GetLastName does, then tests its end against a fixed list
		/// of endings. Each ending must be preceded by a space, so "BOJR" does not match.
		/// Comparison ignores case under the current culture, but the listed form is returned, so
		/// "Smith jr" yields "JR". The first matching test wins, and empty is returned for no match
		/// or for null or empty input.
		/// </summary>
		public static string GetSuffix(string tinType, string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}

			if (tinType != "1" && name.StartsWith("*"))
			{
				name = name.Substring(1);
			}

			if (tinType != "1" && !name.StartsWith("*"))
			{
				int index = name.IndexOf(',');
				if (index > -1)
				{
					name = name.Substring(0, index).Trim();
				}
			}

			// Forms with and without a trailing period are listed separately because EndsWith
			// matches literal text. " JR" and " JR." can never both match one name.
			if (name.EndsWith(" JR", StringComparison.CurrentCultureIgnoreCase))
			{
				return "JR";
			}
			if (name.EndsWith(" JR.", StringComparison.CurrentCultureIgnoreCase))
			{
				return "JR.";
			}
			if (name.EndsWith(" SR", StringComparison.CurrentCultureIgnoreCase))
			{
				return "SR";
			}
			if (name.EndsWith(" SR.", StringComparison.CurrentCultureIgnoreCase))
			{
				return "SR.";
			}
			if (name.EndsWith(" PE", StringComparison.CurrentCultureIgnoreCase))
			{
				return "PE";
			}
			if (name.EndsWith(" P.E.", StringComparison.CurrentCultureIgnoreCase))
			{
				return "P.E.";
			}
			// " II" does not catch names ending in " III": for "X III" the last three characters
			// are "III", not " II", so the " III" test below still gets its turn.
			if (name.EndsWith(" II", StringComparison.CurrentCultureIgnoreCase))
			{
				return "II";
			}
			if (name.EndsWith(" III", StringComparison.CurrentCultureIgnoreCase))
			{
				return "III";
			}
			if (name.EndsWith(" IV", StringComparison.CurrentCultureIgnoreCase))
			{
				return "IV";
			}
			if (name.EndsWith(" MD", StringComparison.CurrentCultureIgnoreCase))
			{
				return "MD";
			}
			if (name.EndsWith(" MD.", StringComparison.CurrentCultureIgnoreCase))
			{
				return "MD.";
			}
			if (name.EndsWith(" M D", StringComparison.CurrentCultureIgnoreCase))
			{
				return "M D";
			}
			if (name.EndsWith(" PHD", StringComparison.CurrentCultureIgnoreCase))
			{
				return "PHD";
			}
			if (name.EndsWith(" PHD.", StringComparison.CurrentCultureIgnoreCase))
			{
				return "PHD.";
			}

			// Company endings follow the same rule, so GetLastName trims them too. "ACME INC" with
			// tinType "1" yields "INC", and 8 - 3 - 1 = 4 characters remain, giving "ACME".
			if (name.EndsWith(" CO", StringComparison.CurrentCultureIgnoreCase))
			{
				return "CO";
			}

			if (name.EndsWith(" CO.", StringComparison.CurrentCultureIgnoreCase))
			{
				return "CO.";
			}

			if (name.EndsWith(" INC", StringComparison.CurrentCultureIgnoreCase))
			{
				return "INC";
			}

			if (name.EndsWith(" INC.", StringComparison.CurrentCultureIgnoreCase))
			{
				return "INC.";
			}

			return string.Empty;
		}

		/// <summary>
		/// Stacks the payer name block, the street and city/state/ZIP lines, and a trimmed phone
		/// number, one item per line. The address goes through FormatAddress with no second street
		/// line. The break before the address is added whenever the address is non-empty, without
		/// checking whether a name was written, while the phone step does check.
		/// </summary>
		public static string FormatPayer(string name1, string name2, string address1, string city, string state, string zip, string phone, float maxWidth, string fontName = "Arial", float fontSize = 10f)
		{
			var text = new StringBuilder();

			text.Append(FormatName(name1, name2, maxWidth, fontName, fontSize));

			string addr = FormatAddress(address1, string.Empty, city, state, zip, maxWidth, fontName, fontSize);
			if (addr.Length > 0)
			{
				text.Append(Environment.NewLine);
				text.Append(addr);
			}

			// Null is turned into empty so the Length test below can run on null input.
			if (string.IsNullOrEmpty(phone))
			{
				phone = string.Empty;
			}
			else
			{
				phone = phone.Trim();
			}
			if (phone.Length > 0)
			{
				if (text.Length > 0)
				{
					text.Append(Environment.NewLine);
				}
				text.Append(phone);
			}

			return text.ToString();
		}

		/// <summary>
		/// Same layout as FormatPayer. The one difference is FormatAddress1042s, which prints the
		/// postal code as given instead of inserting a hyphen or a space.
		/// </summary>
		public static string FormatPayer1042s(string name1, string name2, string address1, string city, string state, string zip, string phone, float maxWidth, string fontName = "Arial", float fontSize = 10f)
		{
			var text = new StringBuilder();

			text.Append(FormatName(name1, name2, maxWidth, fontName, fontSize));

			string addr = FormatAddress1042s(address1, string.Empty, city, state, zip, maxWidth, fontName, fontSize);
			if (addr.Length > 0)
			{
				text.Append(Environment.NewLine);
				text.Append(addr);
			}

			if (string.IsNullOrEmpty(phone))
			{
				phone = string.Empty;
			}
			else
			{
				phone = phone.Trim();
			}
			if (phone.Length > 0)
			{
				if (text.Length > 0)
				{
					text.Append(Environment.NewLine);
				}
				text.Append(phone);
			}

			return text.ToString();
		}

		/// <summary>
		/// Looks up one state's ID in a '|'-separated list of "STATE,ID" entries. With
		/// payerStateIDs "CA,111|NY,222" and state "ny", the entry "NY,222" matches without regard
		/// to case and "222" is returned. The comma in the prefix keeps "N" from matching "NY,222".
		/// The first matching entry wins, and empty comes back when either input is empty or
		/// nothing matches. state is not trimmed, so padding prevents a match.
		/// </summary>
		public static string GetPayerStateID(string payerStateIDs, string state)
		{
			string payerStateID = string.Empty;
			if (!string.IsNullOrEmpty(state) && !string.IsNullOrEmpty(payerStateIDs))
			{
				foreach (var stateID in payerStateIDs.Split('|'))
				{
					if (stateID.StartsWith(state + ",", StringComparison.CurrentCultureIgnoreCase))
					{
						payerStateID = stateID.Substring(state.Length + 1);
						break;
					}
				}
			}
			return payerStateID;
		}

		/// <summary>
		/// Trims both names, drops one leading '*' from name1 after trimming (so " *ACME" prints
		/// "ACME"), and joins the non-empty ones with a line break. Two empty names give an empty
		/// string. No comma reordering is done here, unlike in FormatPayeeName.
		/// </summary>
		public static string FormatName(string name1, string name2, float maxWidth, string fontName = "Arial", float fontSize = 10f)
		{
			var text = new StringBuilder();

			if (string.IsNullOrEmpty(name1))
			{
				name1 = string.Empty;
			}
			else
			{
				name1 = name1.Trim();
			}
			if (name1.Length > 0)
			{
				if (name1.StartsWith("*"))
				{
					name1 = name1.Substring(1);
				}
				text.Append(name1);
			}

			if (string.IsNullOrEmpty(name2))
			{
				name2 = string.Empty;
			}
			else
			{
				name2 = name2.Trim();
			}
			if (name2.Length > 0)
			{
				if (text.Length > 0)
				{
					text.Append(Environment.NewLine);
				}
				text.Append(name2);
			}

			return text.ToString();
		}

		/// <summary>
		/// Appends the city/state/ZIP line after the street lines, with the break added only when
		/// that line is non-empty. An empty street part still leaves the break in front of the city
		/// line.
		/// </summary>
		public static string FormatAddress(string address1, string address2, string city, string state, string zip, float maxWidth, string fontName = "Arial", float fontSize = 10f)
		{
			var text = new StringBuilder();

			text.Append(FormatStreetAddress(address1, address2, maxWidth, fontName, fontSize));

			string cityStateZip = FormatCityStateZip(city, state, zip, maxWidth, fontName, fontSize);
			if (cityStateZip.Length > 0)
			{
				text.Append(Environment.NewLine);
				text.Append(cityStateZip);
			}

			return text.ToString();
		}

		/// <summary>
		/// Same shape as FormatAddress but uses FormatCityStateZip1042s, so the postal code is not
		/// reformatted.
		/// </summary>
		public static string FormatAddress1042s(string address1, string address2, string city, string state, string zip, float maxWidth, string fontName = "Arial", float fontSize = 10f)
		{
			var text = new StringBuilder();

			text.Append(FormatStreetAddress(address1, address2, maxWidth, fontName, fontSize));

			string cityStateZip = FormatCityStateZip1042s(city, state, zip, maxWidth, fontName, fontSize);
			if (cityStateZip.Length > 0)
			{
				text.Append(Environment.NewLine);
				text.Append(cityStateZip);
			}

			return text.ToString();
		}

		/// <summary>
		/// Joins the trimmed street lines with delimeter, which falls back to Environment.NewLine
		/// only when it is null. An empty string runs the two lines together, and ", " puts them on
		/// one line. The delimiter is written only when both lines are non-empty.
		/// </summary>
		public static string FormatStreetAddress(string address1, string address2, float maxWidth, string fontName = "Arial", float fontSize = 10f, string delimeter = null)
		{
			var text = new StringBuilder();

			if (delimeter == null)
			{
				delimeter = Environment.NewLine;
			}

			if (string.IsNullOrEmpty(address1))
			{
				address1 = string.Empty;
			}
			else
			{
				address1 = address1.Trim();
			}
			if (address1.Length > 0)
			{
				text.Append(address1);
			}

			if (string.IsNullOrEmpty(address2))
			{
				address2 = string.Empty;
			}
			else
			{
				address2 = address2.Trim();
			}
			if (address2.Length > 0)
			{
				if (text.Length > 0)
				{
					text.Append(delimeter);
				}
				text.Append(address2);
			}

			return text.ToString();
		}

		/// <summary>
		/// Builds "CITY ST  ZIP" from the right: the state gets one leading space, the ZIP two, and
		/// the city is put in front last. "Austin", "TX", "787011234" gives " TX", then "
		/// 78701-1234" is added, then "Austin TX  78701-1234". Missing parts are simply left out,
		/// so with no state the line reads "Austin  78701".
		/// </summary>
		public static string FormatCityStateZip(string city, string state, string zip, float maxWidth, string fontName = "Arial", float fontSize = 10f)
		{
			string line = string.Empty;
			if (!string.IsNullOrEmpty(state))
			{
				state = state.Trim();
				if (state.Length > 0)
				{
					line = " " + state;
				}
			}
			if (!string.IsNullOrEmpty(zip))
			{
				zip = zip.Trim();
				if (zip.Length > 0)
				{
					// state was trimmed above, so a padded province code still finds its key in
					// CanadianProvincesList.Default. For such a state the code is split after
					// three characters, so "A1B2C3" becomes "A1B 2C3". Any other state gets a
					// hyphen after five characters, and a ZIP of five or fewer characters prints
					// as is.
					if (!string.IsNullOrEmpty(state) && CanadianProvincesList.Default.ContainsKey(state))
					{
						if (zip.Length > 3)
						{
							zip = zip.Substring(0, 3) + " " + zip.Substring(3);
						}
					}
					else
					{
						if (zip.Length > 5)
						{
							zip = zip.Substring(0, 5) + "-" + zip.Substring(5);
						}
					}
					line += "  " + zip;
				}
			}
			if (!string.IsNullOrEmpty(city))
			{
				city = city.Trim();
				if (city.Length > 0)
				{
					line = city + line;
				}
			}

			return line;
		}

		/// <summary>
		/// Assembles the line the same way as FormatCityStateZip, but the postal code is only
		/// trimmed, never split or hyphenated.
		/// </summary>
		public static string FormatCityStateZip1042s(string city, string state, string zip, float maxWidth, string fontName = "Arial", float fontSize = 10f)
		{
			string line = string.Empty;
			if (!string.IsNullOrEmpty(state))
			{
				state = state.Trim();
				if (state.Length > 0)
				{
					line = " " + state;
				}
			}
			if (!string.IsNullOrEmpty(zip))
			{
				zip = zip.Trim();
				if (zip.Length > 0)
				{
					line += "  " + zip;
				}
			}
			if (!string.IsNullOrEmpty(city))
			{
				city = city.Trim();
				if (city.Length > 0)
				{
					line = city + line;
				}
			}

			return line;
		}

		/// <summary>
		/// Keeps the space-separated words before the first comma up to, but not including, the
		/// first word that is exactly "JR" (case-sensitive); words after it are dropped. "SMITH
		/// JR,JOHN" splits to "SMITH" and "JR", the loop stops at index 1, and joining one word
		/// gives "SMITH". Without "JR", the loop runs to the end and every word is kept. With no
		/// comma, the whole trimmed name is returned.
		/// </summary>
		public static string GetLastFromName(string name)
		{
			string last = string.Empty;
			if (!string.IsNullOrEmpty(name))
			{
				int index = name.IndexOf(',');
				if (index >= 0)
				{
					var nameParts = name.Substring(0, index).Split(' ');
					int lastIndex = 0;
					for (lastIndex = 0; lastIndex < nameParts.Length; lastIndex++)
					{
						if (nameParts[lastIndex] == "JR")
						{
							break;
						}
					}
					// Split keeps empty entries, so repeated spaces come back unchanged in the
					// joined text, and this branch does not trim.
					last = string.Join(" ", nameParts, 0, lastIndex);
				}
				else
				{
					last = name.Trim();
				}
			}
			return last;
		}

		/// <summary>
		/// Returns the trimmed second comma-separated part, so "SMITH, JOHN A" gives "JOHN A". Text
		/// after a second comma is ignored, and a name with no comma yields empty.
		/// </summary>
		public static string GetFirstAndInitialFromName(string name)
		{
			string firstName = string.Empty;
			if (!string.IsNullOrEmpty(name))
			{
				var parts = name.Split(',');
				if (parts.Length > 1)
				{
					firstName = parts[1].Trim();
				}
			}
			return firstName;
		}

		/// <summary>
		/// Splits on spaces and commas and returns the first token equal to a listed suffix,
		/// keeping the token's own casing, so "Smith, John jr." yields "jr.". Unlike GetSuffix, the
		/// suffix may sit anywhere in the name. name must not be null, since Split is called
		/// without a check.
		/// </summary>
		public static string GetSuffixFromName(string name)
		{
			string suffix = string.Empty;
			var parts = name.Split(new char[] { ' ', ',' });
			foreach (var p in parts)
			{
				if (p.Equals("JR", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("JR.", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("SR", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("SR.", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("PE", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("P.E.", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("II", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("III", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("IV", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("MD", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("M D", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("M.D..", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("PHD", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("PHD.", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("CO", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("CO.", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("INC", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("INC.", StringComparison.CurrentCultureIgnoreCase)
						|| p.Equals("LTD", StringComparison.CurrentCultureIgnoreCase))
				{
					suffix = p;
					break;
				}
			}
			return suffix;
		}

		/// <summary>
		/// When maskTin is set and tin is non-empty, replaces all but the tail of tin with X's;
		/// otherwise tin is returned unchanged. tinType "1" or a '-' in the third position selects
		/// "XX-XXX" and keeps characters from index 6, so "12-3456789" becomes "XX-XXX6789". Any
		/// other value uses "XXX-XX-" and keeps characters from index 7, so "123-45-6789" becomes
		/// "XXX-XX-6789". A tin too short for the length test gets the bare mask. Reading tin[2]
		/// needs three characters unless tinType is "1", which is tested first.
		/// </summary>
		public static string MaskTin(string tin, string tinType, bool maskTin)
		{
			string maskedTin;
			if (maskTin && !string.IsNullOrEmpty(tin))
			{
				if (tinType == "1" || tin[2] == '-')
				{
					maskedTin = "XX-XXX";
					if (tin.Length > 7)
					{
						maskedTin += tin.Substring(6);
					}
				}
				else
				{
					maskedTin = "XXX-XX-";
					if (tin.Length > 8)
					{
						maskedTin += tin.Substring(7);
					}
				}
			}
			else
			{
				maskedTin = tin;
			}
			return maskedTin;
		}

		/// <summary>
		/// Parses with double.TryParse under the current culture and reformats with the given .NET
		/// format string. "1234.5" with "N2" gives "1,234.50" under an en-US culture. Text that
		/// does not parse, null included, is returned as received.
		/// </summary>
		public static string FormatNumber(string amount, string format)
		{
			double d = 0;
			if (double.TryParse(amount, out d))
			{
				return d.ToString(format);
			}
			return amount;
		}

		/// <summary>
		/// Normalises a money string to two decimals or hides zeros. Commas and '$' are stripped
		/// first, so "$1,234.5" becomes "1234.5" and prints "1234.50". A zero, or text that
		/// decimal.TryParse rejects (it leaves dAmount at zero), prints "0" when printZero is set
		/// and empty otherwise.
		/// </summary>
		public static string FormatAmount(string amount, string corrected)
		{
			string formattedAmount = string.Empty;
			if (!string.IsNullOrEmpty(amount))
			{
				amount = amount.Replace(",", "").Replace("$", "").Trim();

				// A corrected value of "Y", "O" or "C", in any case, turns on zero printing.
				bool printZero = "Y".Equals(corrected, StringComparison.CurrentCultureIgnoreCase)
						|| "O".Equals(corrected, StringComparison.CurrentCultureIgnoreCase)
						|| "C".Equals(corrected, StringComparison.CurrentCultureIgnoreCase);

				int index;
				// An embedded "PRINTZERO" marker also turns it on. Only its first occurrence is
				// removed, using its nine-character length. If nothing is left, as with
				// "PRINTZERO" alone, the Length check below returns empty rather than "0", while
				// "0PRINTZERO" leaves "0" and prints "0".
				if ((index = amount.IndexOf("PRINTZERO", StringComparison.CurrentCultureIgnoreCase)) >= 0)
				{
					printZero = true;
					amount = amount.Remove(index, 9);
				}

				if (amount.Length > 0)
				{
					decimal dAmount;
					decimal.TryParse(amount, out dAmount);
					if (dAmount == decimal.Zero)
					{
						if (printZero)
						{
							formattedAmount = "0";
						}
						else
						{
							formattedAmount = string.Empty;
						}
					}
					else
					{
						// Negative values keep their sign, so "-5" gives "-5.00". The decimal
						// separator follows the current culture.
						formattedAmount = dAmount.ToString("0.00");
					}
				}
			}
			return formattedAmount;
		}

		/// <summary>
		/// A non-empty otherDescription is returned as is. Otherwise only the first character of
		/// wager picks the label, so "12" gives "HORSE RACE". Any other leading character, or an
		/// empty wager, gives empty.
		/// </summary>
		public static string GetW2WagerType(string wager, string otherDescription)
		{
			if (!string.IsNullOrEmpty(otherDescription))
			{
				return otherDescription;
			}

			if (!string.IsNullOrEmpty(wager))
			{
				if (wager.StartsWith("1"))
				{
					return "HORSE RACE";
				}
				if (wager.StartsWith("2"))
				{
					return "DOG RACE";
				}
				if (wager.StartsWith("3"))
				{
					return "JAI-ALAI";
				}
				if (wager.StartsWith("4"))
				{
					return "LOTTERY";
				}
				if (wager.StartsWith("5"))
				{
					return "KENO";
				}
				if (wager.StartsWith("6"))
				{
					return "BINGO";
				}
				if (wager.StartsWith("7"))
				{
					return "SLOT MACHINE";
				}
				if (wager.StartsWith("8"))
				{
					return "POKER WINNINGS";
				}
				if (wager.StartsWith("9"))
				{
					return "OTHER";
				}
				return string.Empty;
			}

			return string.Empty;
		}

		/// <summary>
		/// Turns a country value into a printable name. A value longer than three characters is cut
		/// after its third character, so "FR|FRANCE" yields "FRANCE" without a table lookup.
		/// Shorter values go through the table, and an unknown code is echoed back as the name. Any
		/// result equal to one of the placeholder names checked at the end becomes empty, whichever
		/// branch produced it.
		/// </summary>
		public static string Get1042SCountry(string countryCode)
		{
			string countryName = string.Empty;
			if (!string.IsNullOrEmpty(countryCode))
			{
				// countryCode can be "XX|country name" or "XX"
				if (countryCode.Length > 3)
				{
					countryName = countryCode.Substring(3);
				}
				else
				{
					// The switch is case-sensitive and lists only two-letter codes, so a
					// three-character value or lowercase "fr" falls to the default and is returned
					// as typed.
					switch (countryCode)
					{
						case "AF":
							countryName = "AFGHANISTAN";
							break;

						case "AX":
							countryName = "AKROTIRI";
							break;

						case "AL":
							countryName = "ALBANIA";
							break;

						case "AG":
							countryName = "ALGERIA";
							break;

						case "AQ":
							countryName = "AMERICAN SAMOA";
							break;

						case "AN":
							countryName = "ANDORRA";
							break;

						case "AO":
							countryName = "ANGOLA";
							break;

						case "AV":
							countryName = "ANGUILLA";
							break;

						case "AY":
							countryName = "ANTARCTICA";
							break;

						case "AC":
							countryName = "ANTIGUA & BARBUDA";
							break;

						case "AR":
							countryName = "ARGENTINA";
							break;

						case "AM":
							countryName = "ARMENIA";
							break;

						case "AA":
							countryName = "ARUBA";
							break;

						case "AT":
							countryName = "ASHMORE & CARTIER ISL";
							break;

						case "AS":
							countryName = "AUSTRALIA";
							break;

						case "AU":
							countryName = "AUSTRIA";
							break;

						case "AJ":
							countryName = "AZERBAIJAN";
							break;

						case "BF":
							countryName = "BAHAMAS";
							break;

						case "BA":
							countryName = "BAHRAIN";
							break;

						case "FQ":
							countryName = "BAKER ISL";
							break;

						case "BG":
							countryName = "BANGLADESH";
							break;

						case "BB":
							countryName = "BARBADOS";
							break;

						case "BO":
							countryName = "BELARUS";
							break;

						case "BE":
							countryName = "BELGIUM";
							break;

						case "BH":
							countryName = "BELIZE";
							break;

						case "BN":
							countryName = "BENIN";
							break;

						case "BD":
							countryName = "BERMUDA";
							break;

						case "BT":
							countryName = "BHUTAN";
							break;

						case "BL":
							countryName = "BOLIVIA";
							break;

						case "BK":
							countryName = "BOSNIA-HERZEGOVINA";
							break;

						case "BC":
							countryName = "BOTSWANA";
							break;

						case "BV":
							countryName = "BOUVET ISL";
							break;

						case "BR":
							countryName = "BRAZIL";
							break;

						case "IO":
							countryName = "BRIT IND OCEAN TR";
							break;

						case "VI":
							countryName = "BRIT VIRGIN ISL";
							break;

						case "BX":
							countryName = "BRUNEI";
							break;

						case "BU":
							countryName = "BULGARIA";
							break;

						case "UV":
							countryName = "BURKINA FASO";
							break;

						case "BM":
							countryName = "BURMA";
							break;

						case "BY":
							countryName = "BURUNDI";
							break;

						case "CB":
							countryName = "CAMBODIA";
							break;

						case "CM":
							countryName = "CAMEROON";
							break;

						case "CA":
							countryName = "CANADA";
							break;

						case "CV":
							countryName = "CAPE VERDE";
							break;

						case "CJ":
							countryName = "CAYMAN ISL";
							break;

						case "CT":
							countryName = "CNTRL AFRICAN REP";
							break;

						case "CD":
							countryName = "CHAD";
							break;

						case "CI":
							countryName = "CHILE";
							break;

						case "CH":
							countryName = "CHINA";
							break;

						case "KT":
							countryName = "CHRISTMAS ISL";
							break;

						case "IP":
							countryName = "CLIPPERTON ISL";
							break;

						case "CK":
							countryName = "COCOS(KEELING)ISL";
							break;

						case "CO":
							countryName = "COLOMBIA";
							break;

						case "CN":
							countryName = "COMOROS";
							break;

						case "CF":
							countryName = "CONGO(BRAZZAVILLE)";
							break;

						case "CG":
							countryName = "CONGO(KINSHASA)";
							break;

						case "CW":
							countryName = "COOK ISL";
							break;

						case "CR":
							countryName = "CORAL SEA ISL TERR";
							break;

						case "CS":
							countryName = "COSTA RICA";
							break;

						case "IV":
							countryName = "COTE DIVOIRE(IVORY COAST)";
							break;

						case "HR":
							countryName = "CROATIA";
							break;

						case "CU":
							countryName = "CUBA";
							break;

						case "UC":
							countryName = "CURACAO";
							break;

						case "CY":
							countryName = "CYPRUS";
							break;

						case "EZ":
							countryName = "CZECH REPUBLIC";
							break;

						case "DA":
							countryName = "DENMARK";
							break;

						case "DX":
							countryName = "DHEKELIA";
							break;

						case "DJ":
							countryName = "DJIBOUTI";
							break;

						case "DO":
							countryName = "DOMINICA";
							break;

						case "DR":
							countryName = "DOMINICAN REP";
							break;

						case "TT":
							countryName = "EAST TIMOR";
							break;

						case "EC":
							countryName = "ECUADOR";
							break;

						case "EG":
							countryName = "EGYPT";
							break;

						case "ES":
							countryName = "EL SALVADOR";
							break;

						case "EK":
							countryName = "EQUATORIAL GUINEA";
							break;

						case "ER":
							countryName = "ERITREA";
							break;

						case "EN":
							countryName = "ESTONIA";
							break;

						case "ET":
							countryName = "ETHIOPIA";
							break;

						case "FK":
							countryName = "FALKLAND ISL(ISLAS MALVINAS)";
							break;

						case "FO":
							countryName = "FAROE ISL";
							break;

						case "FM":
							countryName = "FEDERATED STATES OF MICRONESIA";
							break;

						case "FJ":
							countryName = "FIJI";
							break;

						case "FI":
							countryName = "FINLAND";
							break;

						case "FR":
							countryName = "FRANCE";
							break;

						case "FP":
							countryName = "FRENCH POLYNESIA";
							break;

						case "FS":
							countryName = "FRENCH S & ANTARCTIC LANDS";
							break;

						case "GB":
							countryName = "GABON";
							break;

						case "GA":
							countryName = "THE GAMBIA";
							break;

						case "GG":
							countryName = "GEORGIA";
							break;

						case "GM":
							countryName = "GERMANY";
							break;

						case "GH":
							countryName = "GHANA";
							break;

						case "GI":
							countryName = "GIBRALTAR";
							break;

						case "GR":
							countryName = "GREECE";
							break;

						case "GL":
							countryName = "GREENLAND";
							break;

						case "GJ":
							countryName = "GRENADA";
							break;

						case "GQ":
							countryName = "GUAM";
							break;

						case "GT":
							countryName = "GUATEMALA";
							break;

						case "GK":
							countryName = "GUERNSEY";
							break;

						case "GV":
							countryName = "GUINEA";
							break;

						case "PU":
							countryName = "GUINEA-BISSAU";
							break;

						case "GY":
							countryName = "GUYANA";
							break;

						case "HA":
							countryName = "HAITI";
							break;

						case "HM":
							countryName = "HEARD ISL & MCDONALD ISL";
							break;

						case "VT":
							countryName = "HOLY SEE";
							break;

						case "HO":
							countryName = "HONDURAS";
							break;

						case "HK":
							countryName = "HONG KONG";
							break;

						case "HQ":
							countryName = "HOWLAND ISL";
							break;

						case "HU":
							countryName = "HUNGARY";
							break;

						case "IC":
							countryName = "ICELAND";
							break;

						case "IN":
							countryName = "INDIA";
							break;

						case "ID":
							countryName = "INDONESIA";
							break;

						case "IR":
							countryName = "IRAN";
							break;

						case "IZ":
							countryName = "IRAQ";
							break;

						case "EI":
							countryName = "IRELAND";
							break;

						case "IS":
							countryName = "ISRAEL";
							break;

						case "IT":
							countryName = "ITALY";
							break;

						case "JM":
							countryName = "JAMAICA";
							break;

						case "JN":
							countryName = "JAN MAYEN";
							break;

						case "JA":
							countryName = "JAPAN";
							break;

						case "DQ":
							countryName = "JARVIS ISL";
							break;

						case "JE":
							countryName = "JERSEY";
							break;

						case "JQ":
							countryName = "JOHNSTON ATOLL";
							break;

						case "JO":
							countryName = "JORDAN";
							break;

						case "KZ":
							countryName = "KAZAKHSTAN";
							break;

						case "KE":
							countryName = "KENYA";
							break;

						case "KQ":
							countryName = "KINGMAN REEF";
							break;

						case "KR":
							countryName = "KIRIBATI";
							break;

						case "KN":
							countryName = "KOREA DEM PEOPLES REP N";
							break;

						case "KS":
							countryName = "KOREA, REPUBLIC OF(SOUTH)";
							break;

						case "KV":
							countryName = "KOSOVO";
							break;

						case "KU":
							countryName = "KUWAIT";
							break;

						case "KG":
							countryName = "KYRGYZSTAN";
							break;

						case "LA":
							countryName = "LAOS";
							break;

						case "LG":
							countryName = "LATVIA";
							break;

						case "LE":
							countryName = "LEBANON";
							break;

						case "LT":
							countryName = "LESOTHO";
							break;

						case "LI":
							countryName = "LIBERIA";
							break;

						case "LY":
							countryName = "LIBYA";
							break;

						case "LS":
							countryName = "LIECHTENSTEIN";
							break;

						case "LH":
							countryName = "LITHUANIA";
							break;

						case "LU":
							countryName = "LUXEMBOURG";
							break;

						case "MC":
							countryName = "MACAU";
							break;

						case "MK":
							countryName = "MACEDONIA";
							break;

						case "MA":
							countryName = "MADAGASCAR";
							break;

						case "MI":
							countryName = "MALAWI";
							break;

						case "MY":
							countryName = "MALAYSIA";
							break;

						case "MV":
							countryName = "MALDIVES";
							break;

						case "ML":
							countryName = "MALI";
							break;

						case "MT":
							countryName = "MALTA";
							break;

						case "IM":
							countryName = "MAN, ISLE OF";
							break;

						case "RM":
							countryName = "MARSHALL ISL";
							break;

						case "MR":
							countryName = "MAURITANIA";
							break;

						case "MP":
							countryName = "MAURITIUS";
							break;

						case "MX":
							countryName = "MEXICO";
							break;

						case "MQ":
							countryName = "MIDWAY ISL";
							break;

						case "MD":
							countryName = "MOLDOVA";
							break;

						case "MN":
							countryName = "MONACO";
							break;

						case "MG":
							countryName = "MONGOLIA";
							break;

						case "MJ":
							countryName = "MONTENEGRO";
							break;

						case "MH":
							countryName = "MONTSERRAT";
							break;

						case "MO":
							countryName = "MOROCCO";
							break;

						case "MZ":
							countryName = "MOZAMBIQUE";
							break;

						case "WA":
							countryName = "NAMIBIA";
							break;

						case "NR":
							countryName = "NAURU";
							break;

						case "BQ":
							countryName = "NAVASSA ISL";
							break;

						case "NP":
							countryName = "NEPAL";
							break;

						case "NL":
							countryName = "NETHERLANDS";
							break;

						case "NC":
							countryName = "NEW CALEDONIA";
							break;

						case "NZ":
							countryName = "NEW ZEALAND";
							break;

						case "NU":
							countryName = "NICARAGUA";
							break;

						case "NG":
							countryName = "NIGER";
							break;

						case "NI":
							countryName = "NIGERIA";
							break;

						case "NE":
							countryName = "NIUE";
							break;

						case "NF":
							countryName = "NORFOLK ISL";
							break;

						case "CQ":
							countryName = "N MARIANA ISL";
							break;

						case "NO":
							countryName = "NORWAY";
							break;

						case "MU":
							countryName = "OMAN";
							break;

						case "PK":
							countryName = "PAKISTAN";
							break;

						case "PS":
							countryName = "PALAU";
							break;

						case "LQ":
							countryName = "PALMYRA ATOLL";
							break;

						case "PM":
							countryName = "PANAMA";
							break;

						case "PP":
							countryName = "PAPUA-NEW GUINEA";
							break;

						case "PF":
							countryName = "PARACEL ISL";
							break;

						case "PA":
							countryName = "PARAGUAY";
							break;

						case "PE":
							countryName = "PERU";
							break;

						case "RP":
							countryName = "PHILIPPINES";
							break;

						case "PC":
							countryName = "PITCAIRN ISL";
							break;

						case "PL":
							countryName = "POLAND";
							break;

						case "PO":
							countryName = "PORTUGAL";
							break;

						case "RQ":
							countryName = "PUERTO RICO";
							break;

						case "QA":
							countryName = "QATAR";
							break;

						case "RO":
							countryName = "ROMANIA";
							break;

						case "RS":
							countryName = "RUSSIA";
							break;

						case "RW":
							countryName = "RWANDA";
							break;

						case "TB":
							countryName = "ST BARTHELEMY";
							break;

						case "RN":
							countryName = "ST MARTIN";
							break;

						case "WS":
							countryName = "SAMOA";
							break;

						case "SM":
							countryName = "SAN MARINO";
							break;

						case "TP":
							countryName = "SAO TOME PRINCIPE";
							break;

						case "SA":
							countryName = "SAUDI ARABIA";
							break;

						case "SG":
							countryName = "SENEGAL";
							break;

						case "RI":
							countryName = "SERBIA";
							break;

						case "SE":
							countryName = "SEYCHELLES";
							break;

						case "SL":
							countryName = "SIERRA LEONE";
							break;

						case "SN":
							countryName = "SINGAPORE";
							break;

						case "NN":
							countryName = "SINT MAARTEN";
							break;

						case "LO":
							countryName = "SLOVAKIA";
							break;

						case "SI":
							countryName = "SLOVENIA";
							break;

						case "BP":
							countryName = "SOLOMON ISL";
							break;

						case "SO":
							countryName = "SOMALIA";
							break;

						case "SF":
							countryName = "S AFRICA";
							break;

						case "SX":
							countryName = "S GEORGIA & S SANDWICH ISL";
							break;

						case "OD":
							countryName = "S SUDAN";
							break;

						case "SP":
							countryName = "SPAIN";
							break;

						case "PG":
							countryName = "SPRATLY ISL";
							break;

						case "CE":
							countryName = "SRI LANKA";
							break;

						case "SH":
							countryName = "ST HELENA, ASCENSION, TRISTAN DA CUNHA";
							break;

						case "SC":
							countryName = "ST KITTS AND NEVIS";
							break;

						case "ST":
							countryName = "ST LUCIA ISL";
							break;

						case "SB":
							countryName = "ST PIERRE AND MIQUELON";
							break;

						case "VC":
							countryName = "ST VINCENT AND GRENADINES";
							break;

						case "SU":
							countryName = "SUDAN";
							break;

						case "NS":
							countryName = "SURINAME";
							break;

						case "SV":
							countryName = "SVALBARD";
							break;

						case "WZ":
							countryName = "SWAZILAND";
							break;

						case "SW":
							countryName = "SWEDEN";
							break;

						case "SZ":
							countryName = "SWITZERLAND";
							break;

						case "SY":
							countryName = "SYRIA";
							break;

						case "TW":
							countryName = "TAIWAN";
							break;

						case "TI":
							countryName = "TAJIKISTAN";
							break;

						case "TZ":
							countryName = "TANZANIA";
							break;

						case "TH":
							countryName = "THAILAND";
							break;

						case "TO":
							countryName = "TOGO";
							break;

						case "TL":
							countryName = "TOKELAU";
							break;

						case "TN":
							countryName = "TONGA";
							break;

						case "TD":
							countryName = "TRINIDAD AND TOBAGO";
							break;

						case "TS":
							countryName = "TUNISIA";
							break;

						case "TU":
							countryName = "TURKEY";
							break;

						case "TX":
							countryName = "TURKMENISTAN";
							break;

						case "TK":
							countryName = "TURKS AND CAICOS ISL";
							break;

						case "TV":
							countryName = "TUVALU";
							break;

						case "UG":
							countryName = "UGANDA";
							break;

						case "UP":
							countryName = "UKRAINE";
							break;

						case "AE":
							countryName = "UNITED ARAB EMIRATES";
							break;

						case "UK":
							countryName = "UNITED KINGDOM";
							break;

						case "UY":
							countryName = "URUGUAY";
							break;

						case "UZ":
							countryName = "UZBEKISTAN";
							break;

						case "NH":
							countryName = "VANUATU";
							break;

						case "VE":
							countryName = "VENEZUELA";
							break;

						case "VM":
							countryName = "VIETNAM";
							break;

						case "VQ":
							countryName = "VIRGIN ISL";
							break;

						case "WQ":
							countryName = "WAKE ISL";
							break;

						case "WF":
							countryName = "WALLIS AND FUTUNA";
							break;

						case "WI":
							countryName = "W SAHARA";
							break;

						case "YM":
							countryName = "YEMEN(ADEN)";
							break;

						case "ZA":
							countryName = "ZAMBIA";
							break;

						case "ZI":
							countryName = "ZIMBABWE";
							break;

						case "OC":
							countryName = "OTHER COUNTRY";
							break;

						default:
							countryName = countryCode;
							break;
					}
				}
				// Placeholder names are blanked without regard to case. "OC" maps to "OTHER
				// COUNTRY" above and so ends up empty, as does "OC|OTHER COUNTRY" from the first
				// branch.
				if (countryName.Equals("OTHER COUNTRY", StringComparison.CurrentCultureIgnoreCase)
						|| countryName.Equals("UNKNOWN COUNTRY", StringComparison.CurrentCultureIgnoreCase)
						|| countryName.Equals("QUALIFIED INTERMEDIARY", StringComparison.CurrentCultureIgnoreCase)
						|| countryName.Equals("WH FOREIGN PARTNERSHIP", StringComparison.CurrentCultureIgnoreCase)
						|| countryName.Equals("WH FOREIGN TRUST", StringComparison.CurrentCultureIgnoreCase))
				{
					countryName = string.Empty;
				}
			}

			return countryName;
		}
		/// <summary>
		/// Reduces a country value to its first two characters and rewrites some codes to others.
		/// "A2|..." and "A3" both become "AE", and "U1" to "U5", "XE", "XN", "XS" and "XW" all
		/// become "UK". Any other prefix is returned as the two characters. Null or empty input
		/// comes back unchanged because country starts as countryCode. The switch is
		/// case-sensitive.
		/// </summary>
		public static string Get1042SCountryCode(string countryCode)
		{
			string country = countryCode;
			if (!string.IsNullOrEmpty(countryCode))
			{
				// countryCode can be "XX|country name" or "XX"
				if (countryCode.Length > 2)
				{
					country = countryCode.Substring(0, 2);
				}
				switch (country)
				{
					case "A1":
						country = "AC";
						break;
					case "A2":
					case "A3":
						country = "AE";
						break;
					case "A4":
						country = "AT";
						break;
					case "B1":
						country = "BF";
						break;
					case "B2":
						country = "BK";
						break;
					case "C1":
						country = "CG";
						break;
					case "F1":
						country = "FP";
						break;
					case "F2":
						country = "FS";
						break;
					case "H1":
						country = "HM";
						break;
					case "J1":
						country = "JA";
						break;
					case "M1":
						country = "MY";
						break;
					case "N1":
						country = "NT";
						break;
					case "R1":
						country = "R1";
						break;
					case "S1":
						country = "SP";
						break;
					case "S2":
						country = "SB";
						break;
					case "S3":
					case "S4":
						country = "SC";
						break;
					case "S5":
						country = "SX";
						break;
					case "T1":
						country = "TD";
						break;
					case "T2":
						country = "TK";
						break;
					case "T3":
						country = "TP";
						break;
					case "U1":
					case "U2":
					case "U3":
					case "U4":
					case "U5":
					case "XE":
					case "XN":
					case "XS":
					case "XW":
						country = "UK";
						break;
					case "V1":
					case "V2":
						country = "VC";
						break;
					case "V3":
					case "V4":
						country = "VI";
						break;
					case "V5":
						country = "VT";
						break;
					case "W1":
						country = "WF";
						break;
				}
			}
			return country;
		}
		/// <summary>
		/// Result of ParseName, which sets every field to empty rather than null before filling any
		/// of them.
		/// </summary>
		public struct Name
		{
			public string FirstName;
			public string MiddleName;
			public string LastName;
			public string Suffix;
		}
		/// <summary>
		/// Splits a name into first, middle, last and suffix. A comma after position 0 selects the
		/// "LAST SUFFIX, FIRST MIDDLE" reading; otherwise the name is read as "FIRST MIDDLE LAST
		/// SUFFIX". Null or empty input gives all-empty fields.
		/// </summary>
		public static Name ParseName(string name)
		{
			// Suffixes are whole words compared without regard to case and without periods, so
			// "JR." is not recognised here.
			var suffixes = new string[]
			{
				"JR", "SR", "PE", "II", "III", "IV",
				"MD", "PHD", "CO", "INC", "JD", "ESQ", "LTD", "DDS", "DVM"
			};

			var ret = new Name
			{
				FirstName = string.Empty,
				MiddleName = string.Empty,
				LastName = string.Empty,
				Suffix = string.Empty
			};

			if (!string.IsNullOrEmpty(name))
			{
				int idx = name?.IndexOf(',') ?? -1;
				// Because idx must be above 0, a name that starts with a comma goes to the
				// no-comma branch, where the comma stays part of the first word.
				if (idx > 0)
				{
					var lasts = name.Substring(0, idx).Split(new char [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

					// Words before the comma build LastName until the first suffix word, which
					// becomes Suffix; any words after it are dropped. "VAN DYKE JR, JOHN" gives
					// LastName "VAN DYKE" and Suffix "JR".
					foreach (var p in lasts)
					{
						if (suffixes.Any(s => string.Equals(p, s, StringComparison.CurrentCultureIgnoreCase)))
						{
							ret.Suffix = p;
							break;
						}

						if (!string.IsNullOrEmpty(ret.LastName))
						{
							ret.LastName += " ";
						}
						ret.LastName += p;
					}

					// After the comma, the final word becomes MiddleName when there are two or
					// more words, and the rest join into FirstName. " MARY ANN LEE" gives
					// FirstName "MARY ANN" and MiddleName "LEE", while a single word fills only
					// FirstName.
					var firsts = name.Substring(idx + 1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					int count = firsts.Length;
					if (firsts.Length > 1)
					{
						ret.MiddleName = firsts.Last();
						count--;
					}
					for (int i = 0; i < count; i++)
					{
						if (!string.IsNullOrEmpty(ret.FirstName))
						{
							ret.FirstName += " ";
						}
						ret.FirstName += firsts[i];
					}
				}
				else
				{
					// The '*' prefix is stripped only in this branch; in the comma branch it stays
					// on the last name.
					if (name.StartsWith("*"))
					{
						name = name.Substring(1);
					}
					var nameParts = name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					int count = nameParts.Length;
					// Only the final word is tested as a suffix, so "JOHN JR SMITH" keeps "JR" as
					// an ordinary word.
					if (count > 0 && suffixes.Any(s => string.Equals(nameParts[count - 1], s, StringComparison.CurrentCultureIgnoreCase)))
					{
						ret.Suffix = nameParts[count - 1];
						count--;
					}
					int lastCount = count;
					// Walks backward from the last word, which becomes LastName. Each earlier
					// two-character word is put in front of it while the name has more than two
					// words, and the walk stops at the first other word. count drops once per word
					// taken, so it ends as the number of words left for the first and middle
					// names. "JOHN AB SMITH" gives LastName "AB SMITH" with count 1, while "AB
					// SMITH" keeps "AB" as FirstName.
					for (int i = lastCount - 1; i >= 0; i--)
					{
						if (string.IsNullOrEmpty(ret.LastName))
						{
							ret.LastName = nameParts[i];
						}
						else
						{
							if (nameParts[i].Length == 2 && lastCount > 2) // assume it is middle initial in last name
							{
								ret.LastName = nameParts[i] + " " + ret.LastName;
							}
							else
							{
								break;
							}
						}
						count--;
					}
					// The remaining words fill FirstName and then MiddleName. Each further word
					// pushes the current middle name into FirstName, so whenever two or more words
					// remain, the last of them is the middle name. "MARY ANN LEE JONES" ends as
					// FirstName "MARY ANN", MiddleName "LEE", LastName "JONES".
					for (int i = 0; i < count; i++)
					{
						if (string.IsNullOrEmpty(ret.FirstName))
						{
							ret.FirstName = nameParts[i];
						}
						else if (string.IsNullOrEmpty(ret.MiddleName))
						{
							ret.MiddleName = nameParts[i];
						}
						else
						{
							ret.FirstName += " " + ret.MiddleName;
							ret.MiddleName = nameParts[i];
						}
					}
				}
			}
			return ret;
		}
	}
}
