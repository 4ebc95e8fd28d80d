/*
 * Defines the 2025 filing classes. EFileAir2025 switches the extension namespace to the ty25 one
 * and forces the filing year to 2025; two subclasses build the 1094-B/1095-B and 1094-C/1095-C
 * messages on top of it. Each form class builds one LINQ to XML document: OnBeforeFirstPayer makes
 * the root, OnPayer appends one transmittal detail per payer and remembers it in
 * form1094UpstreamDetailElement, OnPayee nests a form detail per recipient under it, and
 * OnAfterPayer writes the recipient count over a "0" placeholder. CreatePayerAttachments renders a
 * paper transmittal PDF per payer. EFileIrisA2A derives from EFile and adds no members.
 */
using QuaveNix.Data;
using QuaveNix.Printing;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.UI;
using QuaveNix.Printing.Reports;

namespace QuaveNix.EFile
{
	// EFileAir - 2025
    public class EFileAir2025 : EFileAir
	{
        /// <summary>
        /// Base constructors run first, so these values replace any that EFileAir set. Every
        /// subclass below already sees the ty25 namespace as p1Namespace and ".." as SchemaDir when
        /// its own constructor body runs.
        /// </summary>
        public EFileAir2025()
        {
            // Both message builders below create every element beneath the root in p1Namespace or
            // irsNamespace, so this one assignment moves all the p1 elements to the 2025
            // namespace.
            p1Namespace = "urn:us:gov:treasury:irs:ext:aca:air:ty25";
            // SchemaDir feeds the schemaLocation attribute, giving paths such as
            // "../MSG/IRS-Form1094-1095BTransmitterUpstreamMessage.xsd".
            SchemaDir = "..";
        }

        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            // As in the earlier years, every request through this class is for its year, whatever
            // the caller set.
            eFileRequest.YearToFile = 2025;
            // The request goes to the base run with its year already set, so every later read of
            // YearToFile, including the TaxYr values and the Year of the transmittal report
            // requests, sees 2025.
            return base.CreateEFile(eFileRequest);
        }
	}

	// EFile1095B - 2025
	public class EFileAir2025_1095B : EFileAir2025
	{
        /// <summary>
        /// Root namespace of the B message; nothing beneath the root uses it.
        /// </summary>
        protected XNamespace pNamespace = "urn:us:gov:treasury:irs:msg:form1094-1095Btransmitterupstreammessage";

        public EFileAir2025_1095B()
        {
            // Applied after the EFileAir2025 constructor, so the 2025 namespace is already in
            // place and this only sets the software ID.
            softwareId = "YOUR_1095B_SOFTWARE_ID";

        }

        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            // Any document left from a previous run is discarded. OnPayer relies on
            // formsDocument.Root existing, so this hook must precede it.
            formsDocument = new XDocument(new XDeclaration("1.0", "UTF-8", null));
            // The xmlns attributes make the serializer reuse p, p1, irs and xsi as prefixes for
            // all descendants. schemaLocation joins the message namespace and the schema path with
            // a single space.
            var xDocument = new XElement(pNamespace + "Form109495BTransmittalUpstream",
                new XAttribute(XNamespace.Xmlns + "p", pNamespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "p1", p1Namespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "irs", irsNamespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "xsi", xsiNamespace.NamespaceName),
                new XAttribute(xsiNamespace + "schemaLocation", "urn:us:gov:treasury:irs:msg:form1094-1095Btransmitterupstreammessage " + SchemaDir + "/MSG/IRS-Form1094-1095BTransmitterUpstreamMessage.xsd"));
            formsDocument.Add(xDocument);
        }

        protected override void OnPayer(StreamWriter writer, Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            // The run-wide payer total keeps growing, while the per-payer payee count starts again
            // from zero for this payer.
            totalNumberOfPayers++;
            numberOfPayees = 0;
            // Counted before the new detail is appended: an empty root gives "1", and each later
            // payer gets one more than the details already present anywhere under the root.
            var SubmissionId = (formsDocument.Root.Descendants(p1Namespace + "Form1094BUpstreamDetail").Count() + 1).ToString();

            // check is false, so a new detail is always added. With the search on,
            // Root.Descendants would hand back the first payer's detail to every later payer.
            form1094UpstreamDetailElement = formsDocument.Root.CreateChildElement(p1Namespace + "Form1094BUpstreamDetail", false, true);
            // XElement's own SetAttributeValue is called here; it removes only on null, so
            // recordType is written with an empty value.
            form1094UpstreamDetailElement.SetAttributeValue("lineNum", "0");
            form1094UpstreamDetailElement.SetAttributeValue("recordType", "");

            // Children that do not exist yet are appended at the end, so the XML element order is
            // exactly the order of these calls.
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "SubmissionId", SubmissionId);

            // The payer's e-file record is given the same ID as this detail's SubmissionId.
            eFilePayer.InterfaceId = SubmissionId;

            if (eFileRequest.Replacement)
            {
                form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "OriginalUniqueSubmissionId", ""); // This tag is REQUIRED if Replacement or Correction indicated
            }

            // A test scenario ID is added only for test requests; otherwise no element is written.
            if (eFileRequest.Test)
            {
                form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TestScenarioId", GetTestScenarioId(payer));
            }

            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));

            // Created inside this payer's fresh detail, where the search cannot find an earlier
            // BusinessName. An empty second line is left out.
            XElement businessNameElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "BusinessName", true, true);
            businessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payer.Name));
            businessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payer.Name2));

            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "BusinessNameControlTxt", GetBusinessNameControl(payer.Name));
            // The TIN type code and employer EIN go in irsNamespace, so they are written with the
            // irs prefix.
            form1094UpstreamDetailElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payer.TinType));
            form1094UpstreamDetailElement.SetChildElementValue(irsNamespace + "EmployerEIN", FormatTinType(payer.Ein));

            // The contact's parsed parts are written as ParseName returns them. Empty parts are
            // skipped, and ContactNameGrp remains even if every part is empty.
            Utilities.Name contactNameData = Utilities.ParseName(payer.Contact);
            XElement contactNameElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "ContactNameGrp", true, true);
            contactNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", contactNameData.FirstName);
            contactNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", contactNameData.MiddleName);
            contactNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", contactNameData.LastName);
            contactNameElement.SetChildElementValue(p1Namespace + "SuffixNm", contactNameData.Suffix);
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "ContactPhoneNum", FormatContactPhoneNumberType(payer.Phone));

            // The payer address is nested two levels deep; the city and ZIP use irsNamespace, and
            // the other lines use p1Namespace.
            XElement mailingAddressElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "MailingAddressGrp", true, true);
            XElement usAddressElement = mailingAddressElement.CreateChildElement(p1Namespace + "USAddressGrp", true, true);
            usAddressElement.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payer.Address));
            usAddressElement.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payer.Address2));
            usAddressElement.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payer.City));
            usAddressElement.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payer.State));
            usAddressElement.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payer.Zip));

            // Creating the count here puts it before every 1095-B detail that follows, and lets
            // OnAfterPayer locate and rewrite it.
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "Form1095BAttachedCnt", "0"); // Will overwrite later when all payees are processed and we know how many there are
        }

        protected override void OnPayee(StreamWriter writer, Payee payee)
        {

            // numberOfPayees counts only this payer's records and ends up in Form1095BAttachedCnt
            // and the report's NumForms; the total spans all payers.
            totalNumberOfPayees++;
            numberOfPayees++;

            // Any payee that is not a Payee1095B becomes null here, and the first use of
            // payee1095B then throws, so callers must pass only Payee1095B records.
            Payee1095B payee1095B = payee as Payee1095B;
            // Each payee gets its own new detail under the payer detail from OnPayer, which
            // therefore has to run first for the same payer.
            XElement form1095BUpstreamDetailElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "Form1095BUpstreamDetail", false, true);

            // Turns one numbered covered-individual slot into a CoveredIndividualGrp under this
            // payee's detail, which it captures, and returns the group. When the slot holds no
            // name, TIN or birth date, it returns null and adds nothing.
            XElement CreateCoveredIndividualGrpElement(string name, string tin, DateTime? dob, string months)
            {
                XElement coveredIndividualGrpElement = null;

                // A name, a TIN or a birth date alone is enough to write the group. A slot with
                // only a TIN still gets a CoveredIndividualName element, empty if ParseName yields
                // no parts.
                if (!string.IsNullOrWhiteSpace(name) || !string.IsNullOrWhiteSpace(tin) || dob.HasValue)
                {
                    coveredIndividualGrpElement = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "CoveredIndividualGrp", false, true);

                    XElement coveredIndividualNameElement = coveredIndividualGrpElement.CreateChildElement(p1Namespace + "CoveredIndividualName", true, true);
                    Utilities.Name nameData = Utilities.ParseName(name);
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(nameData.FirstName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(nameData.MiddleName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(nameData.LastName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(nameData.Suffix));

                    // Only a non-blank TIN writes the TIN type code and SSN. The code is worked
                    // out by GetTinType from the TIN itself, with "2" passed as its second
                    // argument.
                    if (!string.IsNullOrWhiteSpace(tin)) {
                        coveredIndividualGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(Utilities.GetTinType(tin, "2")));
                        coveredIndividualGrpElement.SetChildElementValue(irsNamespace + "SSN", FormatTinType(tin));
                    }

                    // Checked separately from the TIN, so a slot can carry both an SSN and a
                    // BirthDt.
                    if (dob.HasValue) {
                        coveredIndividualGrpElement.SetChildElementValue(p1Namespace + "BirthDt", FormatDateNoTimeZoneType(dob));
                    }

                    // Index 0 of months is the whole-year flag: "Y" alone, or any string starting
                    // with 'Y', writes only CoveredIndividualAnnualInd and ignores the month
                    // positions. A null string falls to the monthly branch.
                    if (months?.Length > 0 && months[0] == 'Y')
                    {
                        coveredIndividualGrpElement.SetChildElementValue(p1Namespace + "CoveredIndividualAnnualInd", FormatDigitBooleanType(true));
                    }
                    else
                    {
                        // Created whether or not any month is flagged, so a months string such as
                        // "N" leaves an empty CoveredIndividualMonthlyIndGrp.
                        XElement coveredIndividualMonthlyIndGrpElement = coveredIndividualGrpElement.CreateChildElement(p1Namespace + "CoveredIndividualMonthlyIndGrp", true, true);
                        // Indexes 1 to 12 map to January to December, each guarded by a length
                        // test. A 13-character string with 'Y' only at its end sets DecemberInd
                        // alone, while a 12-character string can never set December.
                        if (months?.Length > 1 && months[1] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JanuaryInd", FormatDigitBooleanType(true)); };
                        if (months?.Length > 2 && months[2] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "FebruaryInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 3 && months[3] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "MarchInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 4 && months[4] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "AprilInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 5 && months[5] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "MayInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 6 && months[6] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JuneInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 7 && months[7] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JulyInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 8 && months[8] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "AugustInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 9 && months[9] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "SeptemberInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 10 && months[10] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "OctoberInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 11 && months[11] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "NovemberInd", FormatDigitBooleanType(true)); }
                        if (months?.Length > 12 && months[12] == 'Y') { coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "DecemberInd", FormatDigitBooleanType(true)); }
                    }
                }

                return coveredIndividualGrpElement;
            }

            // Every 1095-B detail gets lineNum "0" and an empty recordType attribute, as the payer
            // detail does.
            form1095BUpstreamDetailElement.SetAttributeValue("lineNum", "0");
            form1095BUpstreamDetailElement.SetAttributeValue("recordType", "");

            form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "RecordId", payee1095B.RecordNumber.ToString());      // REQUIRED - Local identifier for each form

            if (eFileRequest.Test)
            {
                form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "TestScenarioId", GetTestScenarioId(payee));
            }

            // Written for every record. Only the exact value "Y" makes it true; "y" or "Yes" does
            // not.
            form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "CorrectedInd", FormatDigitBooleanType(payee1095B.Corrected == "Y"));

            if (payee1095B.Corrected == "Y")
            {
                // Parent is the earlier record this one corrects. If it is null, the corrected
                // flag stays set but no CorrectedRecordRecipientGrp is written.
                var correctedPayee1095B = payee1095B.Parent;
                if (correctedPayee1095B != null)
                {
                    XElement correctedRecordRecipientGrpElement = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "CorrectedRecordRecipientGrp", true, true);
                    // The corrected record is referenced through the parent's InterfaceId, and the
                    // corrected TIN below also comes from the parent.
                    correctedRecordRecipientGrpElement.SetChildElementValue(p1Namespace + "CorrectedUniqueRecordId", correctedPayee1095B.InterfaceId);

                    // A tin type of "1" or a name starting with "*" selects the business form of
                    // the name. Name must be non-null, since StartsWith is called on it.
                    if (payee.TinType == "1" || payee.Name.StartsWith("*"))
                    {
                        XElement correctedBusinessNameElement = correctedRecordRecipientGrpElement.CreateChildElement(p1Namespace + "CorrectedRecRecipientName", true, true);
                        correctedBusinessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.Name));
                        correctedBusinessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee.Name2));
                    }
                    else
                    {
                        // The person name parts for the correction are parsed from the parent
                        // record's Name.
                        Utilities.Name correctedNameData = Utilities.ParseName(correctedPayee1095B.Name);
                        XElement correctedPersonNameElement = correctedRecordRecipientGrpElement.CreateChildElement(p1Namespace + "CorrectedRecRecipientPrsnName", true, true);
                        correctedPersonNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(correctedNameData.FirstName));
                        correctedPersonNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(correctedNameData.MiddleName));
                        correctedPersonNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(correctedNameData.LastName));
                        correctedPersonNameElement.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(correctedNameData.Suffix));
                    }

                    correctedRecordRecipientGrpElement.SetChildElementValue(p1Namespace + "CorrectedRecRecipientTIN", FormatTinType(correctedPayee1095B.Tin));
                }
            }

            // The record's tax year is read from eFileRequest.YearToFile, which EFileAir2025 has
            // set to 2025.
            form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));

            XElement responsibleIndividualGrpElement = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "ResponsibleIndividualGrp", true, true);

            // The same business test chooses between ResponsibleBusinessName with two name lines
            // and ResponsibleIndividualName with parsed person parts.
            if (payee.TinType == "1" || payee.Name.StartsWith("*"))
            {
                XElement responsibleBusinessNameElement = responsibleIndividualGrpElement.CreateChildElement(p1Namespace + "ResponsibleBusinessName", true, true);
                responsibleBusinessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.Name));
                responsibleBusinessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee.Name2));
            }
            else
            {
                Utilities.Name responsibleNameData = Utilities.ParseName(payee1095B.Name);

                XElement responsibleIndividualNameElement = responsibleIndividualGrpElement.CreateChildElement(p1Namespace + "ResponsibleIndividualName", true, true);
                responsibleIndividualNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(responsibleNameData.FirstName));
                responsibleIndividualNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(responsibleNameData.MiddleName));
                responsibleIndividualNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(responsibleNameData.LastName));
                responsibleIndividualNameElement.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(responsibleNameData.Suffix));
            }

            // A non-blank TIN writes the type code and TIN. Only when the TIN is blank is BirthDt
            // tried, and it is written only if Dob has a value.
            if (!string.IsNullOrWhiteSpace(payee1095B.Tin)) {
                responsibleIndividualGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payee1095B.TinType));
                responsibleIndividualGrpElement.SetChildElementValue(p1Namespace + "TIN", FormatTinType(payee1095B.Tin));
            } else if (payee1095B.Dob.HasValue){
                responsibleIndividualGrpElement.SetChildElementValue(p1Namespace + "BirthDt", FormatDateNoTimeZoneType(payee1095B.Dob));
            }

            // The responsible individual's address uses the same nested layout as the payer
            // address.
            XElement mailingAddressElement = responsibleIndividualGrpElement.CreateChildElement(p1Namespace + "MailingAddressGrp", true, true);
            XElement usAddressElement = mailingAddressElement.CreateChildElement(p1Namespace + "USAddressGrp", true, true);
            usAddressElement.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payee1095B.Address));
            usAddressElement.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payee1095B.Address2));
            usAddressElement.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payee1095B.City));
            usAddressElement.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payee1095B.State));
            usAddressElement.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payee1095B.Zip));

            responsibleIndividualGrpElement.SetChildElementValue(p1Namespace + "HealthCoverageOriginCd", FormatTinType(payee1095B.OriginCode));

            // The whole SponsoringEmployerInfoGrp depends on a non-blank EmployerEin, and its TIN
            // type code always comes from "1", not from the record.
            if (!string.IsNullOrWhiteSpace(payee1095B.EmployerEin))
            {
                XElement sponsoringEmployerInfoGrp = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "SponsoringEmployerInfoGrp", true, true);
                XElement sponsoringEmployerNameElement = sponsoringEmployerInfoGrp.CreateChildElement(p1Namespace + "BusinessName", true, true);
                sponsoringEmployerNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee1095B.EmployerName));
                sponsoringEmployerInfoGrp.SetChildElementValue(irsNamespace + "EIN", FormatTinType(payee1095B.EmployerEin));
                sponsoringEmployerInfoGrp.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd("1"));

                XElement sponsoringEmployerAddressElement = sponsoringEmployerInfoGrp.CreateChildElement(p1Namespace + "MailingAddressGrp", true, true);
                XElement sponsoringEmployerUSAddressElement = sponsoringEmployerAddressElement.CreateChildElement(p1Namespace + "USAddressGrp", true, true);
                sponsoringEmployerUSAddressElement.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payee1095B.EmployerAddress));
                sponsoringEmployerUSAddressElement.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payee1095B.EmployerCity));
                sponsoringEmployerUSAddressElement.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payee1095B.EmployerState));
                sponsoringEmployerUSAddressElement.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payee1095B.EmployerZip));
            }

            // The issuer is taken from payee1095B.Payer, the record's own link, not from the payer
            // object OnPayer received.
            XElement issuerInfoGrpElement = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "IssuerInfoGrp", true, true);
            XElement issuerNameElement = issuerInfoGrpElement.CreateChildElement(p1Namespace + "BusinessName", true, true);
            issuerNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee1095B.Payer.Name));
            issuerNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee1095B.Payer.Name2));

            issuerInfoGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payee1095B.Payer.TinType));
            issuerInfoGrpElement.SetChildElementValue(irsNamespace + "EIN", FormatTinType(payee1095B.Payer.Ein));
            issuerInfoGrpElement.SetChildElementValue(p1Namespace + "ContactPhoneNum", FormatContactPhoneNumberType(payee1095B.Payer.Phone));

            XElement issuerAddressElement = issuerInfoGrpElement.CreateChildElement(p1Namespace + "MailingAddressGrp", true, true);
            XElement issuerUSAddressElement = issuerAddressElement.CreateChildElement(p1Namespace + "USAddressGrp", true, true);
            issuerUSAddressElement.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payee1095B.Payer.Address));
            issuerUSAddressElement.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payee1095B.Payer.Address2));
            issuerUSAddressElement.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payee1095B.Payer.City));
            issuerUSAddressElement.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payee1095B.Payer.State));
            issuerUSAddressElement.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payee1095B.Payer.Zip));

            // Called after the issuer group, so covered individuals come last in the detail, in
            // slot order 1 to 18. Blank slots add nothing and leave no gap.
            XElement coveredIndividual1Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual1Name, payee1095B.Individual1Tin, payee1095B.Individual1Dob, payee1095B.Individual1Months);
            XElement coveredIndividual2Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual2Name, payee1095B.Individual2Tin, payee1095B.Individual2Dob, payee1095B.Individual2Months);
            XElement coveredIndividual3Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual3Name, payee1095B.Individual3Tin, payee1095B.Individual3Dob, payee1095B.Individual3Months);
            XElement coveredIndividual4Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual4Name, payee1095B.Individual4Tin, payee1095B.Individual4Dob, payee1095B.Individual4Months);
            XElement coveredIndividual5Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual5Name, payee1095B.Individual5Tin, payee1095B.Individual5Dob, payee1095B.Individual5Months);
            XElement coveredIndividual6Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual6Name, payee1095B.Individual6Tin, payee1095B.Individual6Dob, payee1095B.Individual6Months);
            XElement coveredIndividual7Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual7Name, payee1095B.Individual7Tin, payee1095B.Individual7Dob, payee1095B.Individual7Months);
            XElement coveredIndividual8Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual8Name, payee1095B.Individual8Tin, payee1095B.Individual8Dob, payee1095B.Individual8Months);
            XElement coveredIndividual9Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual9Name, payee1095B.Individual9Tin, payee1095B.Individual9Dob, payee1095B.Individual9Months);
            XElement coveredIndividual10Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual10Name, payee1095B.Individual10Tin, payee1095B.Individual10Dob, payee1095B.Individual10Months);
            XElement coveredIndividual11Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual11Name, payee1095B.Individual11Tin, payee1095B.Individual11Dob, payee1095B.Individual11Months);
            XElement coveredIndividual12Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual12Name, payee1095B.Individual12Tin, payee1095B.Individual12Dob, payee1095B.Individual12Months);
            XElement coveredIndividual13Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual13Name, payee1095B.Individual13Tin, payee1095B.Individual13Dob, payee1095B.Individual13Months);
            XElement coveredIndividual14Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual14Name, payee1095B.Individual14Tin, payee1095B.Individual14Dob, payee1095B.Individual14Months);
            XElement coveredIndividual15Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual15Name, payee1095B.Individual15Tin, payee1095B.Individual15Dob, payee1095B.Individual15Months);
            XElement coveredIndividual16Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual16Name, payee1095B.Individual16Tin, payee1095B.Individual16Dob, payee1095B.Individual16Months);
            XElement coveredIndividual17Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual17Name, payee1095B.Individual17Tin, payee1095B.Individual17Dob, payee1095B.Individual17Months);
            XElement coveredIndividual18Grp = CreateCoveredIndividualGrpElement(payee1095B.Individual18Name, payee1095B.Individual18Tin, payee1095B.Individual18Dob, payee1095B.Individual18Months);
        }

        protected override void OnAfterPayer(StreamWriter writer, Payer payer)
        {
            // The descendant search finds the "0" placeholder from OnPayer and replaces it; after
            // four payees it reads "4". It must run before the next OnPayer replaces
            // form1094UpstreamDetailElement.
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "Form1095BAttachedCnt", numberOfPayees.ToString());
        }

        protected override void CreatePayerAttachments(Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            // The base class adds its attachments before the transmittal PDF is created.
            base.CreatePayerAttachments(payer, payees, eFilePayer);
            // No paper transmittal is produced here for extension requests. NumForms reads
            // numberOfPayees, so the report counts this payer's records only if it runs after them
            // and before the next OnPayer resets the count.
            if (!eFileRequest.Extension)
            {
                // Ignore option of not pre-printed, since now there really isn't an option
                Form1094BRequest report = new Form1094BRequest() { Year = eFileRequest.YearToFile.ToString(), PrePrinted = false, Name = payer.Name, Name2 = payer.Name2, Address = payer.Address, Address2 = payer.Address2, City = payer.City, State = payer.State, Zip = payer.Zip, Phone = payer.Phone, Contact = payer.Contact, Ein = payer.Ein, TinType = payer.TinType, TopMarginAdjustment = 0, LeftMarginAdjustment = 0, NumForms = numberOfPayees };
                // The report viewer is a UI object, so it is created and run on the application
                // dispatcher thread; Invoke blocks until the attachment is added.
                InvokeOnUIThread(new Action(() =>
                {
                    // GetTempFileName creates an empty file with a unique name, used as the PDF
                    // output path.
                    string tempFilename = Path.GetTempFileName();
                    var reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
                    {
                        // The viewer renders the request, saves the PDF to the temporary path, and
                        // is then disposed.
                        reportViewer.Run(report);
                        reportViewer.SaveToPDF(tempFilename);
                        reportViewer.Dispose();
                    }

                    // The attachment is labelled by Kind. Its file name is the payer name with " -
                    // Paper Filing 1094-B Transmittal.pdf" appended, passed through
                    // RemoveInvalidFileNameChars.
                    EFileAttachment attachment = new EFileAttachment() { Kind = "Paper Filing 1094-B Transmittal", OriginalFilename = Utilities.RemoveInvalidFileNameChars(payer.Name + " - Paper Filing 1094-B Transmittal.pdf"), EFilePayer = eFilePayer };
                    // Load reads the temporary PDF into the attachment, so the file is deleted
                    // only after this call and after the attachment is added to the e-file.
                    attachment.Load(tempFilename);
                    eFilePayer.EFile.Attachments.Add(attachment);

                    File.Delete(tempFilename);
                }));
            }
        }
	}

	// EFile1095C - 2025
	public class EFileAir2025_1095C : EFileAir2025
	{
        /// <summary>
        /// Root namespace of the C message; the detail elements beneath the root use p1Namespace
        /// and irsNamespace.
        /// </summary>
        protected XNamespace pNamespace = "urn:us:gov:treasury:irs:msg:form1094-1095Ctransmitterupstreammessage";

        public EFileAir2025_1095C()
        {
            // Runs after the EFileAir2025 constructor has set the 2025 namespace and schema
            // directory, so this only sets the software ID.
            softwareId = "YOUR_1095C_SOFTWARE_ID";

        }

        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            // A new document with an XML 1.0, UTF-8 declaration replaces any earlier one; OnPayer
            // needs its Root.
            formsDocument = new XDocument(new XDeclaration("1.0", "UTF-8", null));
            // The declared prefixes control how descendants are written. The schemaLocation path
            // comes out as "../MSG/IRS-Form1094-1095CTransmitterUpstreamMessage.xsd" with the ".."
            // set in EFileAir2025.
            var xDocument = new XElement(pNamespace + "Form109495CTransmittalUpstream",
                new XAttribute(XNamespace.Xmlns + "p", pNamespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "p1", p1Namespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "irs", irsNamespace.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "xsi", xsiNamespace.NamespaceName),
                new XAttribute(xsiNamespace + "schemaLocation", "urn:us:gov:treasury:irs:msg:form1094-1095Ctransmitterupstreammessage " + SchemaDir + "/MSG/IRS-Form1094-1095CTransmitterUpstreamMessage.xsd"));
            formsDocument.Add(xDocument);
        }

        protected override void OnPayer(StreamWriter writer, Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            // The payee count for this employer starts at zero; OnPayee raises it and OnAfterPayer
            // writes it.
            totalNumberOfPayers++;
            numberOfPayees = 0;

            // Form1094CUpstreamDetail
            string submissionId = (formsDocument.Root.Descendants(p1Namespace + "Form1094CUpstreamDetail").Count() + 1).ToString();
            // The ID above was counted before this element was added, so IDs run 1, 2, 3 for
            // successive employers. overwriteExisting: false means the root is not searched, so
            // each employer gets its own detail.
            form1094UpstreamDetailElement = formsDocument.Root.CreateChildElement(p1Namespace + "Form1094CUpstreamDetail", overwriteExisting: false);
            // Handled by XElement's own SetAttributeValue, which writes the empty recordType as an
            // attribute with no value.
            form1094UpstreamDetailElement.SetAttributeValue("lineNum", "0");
            form1094UpstreamDetailElement.SetAttributeValue("recordType", "");
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "SubmissionId", submissionId);
            // The employer's e-file record and its detail share the submission number.
            eFilePayer.InterfaceId = submissionId;

            // The test scenario element is added only for test requests.
            if (eFileRequest.Test)
            {
                form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TestScenarioId", GetTestScenarioId(payer));
            }
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            // Written on every submission, and true exactly when IncludeCorrected is set, which
            // also gates the correction group below.
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "CorrectedInd", FormatDigitBooleanType(eFileRequest.IncludeCorrected));
            if (eFileRequest.IncludeCorrected)
            {
                // The correction group names the employer with its own name and EIN, from the same
                // payer used for the employer information.
                XElement correctedSubmissionInfoGrpElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "CorrectedSubmissionInfoGrp");
                XElement correctedSubmissionPayerName = correctedSubmissionInfoGrpElement.CreateChildElement(p1Namespace + "CorrectedSubmissionPayerName");
                correctedSubmissionPayerName.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payer.Name));
                correctedSubmissionPayerName.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine1Type(payer.Name2));
                correctedSubmissionInfoGrpElement.SetChildElementValue(p1Namespace + "CorrectedSubmissionPayerTIN", FormatTinType(payer.Ein));
            }

            // Default arguments search this employer's new detail before creating the group. The
            // search finds nothing here, but a same-named element already nested in the detail
            // would be reused.
            XElement employerInformationGrpElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "EmployerInformationGrp");
            XElement businessNameElement = employerInformationGrpElement.CreateChildElement(p1Namespace + "BusinessName");
            businessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payer.Name));
            businessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payer.Name2));
            // The TIN type code and EIN go in irsNamespace, after the business name and before the
            // address.
            employerInformationGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payer.TinType));
            employerInformationGrpElement.SetChildElementValue(irsNamespace + "EmployerEIN", FormatTinType(payer.Ein));
            XElement mailingAddressGrpElement = employerInformationGrpElement.CreateChildElement(p1Namespace + "MailingAddressGrp");
            XElement payerUSAddressGrpElement = mailingAddressGrpElement.CreateChildElement(p1Namespace + "USAddressGrp");
            payerUSAddressGrpElement.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payer.Address));
            payerUSAddressGrpElement.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payer.Address2));
            payerUSAddressGrpElement.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payer.City));
            payerUSAddressGrpElement.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payer.State));
            payerUSAddressGrpElement.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payer.Zip));
            // A blank contact leaves out ContactNameGrp completely; the phone number is still
            // written if it formats to a non-empty value.
            if (!string.IsNullOrWhiteSpace(payer.Contact))
            {
                XElement nameElement = employerInformationGrpElement.CreateChildElement(p1Namespace + "ContactNameGrp");
                Utilities.Name name = Utilities.ParseName(payer.Contact);
                nameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(name.FirstName));
                nameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(name.MiddleName));
                nameElement.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(name.LastName));
                nameElement.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(name.Suffix));
            }
            employerInformationGrpElement.SetChildElementValue(p1Namespace + "ContactPhoneNum", FormatContactPhoneNumberType(payer.Phone));
            // Placed before any 1095-C details so the count precedes them; OnAfterPayer later
            // rewrites this element in place.
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "Form1095CAttachedCnt", "0");
            // Fixed for every employer: the authoritative indicator is false, and the member count
            // and the three codes are all "0".
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "AuthoritativeTransmittalInd", FormatDigitBooleanType(false));
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TotalForm1095CALEMemberCnt", "0");
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "AggregatedGroupMemberCd", "0");
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "QualifyingOfferMethodInd", "0");
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "NinetyEightPctOfferMethodInd", "0");
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "PersonTitleTxt", "");

        }

        protected override void OnPayee(StreamWriter writer, Payee payee)
        {
            // numberOfPayees counts this employer's records for Form1095CAttachedCnt;
            // totalNumberOfPayees counts all records in the run.
            totalNumberOfPayees++;
            numberOfPayees++;

            // Returns null for a payee that is not a Payee1095C, and the RecordNumber access below
            // then throws, so only Payee1095C records may arrive.
            Payee1095C payee1095C = payee as Payee1095C;
            // Always creates a new detail under the employer detail stored by OnPayer, which must
            // have run first for this employer.
            XElement form1095CUpstreamDetailElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "Form1095CUpstreamDetail", overwriteExisting: false);
            form1095CUpstreamDetailElement.SetAttributeValue("lineNum", "0");
            form1095CUpstreamDetailElement.SetAttributeValue("recordType", "");
            form1095CUpstreamDetailElement.SetChildElementValue(p1Namespace + "RecordId", payee1095C.RecordNumber.ToString());

            if (eFileRequest.Test)
            {
                form1095CUpstreamDetailElement.SetChildElementValue(p1Namespace + "TestScenarioId", GetTestScenarioId(payee));
            }
            
            // Set on every record and true only for the exact value "Y".
            form1095CUpstreamDetailElement.SetChildElementValue(p1Namespace + "CorrectedInd", FormatDigitBooleanType(payee1095C.Corrected == "Y"));
            if (payee1095C.Corrected == "Y")
            {
                // A null Parent passes the cast and skips the correction group; a Parent of
                // another type makes the cast throw.
                Payee1095C originalPayee = (Payee1095C)payee1095C.Parent;
                if (originalPayee != null)
                {
                    XElement correctedRecordRecipientGrpElement = form1095CUpstreamDetailElement.CreateChildElement(p1Namespace + "CorrectedRecordRecipientGrp");
                    // The original record's InterfaceId identifies what is being corrected, and
                    // the original's TIN fills CorrectedRecRecipientTIN.
                    correctedRecordRecipientGrpElement.SetChildElementValue(p1Namespace + "CorrectedUniqueRecordId", originalPayee.InterfaceId);
                    // The business form is chosen for tin type "1" or a name beginning with "*";
                    // payee.Name must not be null here.
                    if (payee.TinType == "1" || payee.Name.StartsWith("*"))
                    {
                        // Business
                        XElement correctedRecRecipientNameElement = correctedRecordRecipientGrpElement.CreateChildElement(p1Namespace + "CorrectedRecRecipientName");
                        correctedRecRecipientNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.Name));
                        correctedRecRecipientNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee.Name2));
                    }
                    else
                    {
                        // Person
                        Utilities.Name standardizedName = Utilities.ParseName(originalPayee.Name);
                        // The person name for the correction is parsed from the original record's
                        // Name.
                        XElement correctedRecRecipientPrsnNameElement = correctedRecordRecipientGrpElement.CreateChildElement(p1Namespace + "CorrectedRecRecipientPrsnName");
                        correctedRecRecipientPrsnNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(standardizedName.FirstName));
                        correctedRecRecipientPrsnNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(standardizedName.MiddleName));
                        correctedRecRecipientPrsnNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(standardizedName.LastName));
                        correctedRecRecipientPrsnNameElement.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(standardizedName.Suffix));
                    }
                    correctedRecordRecipientGrpElement.SetChildElementValue(p1Namespace + "CorrectedRecRecipientTIN", FormatTinType(originalPayee.Tin));
                }
            }
            form1095CUpstreamDetailElement.SetChildElementValue(p1Namespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            // The employee's name is parsed into person parts, and the TIN and address are written
            // in the same EmployeeInfoGrp.
            XElement employeeInfoGrpElement = form1095CUpstreamDetailElement.CreateChildElement(p1Namespace + "EmployeeInfoGrp");
            var employeeStandardizedName = Utilities.ParseName(payee.Name);
            XElement otherCompletePersonNameElement = employeeInfoGrpElement.CreateChildElement(p1Namespace + "OtherCompletePersonName");
            otherCompletePersonNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(employeeStandardizedName.FirstName));
            otherCompletePersonNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(employeeStandardizedName.MiddleName));
            otherCompletePersonNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(employeeStandardizedName.LastName));
            otherCompletePersonNameElement.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(employeeStandardizedName.Suffix));

            // The type code and SSN come from the record; SSN is left out if FormatTinType returns
            // an empty value.
            employeeInfoGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payee1095C.TinType));
            employeeInfoGrpElement.SetChildElementValue(irsNamespace + "SSN", FormatTinType(payee1095C.Tin));
            XElement employeeMailingAddressGrpElement = employeeInfoGrpElement.CreateChildElement(p1Namespace + "MailingAddressGrp");
            XElement employeeUSAddressGrpElement = employeeMailingAddressGrpElement.CreateChildElement(p1Namespace + "USAddressGrp");
            employeeUSAddressGrpElement.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payee1095C.Address));
            employeeUSAddressGrpElement.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payee1095C.Address2));
            employeeUSAddressGrpElement.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payee1095C.City));
            employeeUSAddressGrpElement.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payee1095C.State));
            employeeUSAddressGrpElement.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payee1095C.Zip));
            // A start month of 7 is written as "07"; a null StartMonth adds nothing.
            if (payee1095C.StartMonth != null)
            {
                form1095CUpstreamDetailElement.SetChildElementValue(p1Namespace + "StartMonthNumberCd", payee1095C.StartMonth.Value.ToString("00"));
            }

            // Passing null when Age has no value makes SetChildElementValue add nothing, so AgeNum
            // appears only for records with an age.
            form1095CUpstreamDetailElement.SetChildElementValue(p1Namespace + "AgeNum", payee1095C.Age.HasValue ? payee1095C.Age.ToString() : null);

            // Created unconditionally, so each record has this group even when every field inside
            // it is left out.
            XElement employeeOfferAndCoverageGrpElement = form1095CUpstreamDetailElement.CreateChildElement(p1Namespace + "EmployeeOfferAndCoverageGrp");

            // A non-blank all-year code is written alone. Otherwise a monthly group gets one code
            // element per month whose code is non-empty, so codes for March only produce just
            // MarOfferCd.
            if (!string.IsNullOrWhiteSpace(payee1095C.CoverageCodeAll))
            {
                employeeOfferAndCoverageGrpElement.SetChildElementValue(p1Namespace + "AnnualOfferOfCoverageCd", payee1095C.CoverageCodeAll);
            }
            else
            {
                XElement monthlyOfferCoverageGrpElement = employeeOfferAndCoverageGrpElement.CreateChildElement(p1Namespace + "MonthlyOfferCoverageGrp");
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "JanOfferCd", payee1095C.CoverageCodeJan);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "FebOfferCd", payee1095C.CoverageCodeFeb);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "MarOfferCd", payee1095C.CoverageCodeMar);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "AprOfferCd", payee1095C.CoverageCodeApr);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "MayOfferCd", payee1095C.CoverageCodeMay);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "JunOfferCd", payee1095C.CoverageCodeJun);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "JulOfferCd", payee1095C.CoverageCodeJul);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "AugOfferCd", payee1095C.CoverageCodeAug);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "SepOfferCd", payee1095C.CoverageCodeSep);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "OctOfferCd", payee1095C.CoverageCodeOct);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "NovOfferCd", payee1095C.CoverageCodeNov);
                monthlyOfferCoverageGrpElement.SetChildElementValue(p1Namespace + "DecOfferCd", payee1095C.CoverageCodeDec);
            }

            // Tested for null rather than blank. A non-null ContribAll is written once for the
            // year; otherwise each month is written only when FormatAmountType returns a non-empty
            // value.
            if (payee1095C.ContribAll != null)
            {
                employeeOfferAndCoverageGrpElement.SetChildElementValue(p1Namespace + "AnnlEmployeeRequiredContriAmt", FormatAmountType(payee1095C.ContribAll));
            }
            else
            {
                XElement monthlyEmployeeRequiredContriGrpElement = employeeOfferAndCoverageGrpElement.CreateChildElement(p1Namespace + "MonthlyEmployeeRequiredContriGrp");
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "JanuaryAmt", FormatAmountType(payee1095C.ContribJan));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "FebruaryAmt", FormatAmountType(payee1095C.ContribFeb));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "MarchAmt", FormatAmountType(payee1095C.ContribMar));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "AprilAmt", FormatAmountType(payee1095C.ContribApr));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "MayAmt", FormatAmountType(payee1095C.ContribMay));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "JuneAmt", FormatAmountType(payee1095C.ContribJun));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "JulyAmt", FormatAmountType(payee1095C.ContribJul));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "AugustAmt", FormatAmountType(payee1095C.ContribAug));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "SeptemberAmt", FormatAmountType(payee1095C.ContribSep));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "OctoberAmt", FormatAmountType(payee1095C.ContribOct));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "NovemberAmt", FormatAmountType(payee1095C.ContribNov));
                monthlyEmployeeRequiredContriGrpElement.SetChildElementValue(p1Namespace + "DecemberAmt", FormatAmountType(payee1095C.ContribDec));
            }

            // A ZipAll of spaces passes IsNullOrEmpty and takes the annual branch. A null or empty
            // ZipAll creates MonthlyICHRAZipCdGrp, which stays empty when no monthly ZIP formats
            // to a value.
            if (!string.IsNullOrEmpty(payee1095C.ZipAll))
            {
                employeeOfferAndCoverageGrpElement.SetChildElementValue(p1Namespace + "AnnualICHRAZipCd", FormatZIPCodeType(payee1095C.ZipAll));
            }
            else
            {
                XElement monthlyIchraZipCdGrpElement = employeeOfferAndCoverageGrpElement.CreateChildElement(p1Namespace + "MonthlyICHRAZipCdGrp");
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "JanICHRAZipCd", FormatZIPCodeType(payee1095C.ZipJan));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "FebICHRAZipCd", FormatZIPCodeType(payee1095C.ZipFeb));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "MarICHRAZipCd", FormatZIPCodeType(payee1095C.ZipMar));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "AprICHRAZipCd", FormatZIPCodeType(payee1095C.ZipApr));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "MayICHRAZipCd", FormatZIPCodeType(payee1095C.ZipMay));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "JunICHRAZipCd", FormatZIPCodeType(payee1095C.ZipJun));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "JulICHRAZipCd", FormatZIPCodeType(payee1095C.ZipJul));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "AugICHRAZipCd", FormatZIPCodeType(payee1095C.ZipAug));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "SepICHRAZipCd", FormatZIPCodeType(payee1095C.ZipSep));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "OctICHRAZipCd", FormatZIPCodeType(payee1095C.ZipOct));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "NovICHRAZipCd", FormatZIPCodeType(payee1095C.ZipNov));
                monthlyIchraZipCdGrpElement.SetChildElementValue(p1Namespace + "DecICHRAZipCd", FormatZIPCodeType(payee1095C.ZipDec));
            }
            // Only "Y" writes the indicator; any other value writes nothing rather than a false
            // value.
            if (payee1095C.SelfInsured == "Y")
            {
                form1095CUpstreamDetailElement.SetChildElementValue(p1Namespace + "CoveredIndividualInd", FormatDigitBooleanType(true));
            }

            // Individuals are written in list order, one CoveredIndividualGrp each. Entries with a
            // blank name are skipped, whatever else they hold.
            foreach (var individual in payee1095C.Individuals)
            {
                if (!string.IsNullOrWhiteSpace(individual.Name))
                {
                    // overwriteExisting: false keeps each individual separate; with the search on,
                    // every individual after the first would reuse and overwrite the first group
                    // found in the detail.
                    XElement coveredIndividualGrpElement = form1095CUpstreamDetailElement.CreateChildElement(p1Namespace + "CoveredIndividualGrp", overwriteExisting: false);
                    XElement coveredIndividualNameElement = coveredIndividualGrpElement.CreateChildElement(p1Namespace + "CoveredIndividualName");
                    Utilities.Name standardizedName = Utilities.ParseName(individual.Name);
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(standardizedName.FirstName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(standardizedName.MiddleName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(standardizedName.LastName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(standardizedName.Suffix));
                    // A non-blank TIN writes type code "2" and the SSN; otherwise only the birth
                    // date is attempted, so a group never holds both.
                    if (!string.IsNullOrWhiteSpace(individual.Tin))
                    {
                        coveredIndividualGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd("2"));
                        coveredIndividualGrpElement.SetChildElementValue(irsNamespace + "SSN", FormatTinType(individual.Tin));
                    }
                    else
                    {
                        coveredIndividualGrpElement.SetChildElementValue(p1Namespace + "BirthDt", FormatDateNoTimeZoneType(individual.Dob));
                    }
                    // The All flag wins over the month flags, which are read only when All is
                    // false.
                    if (individual.All)
                    {
                        coveredIndividualGrpElement.SetChildElementValue(p1Namespace + "CoveredIndividualAnnualInd", FormatDigitBooleanType(true));
                    }
                    else
                    {
                        // The monthly group exists before any flag is read, so no flagged months
                        // leaves it empty.
                        XElement coveredIndividualMonthlyIndGrpElement = coveredIndividualGrpElement.CreateChildElement(p1Namespace + "CoveredIndividualMonthlyIndGrp");
                        // Each true month adds one indicator. For example, Jun, Jul and Aug true
                        // give JuneInd, JulyInd and AugustInd only.
                        if (individual.Jan)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JanuaryInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Feb)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "FebruaryInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Mar)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "MarchInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Apr)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "AprilInd", FormatDigitBooleanType(true));
                        }
                        if (individual.May)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "MayInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Jun)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JuneInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Jul)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JulyInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Aug)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "AugustInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Sep)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "SeptemberInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Oct)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "OctoberInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Nov)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "NovemberInd", FormatDigitBooleanType(true));
                        }
                        if (individual.Dec)
                        {
                            coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "DecemberInd", FormatDigitBooleanType(true));
                        }
                    }
                }
            }
        }

        protected override void OnAfterPayer(StreamWriter writer, Payer payer)
        {
            // Finds the placeholder written in OnPayer and replaces "0" with this employer's
            // count, such as "12" after twelve employees.
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "Form1095CAttachedCnt", numberOfPayees.ToString());
        }

        protected override void CreatePayerAttachments(Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            // The base attachments come first.
            base.CreatePayerAttachments(payer, payees, eFilePayer);

            // Attach pre-printed Form 1094-C to EFilePayer
            if (eFileRequest.Extension == false) // Extension does not require 1094-C paper filing
            {
                // The request carries the employer's name, address, phone, contact and TIN data,
                // with PrePrinted off and zero margin adjustments.
                Form1094CRequest form1094CRequest = new Form1094CRequest
                {
                    Year = eFileRequest.YearToFile.ToString(),
                    PrePrinted = false,
                    Name = payer.Name,
                    Name2 = payer.Name2,
                    Address = payer.Address,
                    Address2 = payer.Address2,
                    City = payer.City,
                    State = payer.State,
                    Zip = payer.Zip,
                    Phone = payer.Phone,
                    Contact = payer.Contact,
                    Ein = payer.Ein,
                    TinType = payer.TinType,
                    TopMarginAdjustment = 0,
                    LeftMarginAdjustment = 0
                };
                // running on wrong thread
                InvokeOnUIThread(new Action(() =>
                {
                    // GetTempFileName creates an empty, uniquely named file used as the PDF
                    // target.
                    string outputPath = Path.GetTempFileName();
                    ReportViewer reportViewer = new ReportViewer();
                    // The request is rendered and the PDF is saved to the temporary path before
                    // the viewer is disposed.
                    reportViewer.Run(form1094CRequest);
                    reportViewer.SaveToPDF(outputPath);
                    // The viewer is disposed explicitly, so each employer's report releases its
                    // resources before the next one is built.
                    reportViewer.Dispose();

                    // Create PDF Attachment in DB
                    EFileAttachment attachment = new EFileAttachment
                    {
                        Kind = "Paper Filing 1094-C Transmittal",
                        OriginalFilename = Utilities.RemoveInvalidFileNameChars(payer.Name + " - Paper Filing 1094-C Transmittal.pdf"),
                        EFilePayer = eFilePayer
                    };
                    // Load reads the temporary PDF into the attachment, which is then added to the
                    // employer's e-file before the file is deleted.
                    attachment.Load(outputPath);
                    eFilePayer.EFile.Attachments.Add(attachment);
                    File.Delete(outputPath);

                }));
            }
        }
	}

	// EFileIrisA2A - 2025
	public class EFileIrisA2A : EFile
	{

	}
}
