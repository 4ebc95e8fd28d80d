/*
 * Builds an IRS information-return transmission as an XML document and records it as an e-file
 * entry with the written file attached. CreateEFile() tags the e-file record and stores its id in
 * currentEFileId. OnBeforeFirstPayer later reads that id when it starts a new XDocument and fills
 * the transmission manifest with transmitter and vendor details. GetPayeeConditions chooses which
 * payees go into the file, and it uses PayeeHasCFSState to split payers that file both federal and
 * state returns by whether a payee names a listed state. The Create…Element helpers append issuer,
 * contact and prior-record recipient groups under a parent element supplied by the caller.
 */
using QuaveNix.Data;
using QuaveNix.Printing;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using QuaveNix.EFile;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2025 : EFileIrisA2A
    {
        #region Variables
        /// <summary>
        /// Replaced by a fresh document each time OnBeforeFirstPayer runs, so any elements built
        /// under an earlier document are dropped from it.
        /// </summary>
        protected XDocument xDocument;
        protected XElement currentIRSubmissionGrpElement;
        protected PayerTotals currentPayerTotals       = null;
        protected PayerStateTotals currentPayerStateTotals = null;
        /// <summary>
        /// These counters start at zero for each instance; OnBeforeFirstPayer writes the manifest's
        /// issuer and recipient totals as the literal "0" rather than reading these fields.
        /// </summary>
        protected int totalIssuerFormCnt               = 0;
        protected int totalRecipientFormCnt            = 0;
        protected int currentRecipientFormCnt          = 0;
        /// <summary>
        /// Set by CreateEFile() and read by OnBeforeFirstPayer to build UniqueTransmissionId; while
        /// it is still null, the concatenation there treats it as empty and the id begins with
        /// ":IRIS:".
        /// </summary>
        protected string currentEFileId = null;
        #endregion

        #region Constructor, CreateEFile()
        //---------------------------------------------------
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            // The extension is changed before the base call so that base.CreateEFile works with
            // the .XML path; for example "out.txt" becomes "out.XML", and a name with no extension
            // gets ".XML" appended.
            eFileRequest.Filename = System.IO.Path.ChangeExtension(eFileRequest.Filename, "XML");
            return base.CreateEFile(eFileRequest);
        }
        #endregion

        #region Override Functions
        //---------------------------------------------------
        protected override string GetOriginalId(EFileRequest eFileRequest, Data.EFile eFile)
        {
            // Uses the same format as UniqueTransmissionId in OnBeforeFirstPayer; for example, id
            // "123" with TCC "ABC12" gives "123:IRIS:ABC12::A". IRS_1187 requests use TCC1042S
            // instead of TCC.
            return eFile.Id+":IRIS:"+(eFileRequest.Kind == Kinds.IRS_1187 ? eFileRequest.Transmit.TCC1042S : eFileRequest.Transmit.TCC) +"::A";
        }
        //---------------------------------------------------
        protected override Data.EFile CreateEFile()
        {
            Data.EFile eFile = base.CreateEFile();

            // Captured here so the manifest built later in OnBeforeFirstPayer can embed the same
            // id as GetOriginalId.
            currentEFileId = eFile.Id;
            eFile.Kind = "1099";
            eFile.Description = "IRS "+eFile.Description;
            eFile.Interface = eFileRequest.Transmit.Interface;

            // An extension request takes only the "-Extension" suffix; the Original, Amended,
            // Replacement and Test suffixes, and the IsTest flag, are set only when it is not an
            // extension.
            if (eFileRequest.Extension)
                eFile.Description += "-Extension";
            else
            {
                // The suffixes add up in this fixed order; for example, IncludeOriginal plus
                // IncludeCorrected plus Test turns description "X" into "IRS
                // X-Original-Amended-Test".
                if (eFileRequest.IncludeOriginal)
                    eFile.Description += "-Original";
                // Both corrected and second-correction runs map to the single "-Amended" suffix,
                // which matches the "C" TransmissionTypeCd chosen in OnBeforeFirstPayer.
                if (eFileRequest.IncludeCorrected || eFileRequest.Include2nd)
                    eFile.Description += "-Amended";
                if (eFileRequest.Replacement)
                    eFile.Description += "-Replacement";
                if (eFileRequest.Test)
                {
                    eFile.IsTest = "Y";
                    eFile.Description += "-Test";
                }
            }

            return eFile;
        }
        //---------------------------------------------------
        protected override List<KeyValuePair<string, Func<Payee, bool>>> GetPayeeConditions()
        {
            List<KeyValuePair<string, Func<Payee, bool>>> payeeConditions = new List<KeyValuePair<string, Func<Payee, bool>>>();
            // For an extension, a single condition selects payees whose RecordNumber is -1, and no
            // correction-based filtering is applied.
            if (eFileRequest.Extension)
                payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("EXTENSION", p => (p.RecordNumber == -1)));
            else
            {
                // Split file for previous year, CFS vs not, CASS or not
                if (eFileRequest.IncludeOriginal)
                {
                    // The three predicates in each group split every unfiled payee with the given
                    // Corrected value into disjoint sets: combined-filing payers whose payee names
                    // a listed state, combined-filing payers whose payee names none, and payers
                    // not in combined filing. Because && short-circuits, PayeeHasCFSState runs
                    // only for payees that passed the earlier tests.
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "N" && p.Payer.FedStateFiling == "Y" && PayeeHasCFSState(p)));
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "N" && p.Payer.FedStateFiling == "Y" && !PayeeHasCFSState(p)));
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "N" && p.Payer.FedStateFiling != "Y"));
                }
                if (eFileRequest.IncludeCorrected)
                {
                    // Corrected records use Corrected == "Y" and are also keyed "ORIGINAL"; each
                    // group is told apart only by its predicate and its position in the list.
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "Y" && p.Payer.FedStateFiling == "Y" && PayeeHasCFSState(p)));
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "Y" && p.Payer.FedStateFiling == "Y" && !PayeeHasCFSState(p)));
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "Y" && p.Payer.FedStateFiling != "Y"));
                }
                if (eFileRequest.Include2nd)
                {
                    // Second-correction records are matched by Corrected == "2" and split three
                    // ways with the same rule as the groups above.
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "2" && p.Payer.FedStateFiling == "Y" && PayeeHasCFSState(p)));
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "2" && p.Payer.FedStateFiling == "Y" && !PayeeHasCFSState(p)));
                    payeeConditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.EfileStatus == "False" && p.Corrected == "2" && p.Payer.FedStateFiling != "Y"));
                }
            }
            // When nothing is requested (no extension and no include flags), the list comes back
            // empty.
            return payeeConditions;
        }
        //---------------------------------------------------
        protected bool PayeeHasCFSState(Payee payee)
        {
            // Form types with no state fields in this check answer false. The other types answer
            // true when St1 or St2 is in cfsHashSet; for example, a Payee1099NEC with St2 in the
            // set gives true even if St1 is blank.
            if (payee is Payee1042S)    return false;
            if (payee is Payee1097BTC)  return false;
            if (payee is Payee1098)     return false;
            if (payee is Payee1098C)    return false;
            if (payee is Payee1098E)    return false;
            if (payee is Payee1098F)    return false;
            if (payee is Payee1098Q)    return false;
            if (payee is Payee1098T)    return false;
            if (payee is Payee1099A)    return false;
            // Each type is tested in turn and the first match returns, so a payee type that
            // derived from another listed type would be decided by whichever check comes first.
            if (payee is Payee1099B x1099B) return cfsHashSet.Contains(x1099B.St1) || cfsHashSet.Contains(x1099B.St2);
            if (payee is Payee1099C)    return false;
            if (payee is Payee1099CAP)  return false;
            if (payee is Payee1099DIV x1099DIV) return cfsHashSet.Contains(x1099DIV.St1) || cfsHashSet.Contains(x1099DIV.St2);
            if (payee is Payee1099G x1099G) return cfsHashSet.Contains(x1099G.St1) || cfsHashSet.Contains(x1099G.St2);
            if (payee is Payee1099INT x1099INT) return cfsHashSet.Contains(x1099INT.St1) || cfsHashSet.Contains(x1099INT.St2);
            if (payee is Payee1099K x1099K) return cfsHashSet.Contains(x1099K.St1) || cfsHashSet.Contains(x1099K.St2);
            if (payee is Payee1099LS)   return false;
            if (payee is Payee1099LTC)  return false;
            if (payee is Payee1099MISC x1099MISC) return cfsHashSet.Contains(x1099MISC.St1) || cfsHashSet.Contains(x1099MISC.St2);
            if (payee is Payee1099NEC x1099NEC) return cfsHashSet.Contains(x1099NEC.St1) || cfsHashSet.Contains(x1099NEC.St2);
            if (payee is Payee1099OID x1099OID) return cfsHashSet.Contains(x1099OID.St1) || cfsHashSet.Contains(x1099OID.St2);
            if (payee is Payee1099PATR) return false;
            if (payee is Payee1099Q)    return false;
            if (payee is Payee1099R x1099R) return cfsHashSet.Contains(x1099R.St1) || cfsHashSet.Contains(x1099R.St2);
            if (payee is Payee1099S)    return false;
            if (payee is Payee1099SA)   return false;
            if (payee is Payee1099SB)   return false;
            if (payee is Payee3921 )    return false;
            if (payee is Payee3922 )    return false;
            if (payee is Payee5498 )    return false;
            if (payee is Payee5498ESA)  return false;
            if (payee is Payee5498SA)   return false;
            // W-2G is checked on St1 only.
            if (payee is PayeeW2G xW2G) return cfsHashSet.Contains(xW2G.St1) ;

            // Any payee type not listed ends the selection with an exception. This can only happen
            // for a payee that reached this check through a combined-filing predicate in
            // GetPayeeConditions.
            throw new Exception("Unsupported file type");
        }
        //---------------------------------------------------
        protected override void CreateEFileAttachments(Data.EFile eFile)
        {
            // The main E-File file.
            base.CreateEFileAttachments(eFile);

            // The base attachments are created first. The copy of the written XML file is then
            // loaded from disk and added to eFile.Attachments on the UI thread, so
            // eFileRequest.Filename must already point to the finished file.
            InvokeOnUIThread(() =>
            {
                // This attachment is a copy of the eFile that we keep. Only the filename is passed in.
                EFileAttachment attachment = new EFileAttachment()
                {
                    Kind = "E-File",
                    OriginalFilename = Path.GetFileName(eFileRequest.Filename)
                };
                attachment.Load(eFileRequest.Filename);
                eFile.Attachments.Add(attachment);
            });

        }
        //---------------------------------------------------
        protected override void CreatePayerAttachments(Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            // No payer attachments
            base.CreatePayerAttachments(payer, payees, eFilePayer);
        }
        #endregion

        #region Utility Functions
        //---------------------------------------------------
        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            // Each call starts an empty document, so this must run before any payer element is
            // added to xDocument.
            xDocument = new XDocument();
            XDeclaration declaration = new XDeclaration("1.0", "UTF-8", null);
            xDocument.Declaration = declaration;
            // The root declares the xsi prefix so that the schemaLocation attribute in that
            // namespace is written with it.
            XElement xIRTransmission = new XElement(defaultNamespace + "IRTransmission",
                new XAttribute((XNamespace.Xmlns + "xsi"), xsiNamespace.NamespaceName),
                new XAttribute( xsiNamespace + "schemaLocation", "urn:us:gov:treasury:irs:ir ../MSG/IRS-IRIntakeTransmissionMessage.xsd")
                );
            xDocument.Add(xIRTransmission);

            // Intake Transmission Manifest
            XElement xIRTransmissionManifest = xIRTransmission.CreateChildElement(defaultNamespace + "IRTransmissionManifest", true,  true);
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "SchemaVersionNum",      "2.0.3", false);
            // Matches GetOriginalId's format but takes its id from currentEFileId, so
            // CreateEFile() must have run first.
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "UniqueTransmissionId", currentEFileId+":IRIS:"+(eFileRequest.Kind == Kinds.IRS_1187 ? eFileRequest.Transmit.TCC1042S : eFileRequest.Transmit.TCC)+"::A", false);
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "TaxYr",                FormatYearType(eFileRequest.YearToFile), false);
            // Any year other than 2025 counts as prior-year data; for example, YearToFile 2024
            // gives true, which is converted to the digit form of a boolean.
            bool isPriorYear = eFileRequest.YearToFile != 2025;
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "PriorYearDataInd",     ConvertBoolToDigitBool(isPriorYear), false);
            // Replacement takes priority: Replacement together with IncludeCorrected still gives
            // "R". Otherwise a corrected or second-correction run gives "C", and anything else
            // gives "O".
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "TransmissionTypeCd",     eFileRequest.Replacement ? "R" : ((eFileRequest.IncludeCorrected || eFileRequest.Include2nd) ? "C" : "O"), false);
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "TestCd",                eFileRequest.Test ? "T" : "P", false);
            // OriginalReceiptId is written only for replacements, and its value is taken from
            // ReplacementFilename.
            if (eFileRequest.Replacement)
                xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "OriginalReceiptId", eFileRequest.ReplacementFilename, false);
            XElement xTransmitterGrp = xIRTransmissionManifest.CreateChildElement(defaultNamespace + "TransmitterGrp", true, true);
            xTransmitterGrp.SetChildElementValue(defaultNamespace + "TIN",                  FormatTINType(eFileRequest.Transmit.TransmitterEin), false);
            // The transmitter's TIN type is always submitted as type "1", whatever the transmitter
            // record holds.
            xTransmitterGrp.SetChildElementValue(defaultNamespace + "TINSubmittedTypeCd",   ConvertTinTypetoTinTypeCd("1"), false);
            // The control code is formatted to five alphanumeric characters and follows the same
            // IRS_1187 choice between TCC1042S and TCC as the transmission id.
            xTransmitterGrp.SetChildElementValue(defaultNamespace + "TransmitterControlCd", FormatAlphaNumericType(eFileRequest.Kind == Kinds.IRS_1187 ? eFileRequest.Transmit.TCC1042S : eFileRequest.Transmit.TCC, 5), false);
            xTransmitterGrp.SetChildElementValue(defaultNamespace + "ForeignEntityInd",     ConvertYesNoToDigitBool(eFileRequest.Transmit.ForeignCorp), false);
            // The same transmitter contact is written both as PersonNm here and again inside
            // ContactNameGrp below.
            xTransmitterGrp.SetChildElementValue(defaultNamespace + "PersonNm",             FormatPersonNameType(eFileRequest.Transmit.TransmitterContact), false);
            XElement xCompanyGrp = xTransmitterGrp.CreateChildElement(defaultNamespace + "CompanyGrp", true, true);
            XElement xBusinessName = xCompanyGrp.CreateChildElement(defaultNamespace + "BusinessName", true, true);
            xBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt",        FormatBusinessNameLine1Type(eFileRequest.Transmit.Transmitter1), false);
            xBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine2Txt",        FormatBusinessNameLine2Type(eFileRequest.Transmit.Transmitter2), false);
            XElement xMailingAddressGrp = xCompanyGrp.CreateChildElement(defaultNamespace + "MailingAddressGrp", true, true);
            XElement xUSAddress = xMailingAddressGrp.CreateChildElement(defaultNamespace + "USAddress", true, true);
            xUSAddress.SetChildElementValue(defaultNamespace + "AddressLine1Txt",        FormatStreetAddressType(eFileRequest.Transmit.TransmitterAddress), false);
            xUSAddress.SetChildElementValue(defaultNamespace + "CityNm",                 FormatCityType(eFileRequest.Transmit.TransmitterCity), false);
            xUSAddress.SetChildElementValue(defaultNamespace + "StateAbbreviationCd",    FormatStateType(eFileRequest.Transmit.TransmitterState), false);
            xUSAddress.SetChildElementValue(defaultNamespace + "ZIPCd",                  FormatZIPCodeType(eFileRequest.Transmit.TransmitterZip), false);
            XElement xContactNameGrp = xTransmitterGrp.CreateChildElement(defaultNamespace + "ContactNameGrp", true, true);
            xContactNameGrp.SetChildElementValue(defaultNamespace + "PersonNm",    FormatPersonNameType(eFileRequest.Transmit.TransmitterContact), false);
            xTransmitterGrp.SetChildElementValue(defaultNamespace + "ContactEmailAddressTxt",   FormatEmailAddressType(eFileRequest.Transmit.TransmitterEmail), false);
            xTransmitterGrp.SetChildElementValue(defaultNamespace + "ContactPhoneNum",          FormatContactPhoneNumberType(eFileRequest.Transmit.Phone), false);
            // The vendor code, software id and vendor group below are fixed values, not taken from
            // eFileRequest.
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "VendorCd",                  "V", false);
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "SoftwareId",              "SOFTWARE_ID", false);
            XElement xVendorGrp = xIRTransmissionManifest.CreateChildElement(defaultNamespace + "VendorGrp", true, true);
            xVendorGrp.SetChildElementValue(defaultNamespace + "ForeignEntityInd",     ConvertYesNoToDigitBool("N"), false);
            XElement xVendorBusinessName = xVendorGrp.CreateChildElement(defaultNamespace + "BusinessName", true, true);
            xVendorBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt",        FormatBusinessNameLine1Type("EXAMPLE SOFTWARE INC"), false);
            XElement xVendorMailingAddressGrp = xVendorGrp.CreateChildElement(defaultNamespace + "MailingAddressGrp", true, true);
            XElement xVendorUSAddress = xVendorMailingAddressGrp.CreateChildElement(defaultNamespace + "USAddress", true, true);
            xVendorUSAddress.SetChildElementValue(defaultNamespace + "AddressLine1Txt",        FormatStreetAddressType("100 MAIN ST"), false);
            xVendorUSAddress.SetChildElementValue(defaultNamespace + "CityNm",                 FormatCityType("ANYTOWN"), false);
            xVendorUSAddress.SetChildElementValue(defaultNamespace + "StateAbbreviationCd",    FormatStateType("WA"), false);
            xVendorUSAddress.SetChildElementValue(defaultNamespace + "ZIPCd",                  FormatZIPCodeType("98000"), false);
            XElement xVendorContactNameGrp = xVendorGrp.CreateChildElement(defaultNamespace + "ContactNameGrp", true, true);
            xVendorContactNameGrp.SetChildElementValue(defaultNamespace + "PersonNm",    FormatPersonNameType("JOHN SAMPLE"), false);
            xVendorGrp.SetChildElementValue(defaultNamespace + "ContactEmailAddressTxt",   FormatEmailAddressType("SUPPORT@VENDOR.EXAMPLE"), false);
            xVendorGrp.SetChildElementValue(defaultNamespace + "ContactPhoneNum",          FormatContactPhoneNumberType("5555550100"), false);
            // Both totals are written as "0" when the manifest is built.
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "TotalIssuerFormCnt",       "0", false);
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "TotalRecipientFormCnt",    "0", false);
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "PaperSubmissionInd",       "0", false);
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "MediaSourceCd",            "M", false);
            xIRTransmissionManifest.SetChildElementValue(defaultNamespace + "SubmissionChannelCd",       "A2A", false);
        }
        //---------------------------------------------------
        protected XElement Create1042TIssuerDetailElement(XElement parentElement, Payer payer)
        {
            XElement xIssuerDetail = parentElement.CreateChildElement(defaultNamespace + "Form1042TIssuerDetail", true, true);
            // ForeignEntityInd and the address branch below both come from payer.ForeignCorp; the
            // branch tests for exactly "Y", so any other value, "y" included, produces a US
            // address.
            xIssuerDetail.SetChildElementValue(defaultNamespace + "ForeignEntityInd",     ConvertYesNoToDigitBool(payer.ForeignCorp), false);

            // In test mode the first three digits of the unformatted TIN are replaced; for example
            // "123456789" becomes "000456789". A null TIN or one of three characters or fewer is
            // left unchanged, because null?.Length > 3 is false.
            string tin = Utilities.UnformatTin(payer.Ein);
            if (eFileRequest.Test && tin?.Length > 3)
                tin = "000"+ tin.Substring(3);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "EIN",                  FormatTINType(tin), false);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "TINSubmittedTypeCd",   ConvertTinTypetoTinTypeCd(payer.TinType), false);
            // The Chapter 3 and Chapter 4 status codes and ResidentCountryCd are written as
            // stored, with no formatting helper applied.
            xIssuerDetail.SetChildElementValue(defaultNamespace + "Chapter3StatusCd",     payer.WHAgentStatus3, false);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "Chapter4StatusCd",     payer.WHAgentStatus4, false);

            XElement xBusinessName = xIssuerDetail.CreateChildElement(defaultNamespace + "BusinessName", true, true);
            xBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt",        FormatBusinessNameLine1Type(payer.Name), false);
            xBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine2Txt",        FormatBusinessNameLine2Type(payer.Name2), false);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "GIIN",                 FormatGIINType(payer.WHAgentGIIN), false);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "ResidentCountryCd",    payer.WHAgentCountryCode, false);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "FTIN",                 FormatFTINType(payer.WHAgentForeignTin), false);
            XElement xMailingAddressGrp = xIssuerDetail.CreateChildElement(defaultNamespace + "MailingAddressGrp", true, true);
            if (payer.ForeignCorp == "Y")
            {
                XElement xForeignAddress = xMailingAddressGrp.CreateChildElement(defaultNamespace + "ForeignAddress", true, true);
                xForeignAddress.SetChildElementValue(defaultNamespace + "AddressLine1Txt", FormatStreetAddressType(payer.Address), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "AddressLine2Txt", FormatStreetAddressType(payer.Address2), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "CityNm", FormatStringType(payer.City, 50), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "ProvinceOrStateNm", FormatProvinceOrStateNm(payer.State), false);
                // The foreign country code comes from WHAgentCountryCode, the same value used for
                // ResidentCountryCd above.
                xForeignAddress.SetChildElementValue(defaultNamespace + "CountryCd", FormatCountryType(payer.WHAgentCountryCode), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "ForeignPostalCd", FormatForeignPostalCd(payer.Zip), false);
            }
            else
            {
                XElement xUSAddress = xMailingAddressGrp.CreateChildElement(defaultNamespace + "USAddress", true, true);
                xUSAddress.SetChildElementValue(defaultNamespace + "AddressLine1Txt",        FormatStreetAddressType(payer.Address), false);
                xUSAddress.SetChildElementValue(defaultNamespace + "AddressLine2Txt",        FormatStreetAddressType(payer.Address2), false);
                xUSAddress.SetChildElementValue(defaultNamespace + "CityNm",                 FormatCityType(payer.City), false);
                xUSAddress.SetChildElementValue(defaultNamespace + "StateAbbreviationCd",    FormatStateType(payer.State), false);
                xUSAddress.SetChildElementValue(defaultNamespace + "ZIPCd",                  FormatZIPCodeType(payer.Zip), false);
            }
            return xIssuerDetail;
        }
        //---------------------------------------------------
        protected XElement CreateIssuerDetailElement(XElement parentElement, Payer payer)
        {
            // Builds the general issuer group that the 1042-T variant above mirrors. It adds a
            // choice between person and business name and a trailing PhoneNum, and writes the TIN
            // under "TIN" rather than "EIN".
            XElement xIssuerDetail = parentElement.CreateChildElement(defaultNamespace + "IssuerDetail", true, true);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "ForeignEntityInd",     ConvertYesNoToDigitBool(payer.ForeignCorp), false);

            string tin = Utilities.UnformatTin(payer.Ein);
            if (eFileRequest.Test && tin?.Length > 3)
                tin = "000"+ tin.Substring(3);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "TIN",                  FormatTINType(tin), false);
            xIssuerDetail.SetChildElementValue(defaultNamespace + "TINSubmittedTypeCd",   ConvertTinTypetoTinTypeCd(payer.TinType), false);
            // TIN type "2" is taken to be an individual: payer.Name is split by ParseName into
            // first, middle, last and suffix. Every other TIN type, null included, writes the
            // business name lines.
            if (payer.TinType == "2")
            {
                Utilities.Name name = Utilities.ParseName(payer.Name);
                XElement xPersonName = xIssuerDetail.CreateChildElement(defaultNamespace + "PersonName", true, true);
                xPersonName.SetChildElementValue(defaultNamespace + "PersonFirstNm",    FormatPersonFirstNameType(name.FirstName), false);
                xPersonName.SetChildElementValue(defaultNamespace + "PersonMiddleNm" ,    FormatPersonMiddleNameType(name.MiddleName), false);
                xPersonName.SetChildElementValue(defaultNamespace + "PersonLastNm",     FormatPersonLastNameType(name.LastName), false);
                xPersonName.SetChildElementValue(defaultNamespace + "SuffixNm",         FormatSuffixNameType(name.Suffix), false);
            }
            else
            {
                XElement xBusinessName = xIssuerDetail.CreateChildElement(defaultNamespace + "BusinessName", true, true);
                xBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt",    FormatBusinessNameLine1Type(payer.Name), false);
                xBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine2Txt",    FormatBusinessNameLine2Type(payer.Name2), false);
            }

            XElement xMailingAddressGrp = xIssuerDetail.CreateChildElement(defaultNamespace + "MailingAddressGrp", true, true);
            // As in the 1042-T issuer, only an exact "Y" selects the foreign address; the foreign
            // CountryCd here also comes from WHAgentCountryCode.
            if (payer.ForeignCorp == "Y")
            {
                XElement xForeignAddress = xMailingAddressGrp.CreateChildElement(defaultNamespace + "ForeignAddress", true, true);
                xForeignAddress.SetChildElementValue(defaultNamespace + "AddressLine1Txt", FormatStreetAddressType(payer.Address), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "AddressLine2Txt", FormatStreetAddressType(payer.Address2), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "CityNm", FormatStringType(payer.City, 50), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "ProvinceOrStateNm", FormatProvinceOrStateNm(payer.State), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "CountryCd", FormatCountryType(payer.WHAgentCountryCode), false);
                xForeignAddress.SetChildElementValue(defaultNamespace + "ForeignPostalCd", FormatForeignPostalCd(payer.Zip), false);
            }
            else
            {
                XElement xUSAddress = xMailingAddressGrp.CreateChildElement(defaultNamespace + "USAddress", true, true);
                xUSAddress.SetChildElementValue(defaultNamespace + "AddressLine1Txt",        FormatStreetAddressType(payer.Address), false);
                xUSAddress.SetChildElementValue(defaultNamespace + "AddressLine2Txt",        FormatStreetAddressType(payer.Address2), false);
                xUSAddress.SetChildElementValue(defaultNamespace + "CityNm",                 FormatCityType(payer.City), false);
                xUSAddress.SetChildElementValue(defaultNamespace + "StateAbbreviationCd",    FormatStateType(payer.State), false);
                xUSAddress.SetChildElementValue(defaultNamespace + "ZIPCd",                  FormatZIPCodeType(payer.Zip), false);
            }

            // PhoneNum is added after the mailing address, so the child order is TIN data, then
            // name, then address, then phone.
            xIssuerDetail.SetChildElementValue(defaultNamespace + "PhoneNum",    FormatContactPhoneNumberType(payer.Phone), false);
            return xIssuerDetail;
        }
        //---------------------------------------------------
        protected XElement CreateContactPersonInformationGrpElement(XElement parentElement, Payer payer)
        {
            XElement xContactPersonInformationGrp = parentElement.CreateChildElement(defaultNamespace + "ContactPersonInformationGrp", true, true);
            xContactPersonInformationGrp.SetChildElementValue(defaultNamespace + "ContactPersonNm",        FormatPersonNameType(payer.Contact), false);
            xContactPersonInformationGrp.SetChildElementValue(defaultNamespace + "ContactPhoneNum",        FormatContactPhoneNumberType(payer.Phone), false);
            xContactPersonInformationGrp.SetChildElementValue(defaultNamespace + "ContactEmailAddressTxt", FormatEmailAddressType(payer.Email), false);
            // The fax number goes through the same phone-number formatter as ContactPhoneNum.
            xContactPersonInformationGrp.SetChildElementValue(defaultNamespace + "ContactFaxNum", FormatContactPhoneNumberType(payer.Fax), false);
            return xContactPersonInformationGrp;
        }
        //---------------------------------------------------
        protected XElement CreatePrevSubmittedRecRecipientGrpElement(XElement parentElement, Payee payee)
        {
            XElement xRecipientGrp = parentElement.CreateChildElement(defaultNamespace + "PrevSubmittedRecRecipientGrp", true, true);
            // UniqueRecordId is taken from payee.InterfaceId, which links this group to the record
            // that was submitted earlier.
            xRecipientGrp.SetChildElementValue(defaultNamespace + "UniqueRecordId",           payee.InterfaceId, false);
            string tin = Utilities.UnformatTin(payee.Tin);
            // Test-mode TIN masking works as in the issuer helpers: only values longer than three
            // characters have their first three digits replaced with "000".
            if (eFileRequest.Test && tin?.Length > 3)
                tin = "000"+ tin.Substring(3);
            xRecipientGrp.SetChildElementValue(defaultNamespace + "TIN",                      FormatTINType(tin), false);
            // A leading "*" in the name forces the business-name form even for non-"1" TIN types.
            // If TinType is not "1" and Name is null, StartsWith throws a NullReferenceException,
            // because || reaches it only when the first test fails.
            if (payee.TinType == "1" || payee.Name.StartsWith("*"))
            {
                XElement xBusinessName = xRecipientGrp.CreateChildElement(defaultNamespace + "BusinessName", true, true);
                xBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt",    FormatBusinessNameLine1Type(payee.Name), false);
                xBusinessName.SetChildElementValue(defaultNamespace + "BusinessNameLine2Txt",    FormatBusinessNameLine2Type(payee.Name2), false);
            }
            else
            {
                // Any other payee name is split by ParseName into first, middle, last and suffix,
                // and each part is formatted separately.
                Utilities.Name name = Utilities.ParseName(payee.Name);
                XElement xPersonName = xRecipientGrp.CreateChildElement(defaultNamespace + "PersonName", true, true);
                xPersonName.SetChildElementValue(defaultNamespace + "PersonFirstNm",    FormatPersonFirstNameType(name.FirstName), false);
                xPersonName.SetChildElementValue(defaultNamespace + "PersonMiddleNm" ,  FormatPersonMiddleNameType(name.MiddleName), false);
                xPersonName.SetChildElementValue(defaultNamespace + "PersonLastNm",     FormatPersonLastNameType(name.LastName), false);
                xPersonName.SetChildElementValue(defaultNamespace + "SuffixNm",         FormatSuffixNameType(name.Suffix), false);
            }

            return xRecipientGrp;
        }
        #endregion
    }
}
