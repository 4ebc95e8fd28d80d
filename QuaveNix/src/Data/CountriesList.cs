/*
 * Builds a lookup table from two-letter country codes to upper-case country names. The table is
 * filled once in the constructor, so each instance holds the full set as soon as it exists.
 * Callers either share the static Default instance or create their own when they need a blank
 * first entry. Keys are compared with the dictionary's default comparer, which is ordinal and
 * case-sensitive, so "us" will not find "US".
 */
using System.Collections.Generic;

namespace QuaveNix.Data
{
  /// <summary>
  /// Inherits Dictionary directly, so callers read, enumerate, add and remove entries through the
  /// standard dictionary members. Nothing stops a caller from changing the contents after
  /// construction.
  /// </summary>
  public class CountriesList : Dictionary<string, string>
  {
    /// <summary>
    /// A single shared instance, built on first use of the class, with no blank entry. It is still
    /// a mutable Dictionary, so any Add or Remove made through Default is seen by every other
    /// caller that reads it.
    /// </summary>
    public static CountriesList Default { get; } = new CountriesList();

    /// <summary>
    /// Chains to the main constructor with false, so the table holds only the real codes and no
    /// blank entry.
    /// </summary>
    public CountriesList() : this(false) { }

    /// <summary>
    /// Fills the table through Dictionary.Add, which throws ArgumentException on a repeated key.
    /// Each code can therefore appear only once, and the constructor fails if a duplicate is added.
    /// With inclueBlank false the table holds 258 entries, and with it true it holds 259.
    /// </summary>
    public CountriesList(bool inclueBlank)
    {
      // The blank pair maps the empty string to the empty string. Lookups of an empty code then
      // succeed instead of throwing KeyNotFoundException, and a list bound to this dictionary gets
      // an empty first choice. Because it is added before the countries, it is the first entry
      // inserted.
      if (inclueBlank)
      {
        Add(string.Empty, string.Empty);
      }

      // Entries are added roughly in order of the country name. Dictionary's contract does not
      // guarantee enumeration order, so code that needs a sorted list should sort explicitly
      // rather than depend on this sequence.
      Add("AF", "AFGHANISTAN");
      Add("AX", "AKROTIRI");
      Add("AL", "ALBANIA");
      Add("AG", "ALGERIA");
      Add("AQ", "AMERICAN SAMOA");
      Add("AN", "ANDORRA");
      Add("AO", "ANGOLA");
      Add("AV", "ANGUILLA");
      Add("AY", "ANTARCTICA");
      Add("AC", "ANTIGUA BARBUDA");
      Add("AR", "ARGENTINA");
      Add("AM", "ARMENIA");
      Add("AA", "ARUBA");
      Add("AT", "ASHMORE CATIER ISLAND");
      Add("AS", "AUSTRALIA");
      Add("AU", "AUSTRIA");
      Add("AJ", "AZERBIFAN");
      Add("BF", "BAHAMAS");
      Add("BA", "BAHRAIN");
      Add("FQ", "BAKER ISLAND");
      Add("BG", "BANGLADESH");
      Add("BB", "BARBADOS");
      Add("BO", "BELARUS");
      Add("BE", "BELGIUM");
      Add("BH", "BELIZE");
      Add("BN", "BENIN");
      Add("BD", "BERMUDA");
      Add("BT", "BHUTAN");
      Add("BL", "BOLIVIA");
      Add("BK", "BOSNIA HERZEGOVINA");
      Add("BC", "BOTSWANA");
      Add("BR", "BRAZIL");
      Add("IO", "BRITISH INDEAN OCEAN TERRITORY");
      Add("VI", "BRITISH VIRGIN ISLANDS");
      Add("BX", "BRUNEI");
      Add("BU", "BULGARIA");
      Add("UV", "BURKINA FASO");
      Add("BM", "BURMA");
      Add("BY", "BURUNDI");
      Add("CB", "CAMBODIA");
      Add("CM", "CAMEROON");
      Add("CA", "CANADA");
      Add("CV", "CAPE VERDE");
      Add("CJ", "CAYMON ISLANDS");
      Add("CT", "CENTRAL AFRICAN REPUBLIC");
      Add("CD", "CHAD");
      Add("CI", "CHILE");
      Add("CH", "CHINA");
      Add("KT", "CHRISTMAS ISLAND");
      Add("IP", "CLIPPERTON ISLAND");
      Add("CK", "COCOS (KEELING) ISLANDS");
      Add("CO", "COLOMBIA");
      Add("CN", "COMOROS");
      Add("CF", "CONGO (BRAZZAVILLE)");
      Add("CG", "CONGO (KINSHASA)");
      Add("CW", "COOK ISLANDS");
      Add("CR", "CORAL SEA ISLANDS");
      Add("CS", "COSTA RICA");
      Add("IV", "COTE D'IVOIRE (IVORY COAST)");
      Add("HR", "CROATIA");
      Add("CU", "CUBA");
      Add("UC", "CURACAO");
      Add("CY", "CYPRUS");
      Add("EZ", "CZECH REPUBLIC");
      Add("DA", "DENMARK");
      Add("DX", "DHEKELIA");
      Add("DJ", "DJIBOUTI");
      Add("DO", "DOMINICA");
      Add("DR", "DOMINICAN REPUBLIC");
      Add("TT", "EAST TIMOR");
      Add("EC", "ECUADOR");
      Add("EG", "EGYPT");
      Add("ES", "EL SALVADOR");
      Add("EK", "EQUATORIAL GUINEA");
      Add("ER", "ERITREA");
      Add("EN", "ESTONIA");
      Add("ET", "ETHIOPIA");
      Add("FK", "FALKLAND ISLANDS");
      Add("FO", "FAROE ISLANDS");
      Add("FM", "FEDERATED STATES OF MICRONESIA");
      Add("FJ", "FIJI");
      Add("FI", "FINLAND");
      Add("FR", "FRANCE");
      Add("FP", "FRENCH POLYNESIA");
      Add("FS", "FRENCH SOUTHERN AND ANTARCTIC LANDS");
      Add("GB", "GABON");
      // Placed by its main word rather than by the leading "THE", so it sorts next to GABON
      // instead of among the T names.
      Add("GA", "THE GAMBIA");
      Add("GG", "GEORGIA");
      Add("GM", "GERMANY");
      Add("GH", "GHANA");
      Add("GI", "GIBRALTAR");
      Add("GR", "GREECE");
      Add("GL", "GREENLAND");
      Add("GJ", "GRENADA");
      Add("GQ", "GUAM");
      Add("GT", "GUATEMALA");
      Add("GK", "GUERNSEY");
      Add("GV", "GUINEA");
      Add("PU", "GUINEA BISSAU");
      Add("GY", "GUYANA");
      Add("HA", "HAITI");
      Add("HM", "HEARD ISLAND AND MCDONALD ISLANDS");
      Add("VT", "HOLY SEE");
      Add("HO", "HONDURAS");
      Add("HK", "HONG KONG");
      Add("HQ", "HOWLAND ISLAND");
      Add("HU", "HUNGARY");
      Add("IC", "ICELAND");
      Add("IN", "INDIA");
      Add("ID", "INDONESIA");
      Add("IR", "IRAN");
      Add("IZ", "IRAQ");
      Add("EI", "IRELAND");
      Add("IS", "ISRAEL");
      Add("IT", "ITALY");
      Add("JM", "JAMAICA");
      Add("JN", "JAN MAYEN");
      Add("JA", "JAPAN");
      Add("DQ", "JARVIS ISLAND");
      Add("JE", "JERSEY");
      Add("JQ", "JOHNSTON ATOLL");
      Add("JO", "JORDAN");
      Add("KZ", "KAZAKHSTAN");
      Add("KE", "KENYA");
      Add("KQ", "KINGMAN REEF");
      Add("KR", "KIRIBATI");
      // Both Koreas are filed under KOREA by their full official names, so they sit between
      // KIRIBATI and KOSOVO rather than under D and R.
      Add("KN", "DEMOCRATIC PEOPLE'S REPUBLIC OF KOREA");
      Add("KS", "REPUBLIC OF KOREA");
      Add("KV", "KOSOVO");
      Add("KU", "KUWAIT");
      Add("KG", "KYRGYZSTAN");
      Add("LA", "LAOS");
      Add("LG", "LATVIA");
      Add("LE", "LEBANON");
      Add("LT", "LESOTHO");
      Add("LI", "LIBERIA");
      Add("LY", "LIBYA");
      Add("LS", "LIECHTENSTEIN");
      Add("LH", "LITHUANIA");
      Add("LU", "LUXEMBOURG");
      Add("MC", "MACAU");
      Add("MK", "MACEDONIA");
      Add("MA", "MADAGASCAR");
      Add("MI", "MALAWI");
      Add("MY", "MALAYSIA");
      Add("MV", "MALDIVES");
      Add("ML", "MALI");
      Add("MT", "MALTA");
      // This entry sits among the M names rather than under I, and lookups by key are unaffected
      // by where it appears.
      Add("IM", "ISLE OF MAN");
      Add("RM", "MARSHALL ISLANDS");
      Add("MR", "MAURITANIA");
      Add("MP", "MAURITIUS");
      Add("MX", "MEXICO");
      Add("MQ", "MIDWAY ISLANDS");
      Add("MD", "MOLDOVA");
      Add("MN", "MONACO");
      Add("MG", "MONGOLIA");
      Add("MJ", "MONTENEGRO");
      Add("MH", "MONTSERRAT");
      Add("MO", "MOROCCO");
      Add("MZ", "MOZAMBIQUE");
      Add("WA", "NAMIBIA");
      Add("NR", "NAURU");
      Add("BQ", "NAVASSA ISLAND");
      Add("NP", "NEPAL");
      Add("NL", "NETHERLANDS");
      Add("NC", "NEW CALEDONIA");
      Add("NZ", "NEW ZEALAND");
      Add("NU", "NICARAGUA");
      Add("NG", "NIGER");
      Add("NI", "NIGERIA");
      Add("NE", "NIUE");
      Add("NF", "NORFOLK ISLAND");
      Add("CQ", "NORTHERN MARIANA ISLANDS");
      Add("NO", "NORWAY");
      Add("MU", "OMAN");
      Add("PK", "PAKISTAN");
      Add("PS", "PALAU");
      Add("LQ", "PALMYRA ATOLL");
      Add("PM", "PANAMA");
      Add("PP", "PAPUA-NEW GUINEA");
      Add("PF", "PARACEL ISLANDS");
      Add("PA", "PARAGUAY");
      Add("PE", "PERU");
      Add("RP", "PHILIPPINES");
      Add("PC", "PITCAIRN ISLANDS");
      Add("PL", "POLAND");
      Add("PO", "PORTUGAL");
      Add("RQ", "PUERTO RICO");
      Add("QA", "QATAR");
      Add("RO", "ROMANIA");
      Add("RS", "RUSSIA");
      Add("RW", "RWANDA");
      Add("TB", "SAINT BARTHELEMY");
      Add("RN", "SAINT MARTIN");
      Add("WS", "SAMOA");
      Add("SM", "SAN MARINO");
      Add("TP", "SAO TOME AND PRINCIPE");
      Add("SA", "SAUDI ARABIA");
      Add("SG", "SENEGAL");
      Add("RI", "SERBIA");
      Add("SE", "SEYCHELLES");
      Add("SL", "SIERRA LEONE");
      Add("SN", "SINGAPORE");
      Add("NN", "SINT MAARTEN");
      Add("LO", "SLOVAKIA");
      Add("SI", "SLOVENIA");
      Add("BP", "SOLOMON ISLANDS");
      Add("SO", "SOMALIA");
      Add("SF", "SOUTH AFRICA");
      Add("SX", "SOUTH GEORGIA AND THE SOUTH SANDWICH ISLANDS");
      Add("OD", "SOUTH SUDAN");
      Add("SP", "SPAIN");
      Add("PG", "SPRATLY ISLANDS");
      Add("CE", "SRI LANKA");
      Add("SH", "ST. HELENA, ASCENSION AND TRISTAN DA CUNHA");
      Add("SC", "ST. KITTS AND NEVIS");
      Add("ST", "ST. LUCIA ISLAND");
      Add("SB", "ST. PIERRE AND MIQUELON");
      Add("VC", "ST. VINCENT AND THE GRENADINES");
      Add("SU", "SUDAN");
      Add("NS", "SURINAME");
      Add("SV", "SVALBARD");
      Add("WZ", "SWAZILAND");
      Add("SW", "SWEDEN");
      Add("SZ", "SWITZERLAND");
      Add("SY", "SYRIA");
      Add("TW", "TAIWAN");
      Add("TI", "TAJIKISTAN");
      Add("TZ", "TANZANIA");
      Add("TH", "THAILAND");
      Add("TO", "TOGO");
      Add("TL", "TOKELAU");
      Add("TN", "TONGA");
      Add("TD", "TRINIDAD AND TOBAGO");
      Add("TS", "TUNISIA");
      Add("TU", "TURKEY");
      Add("TX", "TURKMENISTAN");
      Add("TK", "TURKS AND CAICOS ISLANDS");
      Add("TV", "TUVALU");
      Add("UG", "UGANDA");
      Add("UP", "UKRAINE");
      Add("AE", "UNITED ARAB EMIRATES");
      Add("UK", "UNITED KINGDOM");
      Add("US", "UNITED STATES");
      Add("UY", "URUGUAY");
      Add("UZ", "UZBEKISTAN");
      Add("NH", "VANUATU");
      Add("VE", "VENEZUELA");
      Add("VM", "VIETNAM");
      Add("VQ", "VIRGIN ISLANDS");
      Add("WQ", "WAKE ISLAND");
      Add("WF", "WALLIS AND FUTUNA");
      Add("WI", "WESTERN SAHARA");
      Add("YM", "YEMEN");
      Add("ZA", "ZAMBIA");
      Add("ZI", "ZIMBABWE");
      // Added last as a catch-all for a country not listed above. Code that picks a default or
      // fallback country can use the key "OC".
      Add("OC", "OTHER COUNTRY");
    }
  }
}
