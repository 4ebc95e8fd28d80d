/*
 * Maps an e-file request to the generator object that builds it, and supplies the state and
 * form-type choices for each kind. Create picks a class from Kind, then from State, the filing
 * year or the transmit interface. A blank or whitespace State means the federal file, and any
 * other State is matched exactly and case-sensitively. Unsupported combinations throw, while a
 * Kind with no case yields null. The state codes listed by GetAvailableStates and
 * GetSupportedFileTypesForState match the state cases Create accepts, kind by kind.
 */
using System;
using System.Collections.Generic;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    /// <summary>
    /// Factory class for IRS elements.
    /// </summary>
    public static class EFileFactory
    {
        /// <summary>
        /// Created once for the type and shared by every GetAvailableStates call, the only reader
        /// in this class; its indexer supplies the value stored for each state code.
        /// </summary>
        private static StatesList statesList = new StatesList();

        /// <summary>
        /// Makes the same choice as the one-argument overload, then hands the caller's token to the
        /// generator. A null result comes back unchanged and gets no token.
        /// </summary>
        public static EFile Create(System.Threading.CancellationToken cancellationToken, EFile.EFileRequest eFileRequest)
        {
            EFile eFile = Create(eFileRequest);
            if (eFile != null)
            {
                eFile.CancellationToken = cancellationToken;
            }
            return eFile;
        }

        /// <summary>
        /// Builds a new generator on every call, so per-run fields such as StateBeingFiled or the
        /// GA CSV path are never shared between runs.
        /// </summary>
        public static EFile Create(EFile.EFileRequest eFileRequest)
        {
            EFile.Kinds kind = eFileRequest.Kind;
            string state = eFileRequest.State;
            // Stays null when Kind matches none of the cases below, and that null is returned.
            EFile eFile = null;

            // Examples: IRS_1220 with State "GA" gives EFile1220_GA. IRS_1220 with a blank State,
            // Interface "IRS_IRIS" and YearToFile 2024 gives EFileIrisA2A_2024. IRS_1095C with
            // YearToFile 2022 throws "AIR Interface for 2022 is not supported."
            switch (kind)
            {
                case EFile.Kinds.IRS_1095B:
                    // The 1095 kinds exist only as federal files, so a non-blank State throws
                    // NotImplementedException before the year is looked at.
                    if (string.IsNullOrWhiteSpace(state))
                    {
                        // Each supported year has its own class. A year outside 2023 to 2025
                        // throws a plain Exception whose message names the year.
                        if (eFileRequest.YearToFile == 2023)
                            eFile = new EFileAir2023_1095B();
                        else if (eFileRequest.YearToFile == 2024)
                            eFile = new EFileAir2024_1095B();
                        else if (eFileRequest.YearToFile == 2025)
                            eFile = new EFileAir2025_1095B();
                        else
                            throw new Exception(string.Format("AIR Interface for {0} is not supported.", eFileRequest.YearToFile));
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                    break;

                // Follows the same year and state rules as IRS_1095B, but with the 1095C classes.
                case EFile.Kinds.IRS_1095C:
                    if (string.IsNullOrWhiteSpace(state))
                    {
                        if (eFileRequest.YearToFile == 2023)
                            eFile = new EFileAir2023_1095C();
                        else if (eFileRequest.YearToFile == 2024)
                            eFile = new EFileAir2024_1095C();
                        else if (eFileRequest.YearToFile == 2025)
                            eFile = new EFileAir2025_1095C();
                        else
                            throw new Exception(string.Format("AIR Interface for {0} is not supported.", eFileRequest.YearToFile));
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                    break;

                case EFile.Kinds.IRS_1187:
                    if (string.IsNullOrWhiteSpace(state))
                    {
                        // Interface is compared with ==, an exact, case-sensitive match; any other
                        // value, null included, falls through to EFile1187.
                        if (eFileRequest.Transmit.Interface == "IRS_IRIS")
                        {
                            // Only 2025 is routed to IRIS for this kind, and it uses the same
                            // EFileIrisA2A_2025 class as the 1220 IRIS path.
                            if (eFileRequest.YearToFile == 2025)
                                eFile = new EFileIrisA2A_2025();
                            else
                                throw new Exception(string.Format("IRIS Interface for {0} is not supported.", eFileRequest.YearToFile));
                        }
                        else
                        {
                            // The year is not checked on this path.
                            eFile = new EFile1187();
                        }
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                    break;

                case EFile.Kinds.IRS_1220:
                    if (string.IsNullOrWhiteSpace(state))
                    {
                        // The federal 1220 file has three routes: IRIS chosen by year, IRS_PORTAL
                        // with no year check, and every other interface to the EFile1220 base
                        // generator.
                        if (eFileRequest.Transmit.Interface == "IRS_IRIS")
                        {
                            if (eFileRequest.YearToFile == 2023)
                                eFile = new EFileIrisA2A_2023();
                            else if (eFileRequest.YearToFile == 2024)
                                eFile = new EFileIrisA2A_2024();
                            else if (eFileRequest.YearToFile == 2025)
                                eFile = new EFileIrisA2A_2025();
                            else
                                throw new Exception(string.Format("IRIS Interface for {0} is not supported.", eFileRequest.YearToFile));
                        }
                        else if (eFileRequest.Transmit.Interface == "IRS_PORTAL")
                        {
                            // The same EFileIrisPortal class serves every year.
                            eFile = new EFileIrisPortal();
                        }
                        else
                        {
                            eFile = new EFile1220();
                        }
                    }
                    else
                    {
                        // The two-letter code must match exactly, so "ga" or " GA" reaches the
                        // default case and throws NotImplementedException.
                        switch (state)
                        {
                            case "AL": eFile = new EFile1220_AL(); break;
                            case "AR": eFile = new EFile1220_AR(); break;
                            case "AZ": eFile = new EFile1220_AZ(); break;
                            // CA has a 1220 generator but no SSA one, and
                            // GetSupportedFileTypesForState lists only W2G for it.
                            case "CA": eFile = new EFile1220_CA(); break;
                            case "CO": eFile = new EFile1220_CO(); break;
                            case "CT": eFile = new EFile1220_CT(); break;
                            case "DC": eFile = new EFile1220_DC(); break;
                            case "DE": eFile = new EFile1220_DE(); break;
                            case "FL": eFile = new EFile1220_FL(); break;
                            case "GA": eFile = new EFile1220_GA(); break;
                            case "HI": eFile = new EFile1220_HI(); break;
                            case "ID": eFile = new EFile1220_ID(); break;
                            case "IA": eFile = new EFile1220_IA(); break;
                            case "IL": eFile = new EFile1220_IL(); break;
                            case "IN": eFile = new EFile1220_IN(); break;
                            case "KS": eFile = new EFile1220_KS(); break;
                            case "KY": eFile = new EFile1220_KY(); break;
                            case "MD": eFile = new EFile1220_MD(); break;
                            case "ME": eFile = new eFile1220_ME(); break;
                            case "MA": eFile = new EFile1220_MA(); break;
                            case "MT": eFile = new EFile1220_MT(); break;
                            case "MI": eFile = new EFile1220_MI(); break;
                            case "MS": eFile = new EFile1220_MS(); break;
                            case "MO": eFile = new EFile1220_MO(); break;
                            case "NE": eFile = new EFile1220_NE(); break;
                            case "NJ": eFile = new EFile1220_NJ(); break;
                            case "NC": eFile = new EFile1220_NC(); break;
                            case "ND": eFile = new EFile1220_ND(); break;
                            case "OH": eFile = new EFile1220_OH(); break;
                            case "OK": eFile = new EFile1220_OK(); break;
                            case "OR": eFile = new EFile1220_OR(); break;
                            // PA maps to EFileIRS_PA rather than an EFile1220_PA class.
                            case "PA": eFile = new EFileIRS_PA(); break;
                            case "SC": eFile = new EFile1220_SC(); break;
                            case "WI": eFile = new EFile1220_WI(); break;
                            // A code without a generator throws here, so any code
                            // GetAvailableStates offers for IRS_1220 needs a case in this switch.
                            default: throw new NotImplementedException();
                        }
                    }
                    break;

                // SSA produces W2 files. A blank State gives the federal EFileW2 and any other
                // State a per-state EFileW2_ class; unlike the 1220 path, neither interface nor
                // year is consulted.
                case EFile.Kinds.SSA:
                    if (string.IsNullOrWhiteSpace(state))
                    {
                        eFile = new EFileW2();
                    }
                    else
                    {
                        // This state set adds LA, MN, NM, RI, UT, VA, VT and WV to the 1220 set
                        // and lacks CA and FL.
                        switch (state)
                        {
                            case "AL": eFile = new EFileW2_AL(); break;
                            case "AR": eFile = new EFileW2_AR(); break;
                            case "AZ": eFile = new EFileW2_AZ(); break;
                            case "CO": eFile = new EFileW2_CO(); break;
                            case "CT": eFile = new EFileW2_CT(); break;
                            case "DE": eFile = new EFileW2_DE(); break;
                            case "DC": eFile = new EFileW2_DC(); break;
                            case "GA": eFile = new EFileW2_GA(); break;
                            case "HI": eFile = new EFileW2_HI(); break;
                            case "IA": eFile = new EFileW2_IA(); break;
                            case "ID": eFile = new EFileW2_ID(); break;
                            case "IL": eFile = new EFileW2_IL(); break;
                            case "IN": eFile = new EFileW2_IN(); break;
                            case "KS": eFile = new EFileW2_KS(); break;
                            case "KY": eFile = new EFileW2_KY(); break;
                            case "LA": eFile = new EFileW2_LA(); break;
                            case "ME": eFile = new EFileW2_ME(); break;
                            case "MD": eFile = new EFileW2_MD(); break;
                            case "MA": eFile = new EFileW2_MA(); break;
                            case "MI": eFile = new EFileW2_MI(); break;
                            case "MN": eFile = new EFileW2_MN(); break;
                            case "MS": eFile = new EFileW2_MS(); break;
                            case "MO": eFile = new EFileW2_MO(); break;
                            case "MT": eFile = new EFileW2_MT(); break;
                            case "NE": eFile = new EFileW2_NE(); break;
                            case "NJ": eFile = new EFileW2_NJ(); break;
                            case "NM": eFile = new EFileW2_NM(); break;
                            case "NC": eFile = new EFileW2_NC(); break;
                            case "ND": eFile = new EFileW2_ND(); break;
                            case "OH": eFile = new EFileW2_OH(); break;
                            case "OK": eFile = new EFileW2_OK(); break;
                            case "OR": eFile = new EFileW2_OR(); break;
                            case "PA": eFile = new EFileW2_PA(); break;
                            case "RI": eFile = new EFileW2_RI(); break;
                            case "SC": eFile = new EFileW2_SC(); break;
                            case "UT": eFile = new EFileW2_UT(); break;
                            case "VA": eFile = new EFileW2_VA(); break;
                            case "VT": eFile = new EFileW2_VT(); break;
                            case "WI": eFile = new EFileW2_WI(); break;
                            case "WV": eFile = new EFileW2_WV(); break;
                            // An unlisted code throws, as in the 1220 switch.
                            default: throw new NotImplementedException();
                        }
                    }
                    break;
            }

            // Null only when Kind had no case; every matched case either assigns a generator or
            // throws.
            return eFile;
        }

        /// <summary>
        /// Builds a new code-to-value dictionary of the states offered for a kind. The first entry
        /// has an empty key and value and stands for the federal file, which Create reads as no
        /// state.
        /// </summary>
        public static Dictionary<string, string> GetAvailableStates(EFile.Kinds kind)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            // Only IRS_1220 and SSA get state lists. Every other kind gets an empty dictionary,
            // which agrees with Create throwing on any State for the 1095 and 1187 kinds.
            if (kind == EFile.Kinds.IRS_1220)
            {
                // Add throws on a repeated key, so each code, the empty one included, may appear
                // only once in this block.
                dictionary.Add(string.Empty, string.Empty);
                dictionary.Add("AL", statesList["AL"]);
                dictionary.Add("AR", statesList["AR"]);
                dictionary.Add("AZ", statesList["AZ"]);
                // CA is offered for IRS_1220 only; the SSA block leaves it out, just as Create's
                // SSA switch has no CA case.
                dictionary.Add("CA", statesList["CA"]);
                dictionary.Add("CO", statesList["CO"]);
                dictionary.Add("CT", statesList["CT"]);
                dictionary.Add("DE", statesList["DE"]);
                dictionary.Add("DC", statesList["DC"]);
                dictionary.Add("FL", statesList["FL"]);
                dictionary.Add("GA", statesList["GA"]);
                dictionary.Add("HI", statesList["HI"]);
                dictionary.Add("IA", statesList["IA"]);
                dictionary.Add("ID", statesList["ID"]);
                dictionary.Add("IL", statesList["IL"]);
                dictionary.Add("IN", statesList["IN"]);
                dictionary.Add("KS", statesList["KS"]);
                dictionary.Add("KY", statesList["KY"]);
                dictionary.Add("ME", statesList["ME"]);
                dictionary.Add("MD", statesList["MD"]);
                dictionary.Add("MA", statesList["MA"]);
                dictionary.Add("MI", statesList["MI"]);
                dictionary.Add("MS", statesList["MS"]);
                dictionary.Add("MO", statesList["MO"]);
                dictionary.Add("MT", statesList["MT"]);
                dictionary.Add("NE", statesList["NE"]);
                dictionary.Add("NJ", statesList["NJ"]);
                dictionary.Add("NC", statesList["NC"]);
                dictionary.Add("ND", statesList["ND"]);
                dictionary.Add("OH", statesList["OH"]);
                dictionary.Add("OK", statesList["OK"]);
                dictionary.Add("OR", statesList["OR"]);
                dictionary.Add("PA", statesList["PA"]);
                dictionary.Add("SC", statesList["SC"]);
                dictionary.Add("WI", statesList["WI"]);
            }
            else if (kind == EFile.Kinds.SSA)
            {
                // This block must keep pace with the SSA state switch in Create, or a listed code
                // would throw NotImplementedException there.
                dictionary.Add(string.Empty, string.Empty);
                dictionary.Add("AL", statesList["AL"]);
                dictionary.Add("AR", statesList["AR"]);
                dictionary.Add("AZ", statesList["AZ"]);
                dictionary.Add("CO", statesList["CO"]);
                dictionary.Add("CT", statesList["CT"]);
                dictionary.Add("DE", statesList["DE"]);
                dictionary.Add("DC", statesList["DC"]);
                dictionary.Add("GA", statesList["GA"]);
                dictionary.Add("HI", statesList["HI"]);
                dictionary.Add("IA", statesList["IA"]);
                dictionary.Add("ID", statesList["ID"]);
                dictionary.Add("IL", statesList["IL"]);
                dictionary.Add("IN", statesList["IN"]);
                dictionary.Add("KS", statesList["KS"]);
                dictionary.Add("KY", statesList["KY"]);
                dictionary.Add("LA", statesList["LA"]);
                dictionary.Add("ME", statesList["ME"]);
                dictionary.Add("MD", statesList["MD"]);
                dictionary.Add("MA", statesList["MA"]);
                dictionary.Add("MI", statesList["MI"]);
                dictionary.Add("MN", statesList["MN"]);
                dictionary.Add("MS", statesList["MS"]);
                dictionary.Add("MO", statesList["MO"]);
                dictionary.Add("MT", statesList["MT"]);
                dictionary.Add("NE", statesList["NE"]);
                dictionary.Add("NJ", statesList["NJ"]);
                dictionary.Add("NM", statesList["NM"]);
                dictionary.Add("NC", statesList["NC"]);
                dictionary.Add("ND", statesList["ND"]);
                dictionary.Add("OH", statesList["OH"]);
                dictionary.Add("OK", statesList["OK"]);
                dictionary.Add("OR", statesList["OR"]);
                dictionary.Add("PA", statesList["PA"]);
                dictionary.Add("RI", statesList["RI"]);
                dictionary.Add("SC", statesList["SC"]);
                dictionary.Add("UT", statesList["UT"]);
                dictionary.Add("VA", statesList["VA"]);
                dictionary.Add("VT", statesList["VT"]);
                dictionary.Add("WI", statesList["WI"]);
                dictionary.Add("WV", statesList["WV"]);
            }

            return dictionary;
        }

        /// <summary>
        /// Returns the form-type codes the chosen state accepts for the request's kind. The result
        /// is null for a blank State. It is an empty list for a kind with no case or a state with
        /// no case, and otherwise holds codes in the order added. Example: IRS_1220 with "CO" gives
        /// 1099NEC and W2G.
        /// </summary>
        public static List<string> GetSupportedFileTypesForState(EFile.EFileRequest eFileRequest)
        {
            List<string> list = null;

            // Null and an empty list mean different things: null is the federal choice, empty is a
            // state with nothing listed.
            if (!string.IsNullOrWhiteSpace(eFileRequest.State))
            {
                list = new List<string>();

                // Kinds other than IRS_1220 and SSA fall through and leave the new list empty.
                switch (eFileRequest.Kind)
                {
                    case EFile.Kinds.IRS_1220:
                        // Matched exactly, as in Create, but an unknown code leaves the list empty
                        // instead of throwing.
                        switch (eFileRequest.State)
                        {
                            // Many states accept a single form type, most often 1099NEC.
                            case "AL": list.Add("1099NEC"); break;
                            case "AR": list.Add("1099NEC"); break;
                            case "AZ": list.Add("1099NEC"); break;
                            case "CA": list.Add("W2G"); break;
                            case "CO": list.Add("1099NEC"); list.Add("W2G"); break;
                            case "CT": list.Add("1099NEC"); break;
                            case "DE": list.Add("1099NEC"); break;
                            // The order in a multi-form list is only the order of the Add calls;
                            // nothing sorts it.
                            case "DC":
                                list.Add("1099B");
                                list.Add("1099DIV");
                                list.Add("1099G");
                                list.Add("1099INT");
                                list.Add("1099K");
                                list.Add("1099MISC");
                                list.Add("1099NEC");
                                list.Add("1099OID");
                                list.Add("1099R");
                                break;
                            // FL accepts only 1099K, the one state here without 1099NEC or W2G.
                            case "FL": list.Add("1099K"); break;
                            case "GA": list.Add("1099NEC"); break;
                            case "HI": list.Add("1099NEC"); break;
                            case "ID": list.Add("1099NEC"); break;
                            // IA, IN, KS and MI take the widest sets; IN, KS and MI list exactly
                            // the same twenty codes.
                            case "IA":
                                list.Add("1099B"); list.Add("1099DIV"); list.Add("1099G"); list.Add("1099INT");
                                list.Add("1099K"); list.Add("1099MISC"); list.Add("1099NEC"); list.Add("1099OID");
                                list.Add("1099R"); list.Add("W2G");
                                break;
                            // IL's list leaves out most common 1099 income forms and lists the
                            // 1097, 1098, 3921, 3922 and 5498 types instead.
                            case "IL":
                                list.Add("1097BTC"); list.Add("1098"); list.Add("1098C"); list.Add("1098E");
                                list.Add("1098T"); list.Add("1099A"); list.Add("1099C"); list.Add("1099CAP");
                                list.Add("1099K"); list.Add("1099NEC"); list.Add("1099Q"); list.Add("1099S");
                                list.Add("1099SA"); list.Add("3921"); list.Add("3922"); list.Add("5498ESA");
                                list.Add("5498SA"); list.Add("W2G");
                                break;
                            case "IN":
                                list.Add("1099A"); list.Add("1099B"); list.Add("1099C"); list.Add("1099CAP");
                                list.Add("1099DIV"); list.Add("1099G"); list.Add("1099INT"); list.Add("1099K");
                                list.Add("1099LS"); list.Add("1099LTC"); list.Add("1099MISC"); list.Add("1099NEC");
                                list.Add("1099OID"); list.Add("1099PATR"); list.Add("1099Q"); list.Add("1099R");
                                list.Add("1099S"); list.Add("1099SA"); list.Add("1099SB"); list.Add("W2G");
                                break;
                            case "KS":
                                list.Add("1099A"); list.Add("1099B"); list.Add("1099C"); list.Add("1099CAP");
                                list.Add("1099DIV"); list.Add("1099G"); list.Add("1099INT"); list.Add("1099K");
                                list.Add("1099LS"); list.Add("1099LTC"); list.Add("1099MISC"); list.Add("1099NEC");
                                list.Add("1099OID"); list.Add("1099PATR"); list.Add("1099Q"); list.Add("1099R");
                                list.Add("1099S"); list.Add("1099SA"); list.Add("1099SB"); list.Add("W2G");
                                break;
                            case "KY": list.Add("1099MISC"); list.Add("1099NEC"); list.Add("W2G"); break;
                            case "ME": list.Add("1099NEC"); list.Add("W2G"); break;
                            case "MD": list.Add("1099G"); list.Add("1099NEC"); list.Add("1099MISC"); list.Add("1099R"); list.Add("1099S"); list.Add("W2G"); break;
                            case "MA": list.Add("1099DIV"); list.Add("1099INT"); list.Add("1099K"); list.Add("1099MISC"); list.Add("1099NEC"); list.Add("1099R"); list.Add("1099S"); break;
                            case "MI":
                                list.Add("1099A"); list.Add("1099B"); list.Add("1099C"); list.Add("1099CAP");
                                list.Add("1099DIV"); list.Add("1099G"); list.Add("1099INT"); list.Add("1099K");
                                list.Add("1099LS"); list.Add("1099LTC"); list.Add("1099MISC"); list.Add("1099NEC");
                                list.Add("1099OID"); list.Add("1099PATR"); list.Add("1099Q"); list.Add("1099R");
                                list.Add("1099S"); list.Add("1099SA"); list.Add("1099SB"); list.Add("W2G");
                                break;
                            case "MS": list.Add("1099MISC"); list.Add("1099NEC"); list.Add("W2G"); break;
                            case "MO": list.Add("1099MISC"); list.Add("1099NEC"); list.Add("W2G"); break;
                            case "MT": list.Add("1099NEC"); break;
                            case "NE": list.Add("1099MISC"); list.Add("1099NEC"); list.Add("1099R"); list.Add("W2G"); break;
                            case "NJ": list.Add("1099NEC"); break;
                            case "NC": list.Add("1099NEC"); break;
                            case "ND": list.Add("1099NEC"); list.Add("1099PATR"); break;
                            case "OH": list.Add("1099NEC"); list.Add("1099R"); break;
                            case "OK": list.Add("1099NEC"); break;
                            case "OR": list.Add("1099G"); list.Add("1099K"); list.Add("1099MISC"); list.Add("1099NEC"); list.Add("1099R"); list.Add("W2G"); break;
                            case "PA": list.Add("1099MISC"); list.Add("1099NEC"); list.Add("1099R"); break;
                            case "SC": list.Add("1099MISC"); list.Add("1099NEC"); break;
                            case "WI": list.Add("1099MISC"); list.Add("1099NEC"); list.Add("1099R"); list.Add("W2G"); break;
                        }
                        break;

                    // Every SSA request with a non-blank State gets only W2, whatever the code,
                    // even one Create would refuse.
                    case EFile.Kinds.SSA:
                        list.Add("W2");
                        break;
                }
            }

            return list;
        }
    }
}
