/*
 * Gives each country, territory and one catch-all entry a named two-letter string code, so callers
 * compare and store codes through names rather than literals, and exposes one shared CountriesList
 * instance through List. The fields are compile-time constants and hold no state; the only state
 * is the List instance, built once during type initialization and then handed to every caller. The
 * codes are not ISO 3166-1 alpha-2 codes and often don't match the first letters of the name, so a
 * code can't be derived from a place name and must be looked up here.
 */
using System.Collections.Generic;

namespace QuaveNix.Data
{
  /// <summary>
  /// Static, so it is never instantiated; members are read as Countries.Canada or Countries.List.
  /// </summary>
  public static class Countries
  {
    /// <summary>
    /// Each value is a const, so the compiler copies the literal into every place that uses it,
    /// including other assemblies; after changing a value, recompile every project that reads it,
    /// or that code keeps comparing against the old string. Being const also lets these names serve
    /// as case labels in a switch over a code.
    /// </summary>
    public const string Afghanistan = "AF";
    public const string Akrotiri = "AX";
    public const string Albania = "AL";
    public const string Algeria = "AG";
    public const string AmericanSamoa = "AQ";
    public const string Andorra = "AN";
    public const string Angola = "AO";
    public const string Anguilla = "AV";
    public const string Antarctica = "AY";
    public const string AntiguaBarbuda = "AC";
    public const string Argentina = "AR";
    public const string Armenia = "AM";
    public const string Aruba = "AA";
    public const string AshmoreCatierIsland = "AT";
    /// <summary>
    /// Australia is AS and Austria, on the next line, is AU, so an ISO 3166 code for Australia
    /// would be read here as Austria.
    /// </summary>
    public const string Australia = "AS";
    public const string Austria = "AU";
    public const string Azerbifan = "AJ";
    public const string Bahamas = "BF";
    public const string Bahrain = "BA";
    public const string BakerIsland = "FQ";
    public const string Bangladesh = "BG";
    public const string Barbados = "BB";
    public const string Belarus = "BO";
    public const string Belgium = "BE";
    public const string Belize = "BH";
    public const string Benin = "BN";
    public const string Bermuda = "BD";
    public const string Bhutan = "BT";
    public const string Bolivia = "BL";
    public const string BosniaHerzegovina = "BK";
    public const string Botswana = "BC";
    public const string Brazil = "BR";
    public const string BritishIndeanOceanTerritory = "IO";
    /// <summary>
    /// The British Virgin Islands use VI, while the later VirginIslands entry uses VQ; the two are
    /// separate codes.
    /// </summary>
    public const string BritishVirginIslands = "VI";
    public const string Brunei = "BX";
    public const string Bulgaria = "BU";
    /// <summary>
    /// Burkina Faso is UV, with no letter from its name; Namibia (WA) and Vanuatu (NH) work the
    /// same way.
    /// </summary>
    public const string BurkinaFaso = "UV";
    public const string Burma = "BM";
    public const string Burundi = "BY";
    public const string Cambodia = "CB";
    public const string Cameroon = "CM";
    public const string Canada = "CA";
    public const string CapeVerde = "CV";
    public const string CaymonIslands = "CJ";
    public const string CentralAfricanRepublic = "CT";
    public const string Chad = "CD";
    public const string Chile = "CI";
    /// <summary>
    /// China is CH, Switzerland is SZ and Swaziland is WZ, so none of these three matches the
    /// abbreviations used in many other code lists.
    /// </summary>
    public const string China = "CH";
    public const string ChristmasIsland = "KT";
    public const string ClippertonIsland = "IP";
    public const string CocosIslands = "CK";
    public const string Colombia = "CO";
    public const string Comoros = "CN";
    public const string CongoBrazzaville = "CF";
    public const string CongoKinshasa = "CG";
    public const string CookIslands = "CW";
    public const string CoralSeaIslands = "CR";
    public const string CostaRica = "CS";
    public const string CoteDIvoire = "IV";
    public const string Croatia = "HR";
    public const string Cuba = "CU";
    public const string Curacao = "UC";
    public const string Cyprus = "CY";
    public const string CzechRepublic = "EZ";
    public const string Denmark = "DA";
    public const string Dhekelia = "DX";
    public const string Djibouti = "DJ";
    public const string Dominica = "DO";
    public const string DominicanRepublic = "DR";
    public const string EastTimor = "TT";
    public const string Ecuador = "EC";
    public const string Egypt = "EG";
    /// <summary>
    /// In this set ES stands for El Salvador and Spain is SP, so the first two letters of a name
    /// are no guide to its code.
    /// </summary>
    public const string ElSalvador = "ES";
    public const string EquatorialGuinea = "EK";
    public const string Eritrea = "ER";
    public const string Estonia = "EN";
    public const string Ethiopia = "ET";
    public const string FalklandIslands = "FK";
    public const string FaroeIslands = "FO";
    public const string FederatedStatesOfMicronesia = "FM";
    public const string Fiji = "FJ";
    public const string Finland = "FI";
    public const string France = "FR";
    public const string FrenchPolynesia = "FP";
    public const string FrenchSouthernAndAntarcticLands = "FS";
    /// <summary>
    /// Gabon takes GB and The Gambia takes GA; the United Kingdom is UK further down.
    /// </summary>
    public const string Gabon = "GB";
    public const string TheGambia = "GA";
    public const string Georgia = "GG";
    /// <summary>
    /// Germany is GM, not DE. For example, a record holding "DE" matches no field in this class,
    /// because no constant has that value.
    /// </summary>
    public const string Germany = "GM";
    public const string Ghana = "GH";
    public const string Gibraltar = "GI";
    public const string Greece = "GR";
    public const string Greenland = "GL";
    public const string Grenada = "GJ";
    public const string Guam = "GQ";
    public const string Guatemala = "GT";
    public const string Guernsey = "GK";
    public const string Guinea = "GV";
    public const string GuineaBissau = "PU";
    public const string Guyana = "GY";
    public const string Haiti = "HA";
    public const string HeardIslandAndMcDonaldIslands = "HM";
    public const string HolySee = "VT";
    public const string Honduras = "HO";
    public const string HongKong = "HK";
    public const string HowlandIsland = "HQ";
    public const string Hungary = "HU";
    public const string Iceland = "IC";
    public const string India = "IN";
    public const string Indonesia = "ID";
    public const string Iran = "IR";
    public const string Iraq = "IZ";
    public const string Ireland = "EI";
    public const string Israel = "IS";
    public const string Italy = "IT";
    public const string Jamaica = "JM";
    public const string JanMayen = "JN";
    public const string Japan = "JA";
    public const string JarvisIsland = "DQ";
    public const string Jersey = "JE";
    public const string JohnstonAtoll = "JQ";
    public const string Jordan = "JO";
    public const string Kazakhstan = "KZ";
    public const string Kenya = "KE";
    public const string KingmanReef = "KQ";
    public const string Kiribati = "KR";
    /// <summary>
    /// North Korea is KN and South Korea is KS, while Kiribati holds KR, which is easy to confuse
    /// with either.
    /// </summary>
    public const string NorthKorea = "KN";
    public const string SouthKorea = "KS";
    public const string Kosovo = "KV";
    public const string Kuwait = "KU";
    public const string Kyrgyzstan = "KG";
    public const string Laos = "LA";
    public const string Latvia = "LG";
    public const string Lebanon = "LE";
    public const string Lesotho = "LT";
    public const string Liberia = "LI";
    public const string Libya = "LY";
    public const string Liechtenstein = "LS";
    public const string Lithuania = "LH";
    public const string Luxembourg = "LU";
    public const string Macau = "MC";
    public const string Macedonia = "MK";
    public const string Madagascar = "MA";
    public const string Malawi = "MI";
    public const string Malaysia = "MY";
    public const string Maldives = "MV";
    public const string Mali = "ML";
    public const string Malta = "MT";
    public const string IsleOfMan = "IM";
    public const string MarshallIslands = "RM";
    public const string Mauritania = "MR";
    public const string Mauritius = "MP";
    public const string Mexico = "MX";
    public const string MidwayIslands = "MQ";
    public const string Moldova = "MD";
    public const string Monaco = "MN";
    public const string Mongolia = "MG";
    public const string Montenegro = "MJ";
    public const string Montserrat = "MH";
    public const string Morocco = "MO";
    public const string Mozambique = "MZ";
    public const string Namibia = "WA";
    public const string Nauru = "NR";
    public const string NavassaIsland = "BQ";
    public const string Nepal = "NP";
    public const string Netherlands = "NL";
    public const string NewCaledonia = "NC";
    public const string NewZealand = "NZ";
    public const string Nicaragua = "NU";
    /// <summary>
    /// Niger is NG and Nigeria is NI, while Nicaragua, two lines up, is NU; check the name, not the
    /// code, when these three appear.
    /// </summary>
    public const string Niger = "NG";
    public const string Nigeria = "NI";
    public const string Niue = "NE";
    public const string NorfolkIsland = "NF";
    public const string NorthernMarianaIslands = "CQ";
    public const string Norway = "NO";
    public const string Oman = "MU";
    public const string Pakistan = "PK";
    public const string Palau = "PS";
    public const string PalmyraAtoll = "LQ";
    public const string Panama = "PM";
    public const string PapuaNewGuinea = "PP";
    public const string ParacelIslands = "PF";
    public const string Paraguay = "PA";
    public const string Peru = "PE";
    public const string Philippines = "RP";
    public const string PitcairnIslands = "PC";
    public const string Poland = "PL";
    public const string Portugal = "PO";
    public const string PuertoRico = "RQ";
    public const string Qatar = "QA";
    public const string Romania = "RO";
    /// <summary>
    /// Russia is RS and Serbia further down is RI, so RS never means Serbia in this set.
    /// </summary>
    public const string Russia = "RS";
    public const string Rwanda = "RW";
    public const string SaintBarthelemy = "TB";
    public const string SaintMartin = "RN";
    public const string Samoa = "WS";
    public const string SanMarino = "SM";
    public const string SaoTomeAndPrincipe = "TP";
    public const string SaudiArabia = "SA";
    public const string Senegal = "SG";
    public const string Serbia = "RI";
    public const string Seychelles = "SE";
    public const string SierraLeone = "SL";
    public const string Singapore = "SN";
    public const string SintMaarten = "NN";
    /// <summary>
    /// Slovakia is LO and Slovenia is SI, and Sweden is SW while Switzerland is SZ, so places with
    /// similar names can have codes that look nothing alike.
    /// </summary>
    public const string Slovakia = "LO";
    public const string Slovenia = "SI";
    public const string SolomonIslands = "BP";
    public const string Somalia = "SO";
    public const string SouthAfrica = "SF";
    public const string SouthGeorgiaAndTheSouthSandwichIslands = "SX";
    public const string SouthSudan = "OD";
    public const string Spain = "SP";
    public const string SpratlyIslands = "PG";
    public const string SriLanka = "CE";
    public const string StHelenaAscensionAndTristanDaCunha = "SH";
    public const string StKittsAndNevis = "SC";
    public const string StLuciaIsland = "ST";
    public const string StPierreAndMiquelon = "SB";
    public const string StVincentAndTheGrenadines = "VC";
    public const string Sudan = "SU";
    public const string Suriname = "NS";
    public const string Svalbard = "SV";
    public const string Swaziland = "WZ";
    public const string Sweden = "SW";
    public const string Switzerland = "SZ";
    public const string Syria = "SY";
    public const string Taiwan = "TW";
    public const string Tajikistan = "TI";
    public const string Tanzania = "TZ";
    public const string Thailand = "TH";
    public const string Togo = "TO";
    public const string Tokelau = "TL";
    public const string Tonga = "TN";
    public const string TrinidadAndTobago = "TD";
    public const string Tunisia = "TS";
    public const string Turkey = "TU";
    public const string Turkmenistan = "TX";
    public const string TurksAndCaicosIslands = "TK";
    public const string Tuvalu = "TV";
    public const string Uganda = "UG";
    public const string Ukraine = "UP";
    public const string UnitedArabEmirates = "AE";
    /// <summary>
    /// The United Kingdom uses UK here because GB belongs to Gabon, so translating codes to or from
    /// another scheme needs an explicit mapping.
    /// </summary>
    public const string UnitedKingdom = "UK";
    public const string UnitedStates = "US";
    public const string Uruguay = "UY";
    public const string Uzbekistan = "UZ";
    public const string Vanuatu = "NH";
    public const string Venezuela = "VE";
    public const string Vietnam = "VM";
    public const string VirginIslands = "VQ";
    public const string WakeIsland = "WQ";
    public const string WallisAndFutuna = "WF";
    public const string WesternSahara = "WI";
    public const string Yemen = "YM";
    public const string Zambia = "ZA";
    public const string Zimbabwe = "ZI";
    /// <summary>
    /// OtherCountry comes after the alphabetical run and carries OC, a value that no named place
    /// above uses.
    /// </summary>
    public const string OtherCountry = "OC";

    /// <summary>
    /// Built during type initialization, before List is first read, and the same instance is then
    /// returned on every read; with no setter the reference itself can't be replaced.
    /// </summary>
    public static CountriesList List { get; } = new CountriesList();
  }
}
