/*
 * Defines country codes as two-letter string constants, plus a dictionary that maps each code to
 * an uppercase display name. A caller passes a constant such as Countries.Germany ("GM") as a key
 * into Countries.List or CountriesList.Default and gets "GERMANY" back. The constants and the
 * dictionary keys are separate literals, so they stay in step only when both are edited together.
 * Each shared instance is built once, on first use of its class, and is an ordinary mutable
 * dictionary seen by every caller.
 */
using System.Collections.Generic;

namespace QuaveNix.Data
{
  /// <summary>
  /// Holds the code constants and one shared lookup list. The constants are ordered alphabetically
  /// by the names in their trailing comments, which is why IsleOfMan sits among the M entries and
  /// TheGambia among the G entries.
  /// </summary>
  public static class Countries
  {
    /// <summary>
    /// Built by the parameterless constructor, so it has no empty-key entry. It is created when
    /// Countries is initialized; reading a constant alone does not trigger that, because const
    /// values are compiled into the caller. If the constructor throws, for example on a repeated
    /// key, the error surfaces as a TypeInitializationException on the first access to List. This
    /// is a separate object from CountriesList.Default, so a change made to one is not seen in the
    /// other.
    /// </summary>
    public static CountriesList List { get; } = new CountriesList();

    /// <summary>
    /// Each value is a const, so the compiler copies the literal into every assembly that reads it.
    /// After a code is changed here, assemblies built against the old value keep using it until
    /// they are recompiled. The same literal is repeated as a key in the CountriesList constructor
    /// and must be changed there too, or lookups with the constant will miss.
    /// </summary>
    public const string	Afghanistan	=	"AF";	              // 	Afghanistan
    public const string	Akrotiri	=	"AX";	                // 	Akrotiri
    public const string	Albania	=	"AL";	                  // 	Albania
    public const string	Algeria	=	"AG";	                  // 	Algeria
    public const string	AmericanSamoa	=	"AQ";	          // 	American Samoa
    public const string	Andorra	=	"AN";	                  // 	Andorra
    public const string	Angola	=	"AO";	                  // 	Angola
    public const string	Anguilla	=	"AV";	              // 	Anguilla
    public const string	Antarctica	=	"AY";	              // 	Antarctica
    public const string	AntiguaBarbuda	=	"AC";	          // 	Antigua and Barbuda
    public const string	Argentina	=	"AR";	              // 	Argentina
    public const string	Armenia	=	"AM";	                // 	Armenia
    public const string	Aruba	=	"AA";	                  // 	Aruba
    public const string	AshmoreCatierIsland	=	"AT";	      // 	Ashmore and Cartier Island
    /// <summary>
    /// Codes do not follow the country's initials: "AS" is Australia and "AU" is Austria. A
    /// two-letter code taken from elsewhere must therefore be checked against these constants
    /// before it is used as a key.
    /// </summary>
    public const string	Australia	=	"AS";	              // 	Australia
    public const string	Austria	=	"AU";	                // 	Austria
    public const string	Azerbifan	=	"AJ";	              // 	Azerbaijan
    public const string	Bahamas	=	"BF";	                // 	Bahamas, The
    public const string	Bahrain	=	"BA";	                // 	Bahrain
    public const string	BakerIsland	=	"FQ";	              // 	Baker Island
    public const string	Bangladesh	=	"BG";	              // 	Bangladesh
    public const string	Barbados	=	"BB";	              // 	Barbados
    public const string	Belarus	=	"BO";	                // 	Belarus
    public const string	Belgium	=	"BE";	                // 	Belgium
    public const string	Belize	=	"BH";	                // 	Belize
    public const string	Benin	=	"BN";	                  // 	Benin
    public const string	Bermuda	=	"BD";	                // 	Bermuda
    public const string	Bhutan	=	"BT";	                // 	Bhutan
    public const string	Bolivia	=	"BL";	                // 	Bolivia
    public const string	BosniaHerzegovina	=	"BK";	      // 	Bosnia and Herzegovina
    public const string	Botswana	=	"BC";	              // 	Botswana
    public const string	Brazil	=	"BR";	                // 	Brazil
    public const string	BritishIndeanOceanTerritory	=	"IO";  // 	British Indian Ocean Territory
    public const string	BritishVirginIslands	=	"VI";	  // 	British Virgin Islands
    public const string	Brunei	=	"BX";	                // 	Brunei
    public const string	Bulgaria	=	"BU";	              // 	Bulgaria
    public const string	BurkinaFaso	=	"UV";	              // 	Burkina Faso
    public const string	Burma	=	"BM";	                  // 	Burma
    public const string	Burundi	=	"BY";	                  // 	Burundi
    public const string	Cambodia	=	"CB";	              // 	Cambodia
    public const string	Cameroon	=	"CM";	              // 	Cameroon
    public const string	Canada	=	"CA";	                // 	Canada
    public const string	CapeVerde	=	"CV";	              // 	Cape Verde
    public const string	CaymonIslands	=	"CJ";	          // 	Cayman Islands
    public const string	CentralAfricanRepublic	=	"CT";	  // 	Central African Republic
    /// <summary>
    /// "CD" is Chad, not either Congo; the two Congos use "CF" and "CG". Code that guesses a code
    /// from a name will pick the wrong entry.
    /// </summary>
    public const string	Chad	=	"CD";	                    // 	Chad
    public const string	Chile	=	"CI";	                  // 	Chile
    public const string	China	=	"CH";	                  // 	China
    public const string	ChristmasIsland	=	"KT";	          // 	Christmas Island
    public const string	ClippertonIsland	=	"IP";	      // 	Clipperton Island
    public const string	CocosIslands	=	"CK";	          // 	Cocos (Keeling) Islands
    public const string	Colombia	=	"CO";	              // 	Colombia
    public const string	Comoros	=	"CN";	                // 	Comoros
    public const string	CongoBrazzaville	=	"CF";	      // 	Congo (Brazzaville), Republic of the
    public const string	CongoKinshasa	=	"CG";	          // 	Congo (Kinshasa), Democratic Republic of the
    public const string	CookIslands	=	"CW";    	          // 	Cook Islands
    public const string	CoralSeaIslands	=	"CR";	          // 	Coral Sea Islands
    public const string	CostaRica	=	"CS";	              // 	Costa Rica
    public const string	CoteDIvoire	=	"IV";	              // 	Cote d'Ivoire (Ivory Coast)
    public const string	Croatia	=	"HR";	                // 	Croatia
    public const string	Cuba	=	"CU";	                  // 	Cuba
    public const string	Curacao	=	"UC";	                // 	Curacao
    public const string	Cyprus	=	"CY";	                // 	Cyprus
    public const string	CzechRepublic	=	"EZ";	            // 	Czech Republic
    public const string	Denmark	=	"DA";	                // 	Denmark
    public const string	Dhekelia	=	"DX";	              // 	Dhekelia
    public const string	Djibouti	=	"DJ";	              // 	Djibouti
    public const string	Dominica	=	"DO";    	          // 	Dominica
    public const string	DominicanRepublic	=	"DR";     	  // 	Dominican Republic
    /// <summary>
    /// "TT" here is East Timor, while Trinidad and Tobago uses "TD". A lookup of "TT" returns "EAST
    /// TIMOR".
    /// </summary>
    public const string	EastTimor	=	"TT";                 // 	East Timor
    public const string	Ecuador	=	"EC";	                // 	Ecuador
    public const string	Egypt	=	"EG";	                  // 	Egypt
    public const string	ElSalvador	=	"ES";	              // 	El Salvador
    public const string	EquatorialGuinea	=	"EK";	      // 	Equatorial Guinea
    public const string	Eritrea	=	"ER";	                  // 	Eritrea
    public const string	Estonia	=	"EN";	                  // 	Estonia
    public const string	Ethiopia	=	"ET";	                // 	Ethiopia
    public const string	FalklandIslands	=	"FK";	          // 	Falkland Islands (Islas Malvinas)
    public const string	FaroeIslands	=	"FO";	            // 	Faroe Islands
    public const string	FederatedStatesOfMicronesia	=	"FM";	// 	Federated States of Micronesia
    public const string	Fiji	=	"FJ";	                    // 	Fiji
    public const string	Finland	=	"FI";	                  // 	Finland
    public const string	France	=	"FR";	                  // 	France
    public const string	FrenchPolynesia	=	"FP";	          // 	French Polynesia
    public const string	FrenchSouthernAndAntarcticLands	=	"FS";// 	French Southern and Antarctic Lands
    /// <summary>
    /// "GB" is Gabon and "GA" is The Gambia. The United Kingdom has its own key, "UK", so a lookup
    /// of "GB" returns "GABON".
    /// </summary>
    public const string	Gabon	=	"GB";	                    // 	Gabon
    public const string	TheGambia	=	"GA";	              // 	Gambia, The
    public const string	Georgia	=	"GG";	                  // 	Georgia
    /// <summary>
    /// Germany is "GM", and Ireland below is "EI". Codes such as "DE" or "IE" are not keys in
    /// CountriesList, and indexing with them throws KeyNotFoundException.
    /// </summary>
    public const string	Germany	=	"GM";	                  // 	Germany
    public const string	Ghana	=	"GH";	                    // 	Ghana
    public const string	Gibraltar	=	"GI";	              // 	Gibraltar
    public const string	Greece	=	"GR";	                  // 	Greece
    public const string	Greenland	=	"GL";	              // 	Greenland
    public const string	Grenada	=	"GJ";	                  // 	Grenada
    public const string	Guam	=	"GQ";	                    // 	Guam
    public const string	Guatemala	=	"GT";	              // 	Guatemala
    public const string	Guernsey	=	"GK";	              // 	Guernsey
    public const string	Guinea	=	"GV";	                  // 	Guinea
    public const string	GuineaBissau	=	"PU";	            // 	Guinea-Bissau
    public const string	Guyana	=	"GY";	                  // 	Guyana
    public const string	Haiti	=	"HA";	                    // 	Haiti
    public const string	HeardIslandAndMcDonaldIslands	=	"HM";// 	Heard Island and McDonald Islands
    public const string	HolySee	=	"VT";	                  // 	Holy See (Vatican City)
    public const string	Honduras	=	"HO";	              // 	Honduras
    public const string	HongKong	=	"HK";	              // 	Hong Kong
    public const string	HowlandIsland	=	"HQ";	          // 	Howland Island
    public const string	Hungary	=	"HU";	                // 	Hungary
    public const string	Iceland	=	"IC";	                  // 	Iceland
    public const string	India	=	"IN";	                  // 	India
    public const string	Indonesia	=	"ID";	              // 	Indonesia
    public const string	Iran	=	"IR";	                  // 	Iran
    public const string	Iraq	=	"IZ";	                  // 	Iraq
    public const string	Ireland	=	"EI";	                // 	Ireland
    public const string	Israel	=	"IS";	                  // 	Israel
    public const string	Italy	=	"IT";	                  // 	Italy
    public const string	Jamaica	=	"JM";	                  // 	Jamaica
    public const string	JanMayen	=	"JN";	              // 	Jan Mayen
    public const string	Japan	=	"JA";	                  // 	Japan
    public const string	JarvisIsland	=	"DQ";	          // 	Jarvis Island
    public const string	Jersey	=	"JE";	                  // 	Jersey
    public const string	JohnstonAtoll	=	"JQ";	          // 	Johnston Atoll
    public const string	Jordan	=	"JO";	                  // 	Jordan
    public const string	Kazakhstan	=	"KZ";	              // 	Kazakhstan
    public const string	Kenya	=	"KE";	                  // 	Kenya
    public const string	KingmanReef	=	"KQ";	              // 	Kingman Reef
    public const string	Kiribati	=	"KR";	              // 	Kiribati
    /// <summary>
    /// The constant names are NorthKorea and SouthKorea, but the list values are "DEMOCRATIC
    /// PEOPLE'S REPUBLIC OF KOREA" and "REPUBLIC OF KOREA". Code that shows names should take them
    /// from the list, not build them from constant names.
    /// </summary>
    public const string	NorthKorea	=	"KN";	              // 	Korea, Democratic People's Republic of
    public const string	SouthKorea	=	"KS";	              // 	Korea, Republic of
    public const string	Kosovo	=	"KV";	                  // 	Kosovo
    public const string	Kuwait	=	"KU";	                  // 	Kuwait
    public const string	Kyrgyzstan	=	"KG";	              // 	Kyrgyzstan
    public const string	Laos	=	"LA";	                    // 	Laos
    public const string	Latvia	=	"LG";	                  // 	Latvia
    public const string	Lebanon	=	"LE";	                  // 	Lebanon
    public const string	Lesotho	=	"LT";	                  // 	Lesotho
    public const string	Liberia	=	"LI";	                  // 	Liberia
    public const string	Libya	=	"LY";	                  // 	Libya
    public const string	Liechtenstein	=	"LS";	          // 	Liechtenstein
    public const string	Lithuania	=	"LH";	              // 	Lithuania
    public const string	Luxembourg	=	"LU";	              // 	Luxembourg
    public const string	Macau	=	"MC";	                  // 	Macau
    public const string	Macedonia	=	"MK";	              // 	Macedonia (FYROM)
    public const string	Madagascar	=	"MA";	              // 	Madagascar
    public const string	Malawi	=	"MI";	                  // 	Malawi
    public const string	Malaysia	=	"MY";	              // 	Malaysia
    public const string	Maldives	=	"MV";	              // 	Maldives
    public const string	Mali	=	"ML";	                    // 	Mali
    public const string	Malta	=	"MT";	                  // 	Malta
    public const string	IsleOfMan	=	"IM";	              // 	Man, Isle of
    public const string	MarshallIslands	=	"RM";	          // 	Marshall Islands
    public const string	Mauritania	=	"MR";	              // 	Mauritania
    public const string	Mauritius	=	"MP";	              // 	Mauritius
    public const string	Mexico	=	"MX";	                  // 	Mexico
    public const string	MidwayIslands	=	"MQ";	          // 	Midway Islands
    public const string	Moldova	=	"MD";	                  // 	Moldova
    public const string	Monaco	=	"MN";	                  // 	Monaco
    public const string	Mongolia	=	"MG";	              // 	Mongolia
    public const string	Montenegro	=	"MJ";	              // 	Montenegro
    public const string	Montserrat	=	"MH";	              // 	Montserrat
    public const string	Morocco	=	"MO";	                  // 	Morocco
    public const string	Mozambique	=	"MZ";	              // 	Mozambique
    public const string	Namibia	=	"WA";	                  // 	Namibia
    public const string	Nauru	=	"NR";	                    // 	Nauru
    public const string	NavassaIsland	=	"BQ";	          // 	Navassa Island
    public const string	Nepal	=	"NP";	                    // 	Nepal
    public const string	Netherlands	=	"NL";	              // 	Netherlands
    public const string	NewCaledonia	=	"NC";	          // 	New Caledonia
    public const string	NewZealand	=	"NZ";	              // 	New Zealand
    public const string	Nicaragua	=	"NU";	                // 	Nicaragua
    public const string	Niger	=	"NG";	                    // 	Niger
    public const string	Nigeria	=	"NI";	                  // 	Nigeria
    public const string	Niue	=	"NE";	                    // 	Niue
    public const string	NorfolkIsland	=	"NF";	          // 	Norfolk Island
    public const string	NorthernMarianaIslands	=	"CQ";	  // 	Northern Mariana Islands
    public const string	Norway	=	"NO";	                  // 	Norway
    public const string	Oman	=	"MU";	                    // 	Oman
    public const string	Pakistan	=	"PK";	              // 	Pakistan
    public const string	Palau	=	"PS";	                  // 	Palau
    public const string	PalmyraAtoll	=	"LQ";	          // 	Palmyra Atoll
    public const string	Panama	=	"PM";	                  // 	Panama
    public const string	PapuaNewGuinea	=	"PP";	          // 	Papua-New Guinea
    public const string	ParacelIslands	=	"PF";	          // 	Paracel Islands
    public const string	Paraguay	=	"PA";	              // 	Paraguay
    public const string	Peru	=	"PE";	                  // 	Peru
    public const string	Philippines	=	"RP";	              // 	Philippines
    public const string	PitcairnIslands	=	"PC";	          // 	Pitcairn Islands
    public const string	Poland	=	"PL";	                  // 	Poland
    public const string	Portugal	=	"PO";	              // 	Portugal
    public const string	PuertoRico	=	"RQ";	              // 	Puerto Rico
    public const string	Qatar	=	"QA";	                    // 	Qatar
    public const string	Romania	=	"RO";	                  // 	Romania
    public const string	Russia	=	"RS";	                  // 	Russia
    public const string	Rwanda	=	"RW";	                  // 	Rwanda
    public const string	SaintBarthelemy	=	"TB";	          // 	Saint Barthelemy
    public const string	SaintMartin	=	"RN";	              // 	Saint Martin
    public const string	Samoa	=	"WS";	                    // 	Samoa
    public const string	SanMarino	=	"SM";	              // 	San Marino
    public const string	SaoTomeAndPrincipe	=	"TP";	      // 	Sao Tome and Principe
    public const string	SaudiArabia	=	"SA";	              // 	Saudi Arabia
    public const string	Senegal	=	"SG";	                  // 	Senegal
    public const string	Serbia	=	"RI";	                  // 	Serbia
    public const string	Seychelles	=	"SE";	              // 	Seychelles
    public const string	SierraLeone	=	"SL";	              // 	Sierra Leone
    public const string	Singapore	=	"SN";	              // 	Singapore
    public const string	SintMaarten	=	"NN";	              // 	Sint Maarten
    public const string	Slovakia	=	"LO";	                // 	Slovakia
    public const string	Slovenia	=	"SI";	                // 	Slovenia
    public const string	SolomonIslands	=	"BP";	          // 	Solomon Islands
    public const string	Somalia	=	"SO";	                  // 	Somalia
    public const string	SouthAfrica	=	"SF";	              // 	South Africa
    public const string	SouthGeorgiaAndTheSouthSandwichIslands	=	"SX";// 	South Georgia and the South Sandwich Islands
    public const string	SouthSudan	=	"OD";	              // 	South Sudan
    public const string	Spain	=	"SP";	                    // 	Spain
    public const string	SpratlyIslands	=	"PG";	          // 	Spratly Islands
    public const string	SriLanka	=	"CE";	                // 	Sri Lanka
    public const string	StHelenaAscensionAndTristanDaCunha	=	"SH";// 	St. Helena, Ascension, and Tristan da Cunha
    public const string	StKittsAndNevis	=	"SC";	        // 	St. Kitts and Nevis
    public const string	StLuciaIsland	=	"ST";	          // 	St. Lucia Island
    public const string	StPierreAndMiquelon	=	"SB";	      // 	St. Pierre and Miquelon
    public const string	StVincentAndTheGrenadines	=	"VC";	// 	St. Vincent and the Grenadines
    public const string	Sudan	=	"SU";	                    // 	Sudan
    public const string	Suriname	=	"NS";	              // 	Suriname
    public const string	Svalbard	=	"SV";	              // 	Svalbard
    public const string	Swaziland	=	"WZ";	              // 	Swaziland
    public const string	Sweden	=	"SW";	                  // 	Sweden
    public const string	Switzerland	=	"SZ";	              // 	Switzerland
    public const string	Syria	=	"SY";	                    // 	Syria
    public const string	Taiwan	=	"TW";	                  // 	Taiwan
    public const string	Tajikistan	=	"TI";	              // 	Tajikistan
    public const string	Tanzania	=	"TZ";	              // 	Tanzania
    public const string	Thailand	=	"TH";	              // 	Thailand
    public const string	Togo	=	"TO";	                    // 	Togo
    public const string	Tokelau	=	"TL";	                  // 	Tokelau
    public const string	Tonga	=	"TN";	                    // 	Tonga
    public const string	TrinidadAndTobago	=	"TD";	        //  Trinidad and Tobago
    public const string	Tunisia	=	"TS";	                  // 	Tunisia
    public const string	Turkey	=	"TU";	                  // 	Turkey
    public const string	Turkmenistan	=	"TX";	            // 	Turkmenistan
    public const string	TurksAndCaicosIslands	=	"TK";	    // 	Turks and Caicos Islands
    public const string	Tuvalu	=	"TV";	                  // 	Tuvalu
    public const string	Uganda	=	"UG";	                  // 	Uganda
    public const string	Ukraine	=	"UP";	                  // 	Ukraine
    public const string	UnitedArabEmirates	=	"AE";	        // 	United Arab Emirates
    public const string	UnitedKingdom	=	"UK";	            // 	United Kingdom
    public const string	UnitedStates	=	"";	            // 	United States
    public const string	Uruguay	=	"UY";	                  // 	Uruguay
    public const string	Uzbekistan	=	"UZ";	              // 	Uzbekistan
    public const string	Vanuatu	=	"NH";	                  // 	Vanuatu
    public const string	Venezuela	=	"VE";	              // 	Venezuela
    public const string	Vietnam	=	"VM";	                  // 	Vietnam
    public const string	VirginIslands	=	"VQ";	          // 	Virgin Islands
    public const string	WakeIsland	=	"WQ";	              // 	Wake Island
    public const string	WallisAndFutuna	=	"WF";	          // 	Wallis and Futuna
    public const string	WesternSahara	=	"WI";	          // 	Western Sahara
    public const string	Yemen	=	"YM";	                    // 	Yemen
    public const string	Zambia	=	"ZA";	                  // 	Zambia
    public const string	Zimbabwe	=	"ZI";	                // 	Zimbabwe
    /// <summary>
    /// A catch-all with its own key, "OC", and the last entry in both the constants and the list.
    /// It is an ordinary entry: an unknown code does not fall back to it, so indexing with a code
    /// that is missing from the list still throws.
    /// </summary>
    public const string	OtherCountry = "OC";                    // some other country
  }

  /// <summary>
  /// Inherits Dictionary&lt;string, string&gt; with the default string comparer, so keys match only
  /// by exact, case-sensitive ordinal comparison; "gm" does not find "GERMANY". The constructor
  /// adds every entry, and callers can still add, remove or overwrite entries afterwards on any
  /// instance.
  /// </summary>
  public class CountriesList : Dictionary<string, string>
  {
    /// <summary>
    /// A second shared instance with the same content as Countries.List, created on first use of
    /// CountriesList. It also has no empty-key entry, and changes to it are visible to every user
    /// of Default.
    /// </summary>
    public static CountriesList Default { get; } = new CountriesList();
    /// <summary>
    /// Chains to the main constructor with false, so plain construction gives the list without the
    /// empty key.
    /// </summary>
    public CountriesList() : this(false)
    {
    }

    /// <summary>
    /// Fills the whole table on each construction, so code that needs the list repeatedly can reuse
    /// Default or Countries.List instead of building new ones. Dictionary.Add throws
    /// ArgumentException for a key that is already present, so adding a code twice makes
    /// construction fail.
    /// </summary>
    public CountriesList(bool inclueBlank)
    {
      // The empty key is added first, and only when inclueBlank is true, mapping string.Empty to
      // "UNITED STATES/BLANK". Without it, indexing with string.Empty throws KeyNotFoundException
      // and TryGetValue returns false.
      if (inclueBlank) Add(string.Empty, "UNITED STATES/BLANK");
      // Keys repeat the constants' literals. Display names are uppercase and sometimes shorter
      // than the constants' comments, for example "BAHAMAS" where the comment reads "Bahamas,
      // The". Dictionary does not promise an enumeration order, so a view that lists these names
      // in a fixed order should sort them rather than rely on the order of these Add calls.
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
      // The catch-all has an explicit entry, so a stored Countries.OtherCountry value can still be
      // shown as "OTHER COUNTRY" through the indexer.
      Add("OC", "OTHER COUNTRY");
    }
  }
}
