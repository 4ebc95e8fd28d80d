/*
 * Builds a 1094-B/1095-B transmittal XML document in the inherited formsDocument through
 * overridden payer and payee callbacks, and attaches a paper 1094-B transmittal PDF for each
 * payer. OnBeforeFirstPayer creates the root. OnPayer appends one Form1094BUpstreamDetail per
 * payer and keeps it in form1094UpstreamDetailElement, and OnPayee appends each 1095-B record
 * under that current element. OnAfterPayer then writes that payer's record count. The order
 * matters: every OnPayee call relies on the element and the numberOfPayees counter set by the
 * preceding OnPayer. totalNumberOfPayers and totalNumberOfPayees accumulate across payers, while
 * numberOfPayees restarts at zero for each payer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data = QuaveNix.Data;
using QuaveNix.Printing;
using Reports = QuaveNix.Printing.Reports;
using Utilities = QuaveNix.Utilities;
using XL = System.Xml.Linq;

namespace QuaveNix.EFile
{
  public class EFileAir2023_1095B : EFileAir2023
  {
    /// <summary>
    /// Only the root element, its xmlns:p declaration and the schemaLocation pair use this
    /// namespace; every child element is built in the inherited p1Namespace or irsNamespace.
    /// </summary>
    protected XL.XNamespace pNamespace = "urn:us:gov:treasury:irs:msg:form1094-1095Btransmitterupstreammessage";

    /// <summary>
    /// Sets softwareId, which this class inherits. The namespaces and SchemaDir are not assigned
    /// here, so they keep whatever values the base class gives them.
    /// </summary>
    public EFileAir2023_1095B()
    {
      softwareId = "23A0019310";
    }

    /// <summary>
    /// Replaces formsDocument with a fresh document, so anything built before is dropped. It must
    /// run before OnPayer, which adds its payer elements under this root. The writer argument is
    /// not used.
    /// </summary>
    protected override void OnBeforeFirstPayer(StreamWriter writer)
    {
      // Passing null as the standalone value of XDeclaration leaves the standalone attribute out
      // of the XML declaration.
      formsDocument = new XL.XDocument(new XL.XDeclaration("1.0", "UTF-8", null));
      // Declaring the p, p1, irs and xsi prefixes on the root lets each descendant in those
      // namespaces serialize with these short prefixes. schemaLocation pairs the message namespace
      // with the schema path under SchemaDir, separated by one space.
      var root = new XL.XElement(pNamespace + "Form109495BTransmittalUpstream",
        new XL.XAttribute(XL.XNamespace.Xmlns + "p", pNamespace.NamespaceName),
        new XL.XAttribute(XL.XNamespace.Xmlns + "p1", p1Namespace.NamespaceName),
        new XL.XAttribute(XL.XNamespace.Xmlns + "irs", irsNamespace.NamespaceName),
        new XL.XAttribute(XL.XNamespace.Xmlns + "xsi", xsiNamespace.NamespaceName),
        new XL.XAttribute(xsiNamespace + "schemaLocation", "urn:us:gov:treasury:irs:msg:form1094-1095Btransmitterupstreammessage" + " " + SchemaDir + "/MSG/IRS-Form1094-1095BTransmitterUpstreamMessage.xsd"));
      formsDocument.Add(root);
    }

    /// <summary>
    /// Runs once per payer, before that payer's OnPayee calls, and leaves
    /// form1094UpstreamDetailElement pointing at the new payer element so those calls nest under
    /// it.
    /// </summary>
    protected override void OnPayer(StreamWriter writer, Data.Payer payer, IEnumerable<Data.Payee> payees, Data.EFilePayer eFilePayer)
    {
      // totalNumberOfPayers keeps counting across payers, whereas numberOfPayees is reset here and
      // counts only this payer's 1095-B records, for OnAfterPayer and the PDF form count.
      ++totalNumberOfPayers;
      numberOfPayees = 0;

      // Form1094UpstreamDetail

      var num = (formsDocument.Root.Descendants(p1Namespace + "Form1094BUpstreamDetail").Count() + 1).ToString();
      // num, computed just above, is the number of existing Form1094BUpstreamDetail descendants
      // plus one, so the first payer gets "1" and the third gets "3". It has to be computed before
      // this element is created, or the new element would count itself.
      form1094UpstreamDetailElement = formsDocument.Root.CreateChildElement(p1Namespace + "Form1094BUpstreamDetail", false);
      form1094UpstreamDetailElement.SetAttributeValue("lineNum", "0");
      form1094UpstreamDetailElement.SetAttributeValue("recordType", "");
      form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "SubmissionId", num, false);
      // Stores the same sequence number on the EFilePayer record, so the SubmissionId written into
      // the XML also travels with that payer object.
      eFilePayer.InterfaceId = num;
      if (eFileRequest.Replacement)
      {
        form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "OriginalUniqueSubmissionId", "", false);
      }
      if (eFileRequest.Test)
      {
        // In test mode the scenario id is looked up per payer; payees get their own scenario id in
        // OnPayee.
        form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TestScenarioId", GetTestScenarioId(payer), false);
      }
      // The tax year comes from the request, not from the payer. Each 1095-B record repeats the
      // same year.
      form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);

      var businessNameGrpElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "BusinessName");
      businessNameGrpElement.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payer.Name), false);
      businessNameGrpElement.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payer.Name2), false);

      // The name control is derived from payer.Name only; Name2 does not feed into it.
      form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "BusinessNameControlTxt", GetBusinessNameControl(payer.Name), false);

      // The TIN type code is converted from payer.TinType, while the number written next comes
      // from payer.Ein.
      form1094UpstreamDetailElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payer.TinType), false);
      form1094UpstreamDetailElement.SetChildElementValue(irsNamespace + "EmployerEIN", FormatTinType(payer.Ein), false);

      // ParseName splits the single contact string into first, middle, last and suffix parts.
      // These parts are written as they come back, without the FormatPerson formatters used for
      // payees.
      var name = Utilities.ParseName(payer.Contact);
      var contactNameGrpElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "ContactNameGrp");
      contactNameGrpElement.SetChildElementValue(p1Namespace + "PersonFirstNm", name.FirstName, false);
      contactNameGrpElement.SetChildElementValue(p1Namespace + "PersonMiddleNm", name.MiddleName, false);
      contactNameGrpElement.SetChildElementValue(p1Namespace + "PersonLastNm", name.LastName, false);
      contactNameGrpElement.SetChildElementValue(p1Namespace + "SuffixNm", name.Suffix, false);

      form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "ContactPhoneNum", FormatContactPhoneNumberType(payer.Phone), false);

      // The payer address is always written as a US address group; there is no branch for any
      // other address form.
      var mailingAddress = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "MailingAddressGrp");
      var usAddress = mailingAddress.CreateChildElement(p1Namespace + "USAddressGrp");
      usAddress.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payer.Address), false);
      usAddress.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payer.Address2), false);
      usAddress.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payer.City), false);
      usAddress.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payer.State), false);
      usAddress.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payer.Zip), false);

      // Form1095BUpstreamDetailCount

      form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "Form1095BAttachedCnt", "0", false);
    }

    /// <summary>
    /// Appends one 1095-B record under the current payer element, so OnPayer for the same payer
    /// must have run first. The payee is expected to be a Data.Payee1095B, because every field
    /// below is read through payee1095.
    /// </summary>
    protected override void OnPayee(StreamWriter writer, Data.Payee payee)
    {
      // Both counters rise together: the total spans the whole file, while numberOfPayees becomes
      // this payer's Form1095BAttachedCnt.
      ++totalNumberOfPayees;
      ++numberOfPayees;

      var payee1095 = payee as Data.Payee1095B;

      // Form1095BUpstreamDetail

      var form1095BUpstreamDetailElement = form1094UpstreamDetailElement.CreateChildElement(p1Namespace + "Form1095BUpstreamDetail", false);
      form1095BUpstreamDetailElement.SetAttributeValue("lineNum", "0");
      form1095BUpstreamDetailElement.SetAttributeValue("recordType", "");
      form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "RecordId", payee1095.RecordNumber.ToString(), false);
      if (eFileRequest.Test)
      {
        form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "TestScenarioId", GetTestScenarioId(payee), false);
      }
      // Only the exact string "Y" marks a correction; "y", "N", an empty string or null all give a
      // false indicator.
      form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "CorrectedInd", FormatDigitBooleanType(payee1095.Corrected == "Y"), false);
      if (payee1095.Corrected == "Y")
      {
        // A correction group is written only when the corrected record has a Parent. With "Y" but
        // no Parent, the indicator is true and no group follows.
        var corrected = payee1095.Parent;
        if (corrected != null)
        {
          var correctedGrp = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "CorrectedRecordRecipientGrp");
          correctedGrp.SetChildElementValue(p1Namespace + "CorrectedUniqueRecordId", corrected.InterfaceId, false);
          // The business form of the name is chosen when the current payee's TinType is "1" or its
          // Name starts with "*". For example, "*Smith Farms" takes this branch. Otherwise the
          // corrected parent's name is parsed into person name parts.
          if (payee.TinType == "1" || payee.Name.StartsWith("*"))
          {
            var name = correctedGrp.CreateChildElement(p1Namespace + "CorrectedRecRecipientName");
            name.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.Name), false);
            name.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee.Name2), false);
          }
          else
          {
            var name = Utilities.ParseName(corrected.Name);
            var correctedPerson = correctedGrp.CreateChildElement(p1Namespace + "CorrectedRecRecipientPrsnName");
            correctedPerson.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(name.FirstName), false);
            correctedPerson.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(name.MiddleName), false);
            correctedPerson.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(name.LastName), false);
            correctedPerson.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(name.Suffix), false);
          }
          // The TIN in the correction group is taken from the parent record, not from the current
          // payee.
          correctedGrp.SetChildElementValue(p1Namespace + "CorrectedRecRecipientTIN", FormatTinType(corrected.Tin), false);
        }
      }
      form1095BUpstreamDetailElement.SetChildElementValue(p1Namespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);

      // The business or person choice uses the same rule as the correction group: TinType "1" or a
      // leading "*" in the name.
      var grp = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "ResponsibleIndividualGrp");
      if (payee.TinType == "1" || payee.Name.StartsWith("*"))
      {
        var business = grp.CreateChildElement(p1Namespace + "ResponsibleBusinessName");
        business.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.Name), false);
        business.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee.Name2), false);
      }
      else
      {
        var name = Utilities.ParseName(payee1095.Name);
        var res = grp.CreateChildElement(p1Namespace + "ResponsibleIndividualName");
        res.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(name.FirstName), false);
        res.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(name.MiddleName), false);
        res.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(name.LastName), false);
        res.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(name.Suffix), false);
      }
      // A non-blank TIN wins. BirthDt is written only when the TIN is blank and Dob is set, and
      // when both are missing the group carries neither.
      if (!string.IsNullOrWhiteSpace(payee1095.Tin))
      {
        grp.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payee1095.TinType), false);
        grp.SetChildElementValue(p1Namespace + "TIN", FormatTinType(payee1095.Tin), false);
      }
      else if (payee1095.Dob != null)
      {
        grp.SetChildElementValue(p1Namespace + "BirthDt", FormatDateNoTimeZoneType(payee1095.Dob), false);
      }
      // The address block sits inside ResponsibleIndividualGrp and always uses the US address
      // group.
      var mailingAddress = grp.CreateChildElement(p1Namespace + "MailingAddressGrp");
      var usAddress = mailingAddress.CreateChildElement(p1Namespace + "USAddressGrp");
      usAddress.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payee1095.Address), false);
      usAddress.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payee1095.Address2), false);
      usAddress.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payee1095.City), false);
      usAddress.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payee1095.State), false);
      usAddress.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payee1095.Zip), false);
      grp.SetChildElementValue(p1Namespace + "HealthCoverageOriginCd", FormatTinType(payee1095.OriginCode), false);

      // The sponsoring employer group appears only when an employer EIN is present. Its TIN type
      // code is always converted from "1", and it carries no second address line.
      if (!string.IsNullOrWhiteSpace(payee1095.EmployerEin))
      {
        var spon = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "SponsoringEmployerInfoGrp");
        spon.CreateChildElement(p1Namespace + "BusinessName").SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee1095.EmployerName), false);
        spon.SetChildElementValue(irsNamespace + "EIN", FormatTinType(payee1095.EmployerEin), false);
        spon.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd("1"), false);
        var sponMailingAddress = spon.CreateChildElement(p1Namespace + "MailingAddressGrp");
        var sponUsAddress = sponMailingAddress.CreateChildElement(p1Namespace + "USAddressGrp");
        sponUsAddress.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payee1095.EmployerAddress), false);
        sponUsAddress.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payee1095.EmployerCity), false);
        sponUsAddress.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payee1095.EmployerState), false);
        sponUsAddress.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payee1095.EmployerZip), false);
      }

      // The issuer details come from payee1095.Payer, the payer object attached to the payee
      // record, rather than from the payer passed to OnPayer.
      var iss = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "IssuerInfoGrp");
      var issBusinessName = iss.CreateChildElement(p1Namespace + "BusinessName");
      issBusinessName.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee1095.Payer.Name), false);
      issBusinessName.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee1095.Payer.Name2), false);
      iss.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(payee1095.Payer.TinType), false);
      iss.SetChildElementValue(irsNamespace + "EIN", FormatTinType(payee1095.Payer.Ein), false);
      iss.SetChildElementValue(p1Namespace + "ContactPhoneNum", FormatContactPhoneNumberType(payee1095.Payer.Phone), false);
      var issMailingAddress = iss.CreateChildElement(p1Namespace + "MailingAddressGrp");
      var issUSAddress = issMailingAddress.CreateChildElement(p1Namespace + "USAddressGrp");
      issUSAddress.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(payee1095.Payer.Address), false);
      issUSAddress.SetChildElementValue(p1Namespace + "AddressLine2Txt", FormatStreetAddressType(payee1095.Payer.Address2), false);
      issUSAddress.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(payee1095.Payer.City), false);
      issUSAddress.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(payee1095.Payer.State), false);
      issUSAddress.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(payee1095.Payer.Zip), false);

      // There are eighteen fixed covered-individual slots, written in slot order. A slot with no
      // name, no TIN and no birth date adds nothing, and the returned element is not used here.
      CreateCoveredIndividualGrpElement(payee1095.Individual1Name, payee1095.Individual1Tin, payee1095.Individual1Dob, payee1095.Individual1Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual2Name, payee1095.Individual2Tin, payee1095.Individual2Dob, payee1095.Individual2Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual3Name, payee1095.Individual3Tin, payee1095.Individual3Dob, payee1095.Individual3Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual4Name, payee1095.Individual4Tin, payee1095.Individual4Dob, payee1095.Individual4Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual5Name, payee1095.Individual5Tin, payee1095.Individual5Dob, payee1095.Individual5Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual6Name, payee1095.Individual6Tin, payee1095.Individual6Dob, payee1095.Individual6Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual7Name, payee1095.Individual7Tin, payee1095.Individual7Dob, payee1095.Individual7Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual8Name, payee1095.Individual8Tin, payee1095.Individual8Dob, payee1095.Individual8Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual9Name, payee1095.Individual9Tin, payee1095.Individual9Dob, payee1095.Individual9Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual10Name, payee1095.Individual10Tin, payee1095.Individual10Dob, payee1095.Individual10Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual11Name, payee1095.Individual11Tin, payee1095.Individual11Dob, payee1095.Individual11Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual12Name, payee1095.Individual12Tin, payee1095.Individual12Dob, payee1095.Individual12Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual13Name, payee1095.Individual13Tin, payee1095.Individual13Dob, payee1095.Individual13Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual14Name, payee1095.Individual14Tin, payee1095.Individual14Dob, payee1095.Individual14Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual15Name, payee1095.Individual15Tin, payee1095.Individual15Dob, payee1095.Individual15Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual16Name, payee1095.Individual16Tin, payee1095.Individual16Dob, payee1095.Individual16Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual17Name, payee1095.Individual17Tin, payee1095.Individual17Dob, payee1095.Individual17Months);
      CreateCoveredIndividualGrpElement(payee1095.Individual18Name, payee1095.Individual18Tin, payee1095.Individual18Dob, payee1095.Individual18Months);

      // This local function captures form1095BUpstreamDetailElement, so each group lands under the
      // record being built in this OnPayee call. It returns the new group, or null when the slot
      // is empty.
      XL.XElement CreateCoveredIndividualGrpElement(string name, string tin, DateTime? dob, string months)
      {
        XL.XElement coveredIndividualGrpElement = null;
        // A months string alone does not produce a group; at least one of name, TIN or birth date
        // must be present.
        if (!string.IsNullOrWhiteSpace(name) || !string.IsNullOrWhiteSpace(tin) || dob.HasValue)
        {
          coveredIndividualGrpElement = form1095BUpstreamDetailElement.CreateChildElement(p1Namespace + "CoveredIndividualGrp", false);
          var coveredIndividualName = coveredIndividualGrpElement.CreateChildElement(p1Namespace + "CoveredIndividualName");
          var nm = Utilities.ParseName(name);
          coveredIndividualName.SetChildElementValue(p1Namespace + "PersonFirstNm", FormatPersonFirstNameType(nm.FirstName), false);
          coveredIndividualName.SetChildElementValue(p1Namespace + "PersonMiddleNm", FormatPersonMiddleNameType(nm.MiddleName), false);
          coveredIndividualName.SetChildElementValue(p1Namespace + "PersonLastNm", FormatPersonLastNameType(nm.LastName), false);
          coveredIndividualName.SetChildElementValue(p1Namespace + "SuffixNm", FormatSuffixNameType(nm.Suffix), false);
          if (!string.IsNullOrWhiteSpace(tin))
          {
            // The TIN type code is derived from the TIN text by Utilities.GetTinType, and the
            // number itself is always written as an SSN element.
            coveredIndividualGrpElement.SetChildElementValue(irsNamespace + "TINRequestTypeCd", ConvertTinTypeToTinTypeCd(Utilities.GetTinType(tin, "2")), false);
            coveredIndividualGrpElement.SetChildElementValue(irsNamespace + "SSN", FormatTinType(tin), false);
          }
          if (dob != null)
          {
            coveredIndividualGrpElement.SetChildElementValue(p1Namespace + "BirthDt", FormatDateNoTimeZoneType(dob), false);
          }
          // months is read by position: index 0 is the full-year flag and indices 1 to 12 are
          // January to December. For example, "Y" alone gives the annual indicator and the month
          // flags are ignored, while "NYY" sets only January and February.
          if (months?.Length > 0 && months[0] == 'Y')
          {
            // Annual
            coveredIndividualGrpElement.SetChildElementValue(p1Namespace + "CoveredIndividualAnnualInd", FormatDigitBooleanType(true), false);
          }
          else
          {
            // This monthly group is created whenever the annual flag is absent, including when
            // months is null or has no 'Y' in positions 1 to 12, so the group can be empty.
            var coveredIndividualMonthlyIndGrpElement = coveredIndividualGrpElement.CreateChildElement(p1Namespace + "CoveredIndividualMonthlyIndGrp");
            // Each length check guards the index that follows it, so a short string such as "NY"
            // stops after January without going out of range.
            if (months?.Length > 1 && months[1] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JanuaryInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 2 && months[2] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "FebruaryInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 3 && months[3] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "MarchInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 4 && months[4] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "AprilInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 5 && months[5] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "MayInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 6 && months[6] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JuneInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 7 && months[7] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "JulyInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 8 && months[8] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "AugustInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 9 && months[9] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "SeptemberInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 10 && months[10] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "OctoberInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 11 && months[11] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "NovemberInd", FormatDigitBooleanType(true), false);
            }
            if (months?.Length > 12 && months[12] == 'Y')
            {
              coveredIndividualMonthlyIndGrpElement.SetChildElementValue(p1Namespace + "DecemberInd", FormatDigitBooleanType(true), false);
            }
          }
        }
        // Null here means the slot was skipped and nothing was added.
        return coveredIndividualGrpElement;
      }
    }

    /// <summary>
    /// Runs after the payer's payees, when numberOfPayees holds that payer's record count.
    /// </summary>
    protected override void OnAfterPayer(StreamWriter writer, Data.Payer payer)
    {

      // OnPayer wrote "0" to this element before any 1095-B record was appended; this call sets it
      // to the real count, for example "3" after three OnPayee calls.
      form1094UpstreamDetailElement.SetChildElementValue(p1Namespace + "Form1095BAttachedCnt", numberOfPayees.ToString(), false);
    }

    /// <summary>
    /// The base attachments are created first. For a non-extension request, a paper 1094-B
    /// transmittal PDF is then rendered from the payer's fields and added to the e-file's
    /// attachments.
    /// </summary>
    protected override void CreatePayerAttachments(Data.Payer payer, IEnumerable<Data.Payee> payees, Data.EFilePayer eFilePayer)
    {
      base.CreatePayerAttachments(payer, payees, eFilePayer);
      if (!eFileRequest.Extension)
      {
        // NumForms reads numberOfPayees, so it holds the count for whichever payer OnPayer and
        // OnPayee last processed when this method runs. The margins are zero and PrePrinted is
        // false.
        var form1094BRequest = new Reports.Form1094BRequest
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
          LeftMarginAdjustment = 0,
          NumForms = numberOfPayees
        };
        // The report viewer is a UI object, so it is created on the application's dispatcher
        // thread. Invoke blocks until the PDF is loaded into the attachment.
        InvokeOnUIThread(() =>
        {
          // GetTempFileName creates an empty file with a unique name, which SaveToPDF then writes
          // the PDF into.
          var path = System.IO.Path.GetTempFileName();
          var reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
          reportViewer.Run(form1094BRequest);
          reportViewer.SaveToPDF(path);
          // The report viewer is disposed explicitly.
          reportViewer.Dispose();
          // The file name joins the payer name with a fixed suffix and passes the result through
          // RemoveInvalidFileNameChars, because payer names can contain characters a file name
          // cannot hold.
          var attachment = new Data.EFileAttachment { Kind = "Paper Filing 1094-B Transmittal", OriginalFilename = Utilities.RemoveInvalidFileNameChars(payer.Name + " - " + "Paper Filing 1094-B Transmittal.pdf"), EFilePayer = eFilePayer };
          attachment.Load(path);
          eFilePayer.EFile.Attachments.Add(attachment);
          // The temporary file is deleted only after Load has read it into the attachment;
          // deleting it earlier would leave Load nothing to read.
          File.Delete(path);
        });
      }
    }
  }
}
