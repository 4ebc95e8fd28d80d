/*
 * Builds the 1094-B transmittal and its 1095-B records as one LINQ to XML document held in
 * formsDocument. OnBeforeFirstPayer creates the root and its namespace prefixes. OnPayer appends
 * one Form1094BUpstreamDetail per payer and keeps it in form1094UpstreamDetailElement, and each
 * OnPayee call nests a Form1095BUpstreamDetail inside that element. OnAfterPayer then replaces the
 * payer's placeholder form count with numberOfPayees, so a payer's payees must arrive between its
 * OnPayer and OnAfterPayer calls. CreatePayerAttachments separately renders a paper 1094-B
 * transmittal PDF and adds it to the payer's e-file attachments.
 */
using QuaveNix.Data;
using QuaveNix.Printing;
using QuaveNix.Printing.Reports;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.UI;
using System.Xml.Linq;

namespace QuaveNix.EFile
{
	/// <summary>
	/// Supplies the B-series parts of an EFileAir2024 run by overriding its hooks. formsDocument,
	/// the namespaces, eFileRequest and the payer and payee counters are not declared here; they
	/// are inherited state that the overrides below read and change.
	/// </summary>
	public class EFileAir2024_1095B : EFileAir2024
    {
        /// <summary>
        /// Used only for the root element and its schemaLocation pairing; every element below the
        /// root is placed in p1Namespace or irsNamespace instead.
        /// </summary>
        protected XNamespace pNamespace = "urn:us:gov:treasury:irs:msg:form1094-1095Btransmitterupstreammessage";

        public EFileAir2024_1095B()
        {
            // The constructor body runs after the base constructors, so this assignment replaces
            // any softwareId a base class set.
            softwareId = "YOUR_1095B_SOFTWARE_ID";

        }

        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            // Replaces formsDocument outright and discards anything built earlier. OnPayer reads
            // formsDocument.Root, so this hook has to run before the first payer is processed.
            formsDocument = new XDocument(new XDeclaration("1.0", "UTF-8", null));
            // Declaring the p, p1, irs and xsi prefixes on the root makes LINQ to XML write every
            // descendant in those namespaces with these prefixes rather than generated ones. With
            // SchemaDir set to "..", for example, schemaLocation becomes the message namespace,
            // one space, then "../MSG/IRS-Form1094-1095BTransmitterUpstreamMessage.xsd".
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
            // totalNumberOfPayers grows across the whole run, while numberOfPayees restarts at
            // zero for each payer; OnPayee increments it, and OnAfterPayer and
            // CreatePayerAttachments read it.
            totalNumberOfPayers++;
            numberOfPayees = 0;
            // Counted before the new detail is added, so the ID is one more than the details
            // already present: with two payers done, the third gets "3". Descendants walks the
            // whole tree, so every Form1094BUpstreamDetail under the root is counted.
            var SubmissionId = (formsDocument.Root.Descendants(p1Namespace + "Form1094BUpstreamDetail").Count() + 1).ToString();

            // check is false, so a new element is always appended. With the search enabled, the
            // second payer would get the first payer's detail back from Root.Descendants and write
            // over it. The stored reference is where OnPayee and OnAfterPayer write for this
            // payer.
            form1094UpstreamDetailElement = formsDocument.Root.CreateChildElement(p1Namespace + "Form1094BUpstreamDetail", false, true);
            // This resolves to XElement's own SetAttributeValue, not the XmlNode extension in Ext.
            // That method removes an attribute only for null, so recordType is written with an
            // empty value.
            form1094UpstreamDetailElement.SetAttributeValue("lineNum", "0");
            form1094UpstreamDetailElement.SetAttributeValue("recordType", "");

            // SetChildElementValue appends each missing child at the end, so the element order in
            // the output follows the order of these calls; moving a call moves its element.
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "SubmissionId", SubmissionId);

            // The payer record keeps the same number as its detail's SubmissionId.
            eFilePayer.InterfaceId = SubmissionId;

            if (eFileRequest.Replacement)
            {
                form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "OriginalUniqueSubmissionId", ""); // This tag is REQUIRED if Replacement or Correction indicated
            }

            // On non-test requests the element is not written at all.
            if (eFileRequest.Test)
            {
                form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TestScenarioId", GetTestScenarioId(payer));
            }

            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));

            // The search in CreateChildElement covers only this payer's fresh detail, so it finds
            // nothing and appends a new BusinessName. A second name line that formats to null or
            // empty is left out by SetChildElementValue.
            XElement businessNameElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "BusinessName", true, true);
            businessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payer.Name));
            businessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payer.Name2));

            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "BusinessNameControlTxt", GetBusinessNameControl(payer.Name));
            // The TIN type code and EIN sit in irsNamespace, like the city and ZIP below, so these
            // elements carry the irs prefix while their siblings carry p1.
            form1094UpstreamDetailElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payer.TinType));
            form1094UpstreamDetailElement.SetChildElementValue(irsNamespace + "EmployerEIN", FormatTinType(payer.Ein));

            // The parsed parts go in without a Format helper. SetChildElementValue skips each
            // empty part, and when all four are empty, ContactNameGrp stays with no children.
            Utilities.Name contactNameData = Utilities.ParseName(payer.Contact);
            XElement contactNameElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "ContactNameGrp", true, true);
            contactNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", contactNameData.FirstName);
            contactNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", contactNameData.MiddleName);
            contactNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", contactNameData.LastName);
            contactNameElement.SetChildElementValue(p1Namespace + "SuffixNm", contactNameData.Suffix);
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "ContactPhoneNum", FormatContactPhoneNumberType(payer.Phone));

            // USAddressGrp is nested in MailingAddressGrp. The second address line is omitted when
            // its formatted value is empty.
            XElement mailingAddressElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "MailingAddressGrp", true, true);
            XElement usAddressElement = mailingAddressElement.CreateChildElement(p1Namespace + "USAddressGrp", true, true);
            usAddressElement.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payer.Address));
            usAddressElement.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payer.Address2));
            usAddressElement.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payer.City));
            usAddressElement.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payer.State));
            usAddressElement.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payer.Zip));

            // Writing the placeholder here puts it ahead of the 1095-B details that OnPayee
            // appends later. It also gives OnAfterPayer an existing element to find and update in
            // place.
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "Form1095BAttachedCnt", "0"); // Will overwrite later when all payees are processed and we know how many there are
        }

        protected override void OnPayee(StreamWriter writer, Payee payee)
        {

            // Both counters move together: numberOfPayees feeds this payer's Form1095BAttachedCnt
            // and the NumForms of its PDF, while totalNumberOfPayees covers the whole run.
            totalNumberOfPayees++;
            numberOfPayees++;

            // The as-cast gives null for any other Payee type, and the first member access on
            // payee1095B then throws. Only Payee1095B records can therefore reach this method.
            Payee1095B payee1095B = payee as Payee1095B;
            // A new detail is created for each payee (check is false) and appended under the
            // element OnPayer stored, so OnPayee depends on OnPayer having run for the current
            // payer.
            XElement form1095BUpstreamDetailElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "Form1095BUpstreamDetail", false, true);

            // Writes one CoveredIndividualGrp for a numbered slot of the record and returns it.
            // When the slot has no name, TIN or birth date, it writes nothing and returns null. It
            // captures form1095BUpstreamDetailElement, so each call appends to this payee's
            // detail.
            XElement CreateCoveredIndividualGrpElement(string name, string tin, DateTime? dob, string months)
            {
                XElement coveredIndividualGrpElement = null;

                // Any one of the three values is enough. A slot with only a birth date still gets
                // a CoveredIndividualName element, which keeps no children if ParseName yields no
                // name parts.
                if (!string.IsNullOrWhiteSpace(name) || !string.IsNullOrWhiteSpace(tin) || dob.HasValue)
                {
                    coveredIndividualGrpElement = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "CoveredIndividualGrp", false, true);

                    XElement coveredIndividualNameElement = coveredIndividualGrpElement.CreateChildElement(p1Namespace + "CoveredIndividualName", true, true);
                    Utilities.Name nameData = Utilities.ParseName(name);
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(nameData.FirstName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(nameData.MiddleName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(nameData.LastName));
                    coveredIndividualNameElement.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(nameData.Suffix));

                    // The TIN type code and SSN are written only for a non-blank TIN. The type
                    // code comes from GetTinType applied to the TIN, with "2" as its second
                    // argument.
                    if (!string.IsNullOrWhiteSpace(tin)) {
                        coveredIndividualGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(Utilities.GetTinType(tin, "2")));
                        coveredIndividualGrpElement.SetChildElementValue(irsNamespace + "SSN", FormatTinType(tin));
                    }

                    // This test is independent of the TIN test, so a slot with both values gets an
                    // SSN and a BirthDt.
                    if (dob.HasValue) {
                        coveredIndividualGrpElement.SetChildElementValue(p1Namespace + "BirthDt", FormatDateNoTimeZoneType(dob));
                    }

                    // months is read by position. A 'Y' at index 0 marks the whole year, and only
                    // CoveredIndividualAnnualInd is written. Otherwise indexes 1 to 12 stand for
                    // January to December. A null or empty months string takes the monthly branch.
                    if (months?.Length > 0 && months[0] == 'Y')
                    {
                        coveredIndividualGrpElement.SetChildElementValue(p1Namespace + "CoveredIndividualAnnualInd", FormatDigitBooleanType(true));
                    }
                    else
                    {
                        // The monthly group is created before any month is checked, so a slot
                        // whose months string flags nothing still carries an empty
                        // CoveredIndividualMonthlyIndGrp.
                        XElement coveredIndividualMonthlyIndGrpElement = coveredIndividualGrpElement.CreateChildElement(p1Namespace + "CoveredIndividualMonthlyIndGrp", true, true);
                        // Each length test guards its index, so a short string simply stops early:
                        // "NYYN" sets January and February, leaves March unset and ignores April
                        // to December.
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

            // As on the payer detail, lineNum is "0" and recordType is written as an empty
            // attribute on every record.
            form1095BUpstreamDetailElement.SetAttributeValue("lineNum", "0");
            form1095BUpstreamDetailElement.SetAttributeValue("recordType", "");

            form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "RecordId", payee1095B.RecordNumber.ToString());      // REQUIRED - Local identifier for each form

            if (eFileRequest.Test)
            {
                form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "TestScenarioId", GetTestScenarioId(payee));
            }

            // Written on every record. It is true only when Corrected is exactly "Y", so a
            // lower-case "y" counts as not corrected.
            form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "CorrectedInd", FormatDigitBooleanType(payee1095B.Corrected == "Y"));

            if (payee1095B.Corrected == "Y")
            {
                // Parent is the record being corrected. When it is null, the record still carries
                // the corrected flag but gets no CorrectedRecordRecipientGrp.
                var correctedPayee1095B = payee1095B.Parent;
                if (correctedPayee1095B != null)
                {
                    XElement correctedRecordRecipientGrpElement = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "CorrectedRecordRecipientGrp", true, true);
                    // The link to the earlier filing is the parent's InterfaceId, and the
                    // corrected TIN below is also taken from the parent.
                    correctedRecordRecipientGrpElement.SetChildElementValue(p1Namespace + "CorrectedUniqueRecordId", correctedPayee1095B.InterfaceId);

                    // The record is treated as a business when its tin type is "1" (the code
                    // passed for the sponsoring employer's EIN below) or when its name starts with
                    // "*". Name must not be null, since StartsWith is called on it.
                    if (payee.TinType == "1" || payee.Name.StartsWith("*"))
                    {
                        XElement correctedBusinessNameElement = correctedRecordRecipientGrpElement.CreateChildElement(p1Namespace + "CorrectedRecRecipientName", true, true);
                        correctedBusinessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.Name));
                        correctedBusinessNameElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee.Name2));
                    }
                    else
                    {
                        // The person form of the corrected name is parsed from the parent record's
                        // Name.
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

            // Uses the same year source as the payer detail, eFileRequest.YearToFile.
            form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));

            XElement responsibleIndividualGrpElement = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "ResponsibleIndividualGrp", true, true);

            // Same business test as in the correction group. A business gets
            // ResponsibleBusinessName with two lines; a person gets ResponsibleIndividualName
            // parsed into first, middle, last and suffix.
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

            // A TIN takes precedence. BirthDt is written only when the TIN is blank and Dob has a
            // value; with neither, the group carries no identifier.
            if (!string.IsNullOrWhiteSpace(payee1095B.Tin)) {
                responsibleIndividualGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payee1095B.TinType));
                responsibleIndividualGrpElement.SetChildElementValue(p1Namespace + "TIN", FormatTinType(payee1095B.Tin));
            } else if (payee1095B.Dob.HasValue){
                responsibleIndividualGrpElement.SetChildElementValue(p1Namespace + "BirthDt", FormatDateNoTimeZoneType(payee1095B.Dob));
            }

            // The recipient's own address, nested the same way as the payer's.
            XElement mailingAddressElement = responsibleIndividualGrpElement.CreateChildElement(p1Namespace + "MailingAddressGrp", true, true);
            XElement usAddressElement = mailingAddressElement.CreateChildElement(p1Namespace + "USAddressGrp", true, true);
            usAddressElement.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payee1095B.Address));
            usAddressElement.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payee1095B.Address2));
            usAddressElement.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payee1095B.City));
            usAddressElement.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payee1095B.State));
            usAddressElement.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payee1095B.Zip));

            responsibleIndividualGrpElement.SetChildElementValue(p1Namespace + "HealthCoverageOriginCd", FormatTinType(payee1095B.OriginCode));

            // A non-blank EmployerEin decides whether SponsoringEmployerInfoGrp appears at all.
            // Its TIN type code is fixed to the one for "1" rather than read from the record.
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

            // Issuer details come from payee1095B.Payer, the record's own payer link, not from the
            // payer object passed to OnPayer.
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

            // The slots run from 1 to 18 after the issuer group, so the covered-individual groups
            // follow it in the output in slot order. Blank slots are skipped and leave no gap.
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
            // Overwrites the "0" placeholder in place, because the descendant search finds that
            // element. After three payees for this payer, it reads "3".
            form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "Form1095BAttachedCnt", numberOfPayees.ToString());
        }

        protected override void CreatePayerAttachments(Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            // The base attachments are created before the transmittal PDF is added.
            base.CreatePayerAttachments(payer, payees, eFilePayer);
            // Extension requests get no paper transmittal from this method. The report's NumForms
            // is numberOfPayees, so it matches this payer only when this runs after the payer's
            // payees and before the next OnPayer resets the count.
            if (!eFileRequest.Extension)
            {
                // Ignore option of not pre-printed, since now there really isn't an option
                Form1094BRequest report = new Form1094BRequest() { Year = eFileRequest.YearToFile.ToString(), PrePrinted = false, Name = payer.Name, Name2 = payer.Name2, Address = payer.Address, Address2 = payer.Address2, City = payer.City, State = payer.State, Zip = payer.Zip, Phone = payer.Phone, Contact = payer.Contact, Ein = payer.Ein, TinType = payer.TinType, TopMarginAdjustment = 0, LeftMarginAdjustment = 0, NumForms = numberOfPayees };
                // The report viewer is a UI object, so it is created and run on the application
                // dispatcher thread; Invoke blocks until the attachment is added.
                InvokeOnUIThread(new Action(() =>
                {
                    // Path.GetTempFileName creates an empty, uniquely named file whose path is
                    // handed to SaveToPDF as the output.
                    string tempFilename = Path.GetTempFileName();
                    var reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
                    {
                        // The viewer renders the request and writes the PDF to the temporary path,
                        // and is disposed only after both steps.
                        reportViewer.Run(report);
                        reportViewer.SaveToPDF(tempFilename);
                        reportViewer.Dispose();
                    }

                    // The file name is the payer name followed by " - Paper Filing 1094-B
                    // Transmittal.pdf", passed through RemoveInvalidFileNameChars. Kind gives the
                    // attachment its label.
                    EFileAttachment attachment = new EFileAttachment() { Kind = "Paper Filing 1094-B Transmittal", OriginalFilename = Utilities.RemoveInvalidFileNameChars(payer.Name + " - Paper Filing 1094-B Transmittal.pdf"), EFilePayer = eFilePayer };
                    // Load reads the PDF from the temporary path into the attachment, so the file
                    // must still exist at this point.
                    attachment.Load(tempFilename);
                    eFilePayer.EFile.Attachments.Add(attachment);

                    // The temporary file is removed only after Load has read it and the attachment
                    // has been added to the e-file.
                    File.Delete(tempFilename);
                }));
            }
        }
    }

	}
