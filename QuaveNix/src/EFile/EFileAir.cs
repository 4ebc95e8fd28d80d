/*
 * Builds an IRS AIR submission for 1094/1095 forms: a forms XML document and a manifest that
 * describes it. CreateEFile() sets the record's kind, description and transmission id, and
 * GetPayeeConditions chooses which payees are included. OnAfterLastPayer builds the manifest from
 * the request, the payer and payee count fields, and an MD5 checksum and byte size of the
 * serialized forms. It then writes the manifest beside the output file and saves the forms to the
 * given writer. CreateEFileAttachments later stores both documents as attachments, so it depends
 * on OnAfterLastPayer having filled them. The Format helpers strip disallowed characters, collapse
 * spaces and cut values to field lengths before they go into the XML.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace QuaveNix.EFile
{
  /// <summary>
  /// p1Namespace starts null here and prefixes most element names, so a subclass must set it before
  /// any XML is built; EFileAir2023 does this in its constructor.
  /// </summary>
  public class EFileAir : QuaveNix.EFile.EFile
  {
    /// <summary>
    /// Matches any run of whitespace; NormalizeWhitespace replaces each run with one space. The
    /// field is static, so all instances share it.
    /// </summary>
    private static readonly Regex whitespaceRegEx = new Regex(@"\s+");

    /// <summary>
    /// irsNamespace holds the common elements; xsiNamespace is used only for schemaLocation on the
    /// manifest root.
    /// </summary>
    protected XNamespace irsNamespace = "urn:us:gov:treasury:irs:common";
    protected XNamespace xsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

    /// <summary>
    /// manifestDocument is built in OnAfterLastPayer and serialized again in
    /// CreateEFileAttachments. formsDocument must already hold the forms when OnAfterLastPayer
    /// runs, because that method hashes and saves it.
    /// </summary>
    protected XDocument manifestDocument = null;
    protected XDocument formsDocument = null;
    protected XElement form1094UpstreamDetailElement = null;
    protected XNamespace p1Namespace = null;

    /// <summary>
    /// Written unchanged into the manifest's SoftwareId element.
    /// </summary>
    protected string softwareId = null;
    protected string SchemaDir = null;

    /// <summary>
    /// These are written as TotalPayerRecordCnt and TotalPayeeRecordCnt, so they must hold their
    /// final counts by the time OnAfterLastPayer runs.
    /// </summary>
    protected int totalNumberOfPayers = 0;
    protected int totalNumberOfPayees = 0;
    protected int numberOfPayees = 0;

    /// <summary>
    /// Set in CreateEFile() and read as the manifest's UniqueTransmissionId.
    /// </summary>
    protected string currentEFileId;

    /// <summary>
    /// Runs the base flow, then sets the response's WebSite to a fixed AIR address.
    /// </summary>
    public override EFileResponse CreateEFile(EFileRequest eFileRequest)
    {
      var response = base.CreateEFile(eFileRequest);
      response.WebSite = "https://www.irs.gov/air";
      return response;
    }

    protected override Data.EFile CreateEFile()
    {
      var eFile = base.CreateEFile();

      eFile.Kind = "1095";

      // Depends on eFile.Id, so this must run after base.CreateEFile() has built the record.
      currentEFileId = GetOriginalId(eFileRequest, eFile);

      eFile.Interface = eFileRequest.Transmit.Interface1095;

      // Extension adds only "-Extension" and skips the Test handling. Otherwise the suffixes stack
      // in order: IncludeOriginal, IncludeCorrected and Test together give "IRS AIR <base
      // description>-Original-Amended-Test" and set IsTest to "Y".
      eFile.Description = "IRS AIR " + eFile.Description;

      if (eFileRequest.Extension)
      {
        eFile.Description += "-Extension";
      }
      else
      {
        if (eFileRequest.IncludeOriginal)
        {
          eFile.Description += "-Original";
        }

        // Include2nd on its own also marks the file as amended.
        if (eFileRequest.IncludeCorrected || eFileRequest.Include2nd)
        {
          eFile.Description += "-Amended";
        }

        if (eFileRequest.Replacement)
        {
          eFile.Description += "-Replacement";
        }

        if (eFileRequest.Test)
        {
          eFile.IsTest = "Y";
          eFile.Description += "-Test";
        }
      }

      return eFile;
    }

    /// <summary>
    /// Extension selects only payees whose RecordNumber is -1. Otherwise there is one condition per
    /// included flag, matching Corrected values "N", "Y" or "2". If no flag is set, the list comes
    /// back empty.
    /// </summary>
    protected override List<KeyValuePair<string, Func<Data.Payee, bool>>> GetPayeeConditions()
    {
      var conditionList = new List<KeyValuePair<string, Func<Data.Payee, bool>>>();

      if (eFileRequest.Extension)
      {
        conditionList.Add(new KeyValuePair<string, Func<Data.Payee, bool>>("EXTENSION", p => p.RecordNumber == -1));
      }
      else
      {
        if (eFileRequest.IncludeOriginal)
        {
          conditionList.Add(new KeyValuePair<string, Func<Data.Payee, bool>>("ORIGINAL", p => p.Corrected == "N"));
        }
        if (eFileRequest.IncludeCorrected)
        {
          conditionList.Add(new KeyValuePair<string, Func<Data.Payee, bool>>("ORIGINAL", p => p.Corrected == "Y"));
        }
        if (eFileRequest.Include2nd)
        {
          conditionList.Add(new KeyValuePair<string, Func<Data.Payee, bool>>("ORIGINAL", p => p.Corrected == "2"));
        }
      }

      return conditionList;
    }

    /// <summary>
    /// Example: Id 42 and TCC "ABCDE" give "42:SYS12:ABCDE::T".
    /// </summary>
    protected override string GetOriginalId(EFileRequest eFileRequest, Data.EFile eFile)
    {
      return $"{eFile.Id}:SYS12:{eFileRequest.Transmit.TCC1095}::T";
    }

    /// <summary>
    /// Needs formsDocument, p1Namespace and currentEFileId to be set and the count fields to be
    /// final. The checksum and size are only known once the forms are serialized, so the manifest
    /// goes to disk after that step, and the forms are saved to writer last.
    /// </summary>
    protected override void OnAfterLastPayer(StreamWriter writer)
    {
      manifestDocument = new XDocument(
          new XDeclaration("1.0", "UTF-8", null)
          );

      XNamespace ui_ns = "urn:us:gov:treasury:irs:msg:acauibusinessheader";
      XNamespace h_ns = "urn:us:gov:treasury:irs:msg:acabusinessheader";
      XNamespace p2_ns = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
      // The explicit xmlns attributes make LINQ to XML write the ui, h, p1, irs, p2 and xsi
      // prefixes instead of generated ones.
      XElement businessHeaderElement = new XElement(ui_ns + "ACAUIBusinessHeader",
        new XAttribute(XNamespace.Xmlns + "ui", ui_ns.NamespaceName),
        new XAttribute(XNamespace.Xmlns + "h", h_ns.NamespaceName),
        new XAttribute(XNamespace.Xmlns + "p1", p1Namespace.NamespaceName),
        new XAttribute(XNamespace.Xmlns + "irs", irsNamespace.NamespaceName),
        new XAttribute(XNamespace.Xmlns + "p2", p2_ns.NamespaceName),
        new XAttribute(XNamespace.Xmlns + "xsi", xsiNamespace.NamespaceName),
        new XAttribute(xsiNamespace + "schemaLocation", "urn:us:gov:treasury:irs:msg:acauibusinessheader ../MSG/IRS-ACAUserInterfaceHeaderMessage.xsd")
        );
      manifestDocument.Add(businessHeaderElement);

      var acaBusinessHeader = businessHeaderElement.CreateChildElement(h_ns + "ACABusinessHeader", check: true, add: true);
      acaBusinessHeader.SetChildElementValue(p1Namespace + "UniqueTransmissionId", currentEFileId);
      // UTC time to the second, with a literal T between date and time and a trailing Z.
      acaBusinessHeader.SetChildElementValue(irsNamespace + "Timestamp", string.Format("{0:yyyy-MM-ddTHH:mm:ssZ}", DateTime.UtcNow));

      var acaTransmitterManifestReqDtl = businessHeaderElement.CreateChildElement(p1Namespace + "ACATransmitterManifestReqDtl", check: true, add: true);
      // FormatYearType turns a two-digit year into 20xx, so 23 becomes "2023".
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "PaymentYr", FormatYearType(eFileRequest.YearToFile));
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "PriorYearDataInd", "0");
      if (eFileRequest.Replacement)
      {
        // Present only for a replacement; ReplacementFilename is written as the receipt id being
        // replaced.
        acaTransmitterManifestReqDtl.SetChildElementValue(irsNamespace + "OriginalReceiptId", eFileRequest.ReplacementFilename);
      }
      acaTransmitterManifestReqDtl.SetChildElementValue(irsNamespace + "EIN", FormatTinType(eFileRequest.Transmit.TransmitterEin));
      // Replacement takes precedence over corrected. Include2nd on its own also yields "C".
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "TransmissionTypeCd", eFileRequest.Replacement ? "R" : (eFileRequest.IncludeCorrected || eFileRequest.Include2nd) ? "C" : "O");
      // "T" when Test is set, "P" otherwise.
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "TestFileCd", eFileRequest.Test ? "T" : "P");
      // ForeignCorp "Y" gives "1"; any other value, null included, gives "0".
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "TransmitterForeignEntityInd", FormatDigitBooleanType(eFileRequest.Transmit.ForeignCorp == "Y"));

      var transmitterNameGrp = acaTransmitterManifestReqDtl.CreateChildElement(p1Namespace + "TransmitterNameGrp", check: true, add: true);
      transmitterNameGrp.SetChildElementValue(p1Namespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(eFileRequest.Transmit.Transmitter1));
      transmitterNameGrp.SetChildElementValue(p1Namespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(eFileRequest.Transmit.Transmitter2));

      var companyInformationGrp = acaTransmitterManifestReqDtl.CreateChildElement(p1Namespace + "CompanyInformationGrp", check: true, add: true);
      // CompanyNm reuses the line-1 transmitter name with the same cleaning as
      // BusinessNameLine1Txt.
      companyInformationGrp.SetChildElementValue(p1Namespace + "CompanyNm", FormatBusinessNameLine1Type(eFileRequest.Transmit.Transmitter1));
      // No second address line is passed, and only a US address group is produced.
      CreateMailingAddressElement(companyInformationGrp, eFileRequest.Transmit.TransmitterAddress, null, eFileRequest.Transmit.TransmitterCity, eFileRequest.Transmit.TransmitterState, eFileRequest.Transmit.TransmitterZip);

      var contactInformationGrp = companyInformationGrp.CreateChildElement(p1Namespace + "ContactNameGrp", check: true, add: true);
      // The parts from Utilities.ParseName are written as returned.
      var name = Utilities.ParseName(eFileRequest.Transmit.TransmitterContact);
      contactInformationGrp.SetChildElementValue(p1Namespace + "PersonFirstNm", name.FirstName);
      contactInformationGrp.SetChildElementValue(p1Namespace + "PersonMiddleNm", name.MiddleName);
      contactInformationGrp.SetChildElementValue(p1Namespace + "PersonLastNm", name.LastName);
      contactInformationGrp.SetChildElementValue(p1Namespace + "SuffixNm", name.Suffix);
      // Becomes null, and so carries no digits, when fewer than ten digits or commas remain.
      companyInformationGrp.SetChildElementValue(p1Namespace + "ContactPhoneNum", FormatContactPhoneNumberType(eFileRequest.Transmit.Phone));

      // The vendor block is built from fixed values and does not depend on the request.
      var vendorInformationGrp = acaTransmitterManifestReqDtl.CreateChildElement(p1Namespace + "VendorInformationGrp", check: true, add: true);
      vendorInformationGrp.SetChildElementValue(p1Namespace + "VendorCd", "V");
      var vendorContactInformationGrp = vendorInformationGrp.CreateChildElement(p1Namespace + "ContactNameGrp", check: true, add: true);
      vendorContactInformationGrp.SetChildElementValue(p1Namespace + "PersonFirstNm", "ALEX");
      vendorContactInformationGrp.SetChildElementValue(p1Namespace + "PersonLastNm", "GARMERIA");
      vendorInformationGrp.SetChildElementValue(p1Namespace + "ContactPhoneNum", FormatContactPhoneNumberType("5555550100"));

      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "TotalPayeeRecordCnt", totalNumberOfPayees.ToString());
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "TotalPayerRecordCnt", totalNumberOfPayers.ToString());
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "SoftwareId", softwareId);
      // Any kind other than IRS_1095B gives "1094/1095C".
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "FormTypeCd", "1094/1095" + (eFileRequest.Kind == Kinds.IRS_1095B ? "B" : "C"));
      acaTransmitterManifestReqDtl.SetChildElementValue(irsNamespace + "BinaryFormatCd", "application/xml");

      // The checksum and size describe the forms serialized as UTF-8 without a byte-order mark and
      // indented. CreateEFileAttachments uses the same settings for the forms attachment.
      using (MD5 md5 = MD5.Create())
      {
        using (MemoryStream memoryStream = new MemoryStream())
        {
          XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
          xmlWriterSettings.Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
          // CloseOutput false keeps memoryStream open after the XmlWriter is disposed, so it can
          // still be rewound, hashed and measured.
          xmlWriterSettings.CloseOutput = false;
          xmlWriterSettings.Indent = true;
          using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings))
          {
            // Disposing the writer at the end of this using block flushes every byte into
            // memoryStream before hashing.
            formsDocument.Save(xmlWriter);
          }
          // ComputeHash reads from the current position; without this rewind it would hash zero
          // bytes.
          memoryStream.Position = 0;
          // Gives uppercase hex with the dashes removed, so a 16-byte MD5 becomes 32
          // characters.
          string hash = BitConverter.ToString(md5.ComputeHash(memoryStream)).Replace("-", "");
          acaTransmitterManifestReqDtl.SetChildElementValue(irsNamespace + "ChecksumAugmentationNum", hash);
          // Length is the total byte count of the serialized forms, whatever the stream position.
          acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "AttachmentByteSizeNum", memoryStream.Length.ToString());
        }
      }

      // Only the file name goes in; the directory part is dropped.
      acaTransmitterManifestReqDtl.SetChildElementValue(p1Namespace + "DocumentSystemFileNm", Path.GetFileName(eFileRequest.Filename));

      // Write the manifest to a file 
      {
        // The manifest goes in the output file's directory, named "Manifest for " plus the file
        // name, so out/Forms.xml gives "out/Manifest for Forms.xml". CreateDirectory does nothing
        // if the directory already exists.
        var directory = Path.GetDirectoryName(eFileRequest.Filename);
        Directory.CreateDirectory(directory);
        string manifestFilename = Path.Combine(directory, "Manifest for " + Path.GetFileName(eFileRequest.Filename));
        XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
        xmlWriterSettings.Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
        xmlWriterSettings.CloseOutput = false;
        xmlWriterSettings.Indent = true;
        using (XmlWriter xmlWriter = XmlWriter.Create(manifestFilename, xmlWriterSettings))
        {
          manifestDocument.Save(xmlWriter);
        }
      }

      // The forms reach the caller's writer last, in that writer's own encoding.
      formsDocument.Save(writer);
    }

    protected override void CreateEFileAttachments(Data.EFile eFile)
    {
      base.CreateEFileAttachments(eFile);

      // Both attachments read formsDocument and manifestDocument, so OnAfterLastPayer must already
      // have run. The work is done inside InvokeOnUIThread.
      InvokeOnUIThread(delegate
      {
        // The first attachment is the forms XML, named after the output file.
        var eFileAttachment = new Data.EFileAttachment
        {
          Kind = "E-File",
          OriginalFilename = Path.GetFileName(eFileRequest.Filename)
        };
        using (MemoryStream memoryStream = new MemoryStream())
        {
          XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
          xmlWriterSettings.Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
          // CloseOutput false keeps memoryStream usable for the rewind and Load below.
          xmlWriterSettings.CloseOutput = false;
          xmlWriterSettings.Indent = true;
          using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings))
          {
            formsDocument.Save(xmlWriter);
          }
          // Rewinds so Load reads from the first byte.
          memoryStream.Position = 0;
          eFileAttachment.Load(memoryStream);
        }
        eFile.Attachments.Add(eFileAttachment);

        // The second attachment is the manifest, named like the file written in OnAfterLastPayer.
        eFileAttachment = new Data.EFileAttachment
        {
          Kind = "E-File Manifest",
          OriginalFilename = "Manifest for " + Path.GetFileName(eFileRequest.Filename)
        };
        using (MemoryStream memoryStream = new MemoryStream())
        {
          XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
          xmlWriterSettings.Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
          xmlWriterSettings.CloseOutput = false;
          xmlWriterSettings.Indent = true;
          using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings))
          {
            manifestDocument.Save(xmlWriter);
          }
          memoryStream.Position = 0;
          eFileAttachment.Load(memoryStream);
        }
        eFile.Attachments.Add(eFileAttachment);
      });
    }

    /// <summary>
    /// Adds MailingAddressGrp with a US address group under parentElement and returns it so the
    /// caller can keep building on it.
    /// </summary>
    protected XElement CreateMailingAddressElement(XElement parentElement, string address1, string address2, string city, string state, string zip)
    {
      var mailingAddressGrp = parentElement.CreateChildElement(p1Namespace + "MailingAddressGrp", check: true, add: true);
      var usAddressGrp = mailingAddressGrp.CreateChildElement(p1Namespace + "USAddressGrp", check: true, add: true);
      usAddressGrp.SetChildElementValue(p1Namespace + "AddressLine1Txt", FormatStreetAddressType(address1));
      usAddressGrp.SetChildElementValue(irsNamespace + "CityNm", FormatCityType(city));
      usAddressGrp.SetChildElementValue(p1Namespace + "USStateCd", FormatStateType(state));
      usAddressGrp.SetChildElementValue(irsNamespace + "USZIPCd", FormatZIPCodeType(zip));
      return mailingAddressGrp;
    }

    /// <summary>
    /// Matching ignores case under the current culture, and a null description falls through to the
    /// empty string. Substring(9) skips "SCENARIO" and the character after it, so "SCENARIO 3" with
    /// IncludeCorrected gives "3C-0".
    /// </summary>
    protected string GetTestScenarioId(Data.Payer payer)
    {
      string description = payer.Description;

      if (description?.StartsWith("SCENARIO", StringComparison.CurrentCultureIgnoreCase) == true)
      {
        return description.Substring(9) + (eFileRequest.IncludeCorrected ? "C" : "") + "-0";
      }

      return string.Empty;
    }

    /// <summary>
    /// Both the payer's description and the payee's Special must start with SCENARIO. Example:
    /// payer "SCENARIO 2" and Special "SCENARIO 4" without IncludeCorrected give "2-4". Otherwise
    /// the result is the empty string.
    /// </summary>
    protected string GetTestScenarioId(Data.Payee payee)
    {
      string payerDescriptor = payee.Payer.Description;
      string special = payee.Special;

      if (payerDescriptor?.StartsWith("SCENARIO", StringComparison.CurrentCultureIgnoreCase) == true && 
          special?.StartsWith("SCENARIO", StringComparison.CurrentCultureIgnoreCase) == true)
      {
        return payerDescriptor.Substring(9) + (eFileRequest.IncludeCorrected ? "C" : "") + "-" + special.Substring(9);
      }

      return string.Empty;
    }

    /// <summary>
    /// Values under 100 get 2000 added, so 23 becomes "2023" and 2023 stays "2023". Null gives
    /// null.
    /// </summary>
    protected string FormatYearType(int? value)
    {
      if (value != null)
      {
        // Four-digit year 
        if (value < 100) value += 2000;
        return value.Value.ToString("0000");
      }
      return null;
    }

    protected string FormatDigitBooleanType(bool? value)
    {
      // Both null and false give "0".
      return (value == true ? "1" : "0");
    }

    /// <summary>
    /// Null or empty input is returned unchanged. Otherwise the text is filtered, spaces are
    /// collapsed and trimmed, then cut to 75 and trimmed at the end again. A cut that lands on a
    /// space leaves no trailing space, so the result can be shorter than 75.
    /// </summary>
    protected string FormatBusinessNameLine1Type(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;

      // English alphabetic letters, numeric digits, space character, and the special characters
      // '#' (number sign or hashtag), '-' (dash or hyphen), '(' and ')' (parenthesis), '&' (ampersand), and ''' (apostrophe)
      value = new string(value.Where(
        c => ((Char.IsLetterOrDigit(c)
          || (c == ' ')
          || (c == '#')
          || (c == '-')
          || (c == '(')
          || (c == ')')
          || (c == '&')
          || (c == '\'')
        ))).ToArray());

      value = NormalizeWhitespace(value);

      if (value.Length > 75)
      {
        value = value.Substring(0, 75).TrimEnd();
      }
      return value;
    }

    /// <summary>
    /// Same steps as the line-1 formatter, but '/' and '%' are also kept.
    /// </summary>
    protected string FormatBusinessNameLine2Type(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;

      // English alphabetic letters, numeric digits, space character, and the special characters
      // '#' (number sign or hashtag), '/' (slash), '%' (percent), '-' (dash or hyphen), 
      // '(' and ')' (parenthesis), '&' (ampersand), and ''' (apostrophe)
      value = new string(value.Where(
        c => ((Char.IsLetterOrDigit(c)
          || (c == ' ')
          || (c == '#')
          || (c == '/')
          || (c == '%')
          || (c == '-')
          || (c == '(')
          || (c == ')')
          || (c == '&')
          || (c == '\'')
        ))).ToArray());

      value = NormalizeWhitespace(value);

      if (value.Length > 75)
      {
        value = value.Substring(0, 75).TrimEnd();
      }
      return value;
    }

    /// <summary>
    /// Only letters, spaces and hyphens are kept, with a limit of 20. Example: "Anne-Marie 2" loses
    /// the digit, and the trailing space is trimmed, giving "Anne-Marie".
    /// </summary>
    protected string FormatPersonFirstNameType(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;
      value = new string(value.Where(c => ((Char.IsLetter(c) || (c == ' ') || (c == '-')))).ToArray());
      value = NormalizeWhitespace(value);
      if (value.Length > 20)
      {
        value = value.Substring(0, 20).TrimEnd();
      }
      return value;
    }

    protected string FormatPersonMiddleNameType(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;
      value = new string(value.Where(c => ((Char.IsLetter(c) || (c == ' ') || (c == '-')))).ToArray());
      value = NormalizeWhitespace(value);
      if (value.Length > 20)
      {
        value = value.Substring(0, 20).TrimEnd();
      }
      return value;
    }

    /// <summary>
    /// Same rules as the first-name formatter; apostrophes are removed, so "O'Neil" becomes
    /// "ONeil".
    /// </summary>
    protected string FormatPersonLastNameType(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;
      value = new string(value.Where(c => ((Char.IsLetter(c) || (c == ' ') || (c == '-')))).ToArray());
      value = NormalizeWhitespace(value);
      if (value.Length > 20)
      {
        value = value.Substring(0, 20).TrimEnd();
      }
      return value;
    }

    /// <summary>
    /// Same rules as the first-name formatter, so a suffix such as "3rd" loses its digit.
    /// </summary>
    protected string FormatSuffixNameType(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;
      value = new string(value.Where(c => ((Char.IsLetter(c) || (c == ' ') || (c == '-')))).ToArray());
      value = NormalizeWhitespace(value);
      if (value.Length > 20)
      {
        value = value.Substring(0, 20).TrimEnd();
      }
      return value;
    }

    /// <summary>
    /// Only digits and commas are kept, so "(12) 345-678" becomes "12345678". That is eight
    /// characters, so the result is null. Results over 30 characters are cut, with no trimming.
    /// </summary>
    protected string FormatContactPhoneNumberType(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;
      value = new string(value.Where(c => ((Char.IsDigit(c) || c == ','))).ToArray());
      if (value.Length < 10) return null;
      if (value.Length > 30)
      {
        value = value.Substring(0, 30);
      }
      return value;
    }

    /// <summary>
    /// Null or empty input is returned as is. Otherwise each whitespace run becomes one space and
    /// the ends are trimmed.
    /// </summary>
    private static string NormalizeWhitespace(string value)
    {
      return !string.IsNullOrEmpty(value) ? whitespaceRegEx.Replace(value, " ").Trim() : value;
    }

    /// <summary>
    /// Example: "12 Main St., Apt #4" loses '.', ',' and '#' and becomes "12 Main St Apt 4". The
    /// limit is 35 characters.
    /// </summary>
    protected string FormatStreetAddressType(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;
      // English alphabetic letters, numeric digits, space character, and the special characters
      // '-' (dash or hyphen) and '/' (slash) are allowed.
      value = new string(value.Where(c => ((Char.IsLetterOrDigit(c) || (c == ' ') || (c == '-') || (c == '/')))).ToArray());
      value = NormalizeWhitespace(value);
      if (value.Length > 35)
      {
        value = value.Substring(0, 35).TrimEnd();
      }
      return value;
    }

    /// <summary>
    /// Only letters and spaces are kept, with a limit of 40, so "St. Louis" becomes "St Louis".
    /// </summary>
    protected string FormatCityType(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;
      value = new string(value.Where(c => ((Char.IsLetter(c) || (c == ' ')))).ToArray());
      value = NormalizeWhitespace(value);
      if (value.Length > 40)
      {
        value = value.Substring(0, 40).TrimEnd();
      }
      return value;
    }

    protected string FormatStateType(string value)
    {
      // The value passes through unchanged only when IsUSState accepts it; otherwise the element
      // gets null.
      if (IsUSState(value)) return value;
      return null;
    }

    /// <summary>
    /// Keeps digits and the first five of them, so "12345-6789" gives "12345". Input with no digits
    /// gives an empty string.
    /// </summary>
    protected string FormatZIPCodeType(string value)
    {
      if (String.IsNullOrEmpty(value)) return value;
      value = new string(value.Where(c => ((Char.IsDigit(c)))).ToArray());
      if (value.Length > 5)
      {
        value = value.Substring(0, 5);
      }
      return value;
    }

    /// <summary>
    /// Passes the cleaned line-1 name to Utilities.TrimToMaxLength with a limit of 4.
    /// </summary>
    protected string GetBusinessNameControl(string name)
    {
      return Utilities.TrimToMaxLength(FormatBusinessNameLine1Type(name), 4);
    }

    /// <summary>
    /// Any other value, null included, falls to the default and gives "UNKNOWN".
    /// </summary>
    protected string ConvertTinTypeToTinTypeCd(string tinType)
    {
      switch (tinType)
      {
        case "2": return "INDIVIDUAL_TIN";
        case "1": return "BUSINESS_TIN";
        default: return "UNKNOWN";
      }
    }

    protected string FormatTinType(string value)
    {
      // Delegates to Utilities.UnformatTin.
      return Utilities.UnformatTin(value);
    }

    /// <summary>
    /// Date only, with no time or offset; null gives null.
    /// </summary>
    protected string FormatDateNoTimeZoneType(DateTime? value) => value?.ToString("yyyy-MM-dd");

    /// <summary>
    /// Two decimal places, so 12.5 gives "12.50". The decimal separator follows the current
    /// culture, and null gives null.
    /// </summary>
    protected string FormatAmountType(decimal? amount)
    {
      return amount?.ToString("0.00");
    }
  }
}
