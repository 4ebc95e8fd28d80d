using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Ext = QuaveNix.EFile.Ext;

namespace QuaveNix.EFile
{
public partial class EFileIrisA2A_2024 : EFileIrisA2A_2025
{
// Schema Chapter 3: https://www.irs.gov/pub/int/a2a/rt/doc/iris-a2a-schema-2024-schemas-schem.zip
protected XElement CreateFormW2GDetailElement(XElement irSubmissionDetailElement, PayeeW2G payee)
{
    // Each call adds one FormW2GDetail under the given submission detail. The amount helpers below
    // return null for a null amount, and the text helpers return null or empty input unchanged.
    XElement formDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "FormW2GDetail", false, true);
    formDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
    formDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString());
    // The combined federal/state election element is added only when the payer's FedStateFiling is
    // exactly "Y", and it uses only the first state field, St1. Any other value, including null,
    // skips it.
    if (payee.Payer.FedStateFiling == "Y")
    {
        CreateCFSFElectionStateElement(formDetailElement, payee.St1);
    }
    // The intended use of this data element is the issuer of the associated information return (i.e., the FIRE TCC), not the entity listed as the Payer in the information return boxes. IssuerOfficeCode(0 / 1) The remaining 2 characters are used for internal routing. The first four characters are a Office Identifier Number (OIN) assigned by the issuer; the meaning, nature, and use of the OIN would be defined by the issuer. In Bureau measures, the first character is used to indicate if the remaining characters are being used. A 1 in the first character position indicates the remaining four characters are being used. A 0 in position 1 indicates the field is not used. The four character codes are as follows:
    formDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "");

    // VoidInd and CorrectedInd dependency see page 1-8:
    // Tie rule 2: CorrectedInd and VoidInd cannot be populated for the same Form block.
    // The CorrectedInd in the parent Form block identifies whether the information return form(s) is being filed as a correction
    // to a previously submitted information return
    formDetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0");
    // CorrectedInd is "1" only for exactly "Y"; lowercase, empty or null give "0". VoidInd is
    // always "0" here, so the two are never both set on one form.
    formDetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
    // The previous-submission group is written only for corrected records and is built from
    // payee.Parent.
    if (payee.Corrected == "Y")
    {
        CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
    }

    CreateRecipientDetailElement(formDetailElement, payee);
    // FormatTextType cuts each text field to the schema maximum given here. For example, a
    // 35-character account keeps its first 30 characters, minus any trailing space left by the
    // cut.
    formDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
    formDetailElement.SetChildElementValue(defaultNamespace + "GamblingReportableWinningAmt", FormatUSDecimalAmountNNType(payee.GProceeds));
    formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinningDt", FormatDateNoTimeZoneType(payee.DateWon));
    // The wager type code is written without formatting, so payee.Wager must already hold a value
    // the schema accepts.
    formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinWagerTypeCd", payee.Wager);
    formDetailElement.SetChildElementValue(defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
    formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinningTransactionDesc", FormatTextType(payee.TransNum, 20));
    formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinningEventDesc", FormatTextType(payee.Race, 20));
    formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinFromIdntclWagersAmt", FormatUSDecimalAmountNNType(payee.IdentWager));
    formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinCashierId", FormatTextType(payee.Cashier, 20));
    formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinWindowNum", FormatTextType(payee.Window, 20));
    formDetailElement.SetChildElementValue(defaultNamespace + "RecipientFirstAdditionalIdNum", FormatTextType(payee.Id1, 40));
    formDetailElement.SetChildElementValue(defaultNamespace + "RecipientSecondAdditionalIdNum", FormatTextType(payee.Id2, 40));

    // Only the first state and local set is passed on: St1 and Local1 with their tax and winnings.
    CreateFormStateDetailElement(payee.St1, payee.StTax1, payee.StWinnings1, payee.Local1, payee.LocalTax1, payee.LocalWinnings1);

    // for 1096 Totals
    currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
    // These calls add this payee's amounts into currentPayerTotals, which OnPayer created and
    // OnAfterPayer writes out and then sets to null. OnPayer for the payer must therefore run
    // before this method.
    currentPayerTotals.AddAmount("TotalReportedAmt");
    currentPayerTotals.AddAmount("GamblingReportableWinningAmt", payee.GProceeds, true);
    currentPayerTotals.AddAmount("GamblingWinFromIdntclWagersAmt", payee.IdentWager, true);

    return formDetailElement;
}

#region Common
#region Payer
/// <summary>
/// Runs once per payer. It counts one issuer form, resets the per-payer recipient count, and opens
/// a new submission group in the shared document. For original filings it also sets the totals
/// objects that payees add to.
/// </summary>
protected override void OnPayer(StreamWriter writer, Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
{
    totalIssuerFormCnt++;
    currentRecipientFormCnt = 0;
    // Extension requests set no payer totals and add no detail element. OnBeforeFirstPayee,
    // OnPayee and OnAfterPayer check the same flag and skip their form work for them.
    if(eFileRequest.Extension)
    {
        // The id is the number of IRSubmission2Grp elements already in the document plus one,
        // counted before the new group is added. The first payer gets "1" and the second gets "2";
        // adding the group first would shift every id up by one.
        string submissionId = (xDocument.Root.Descendants(defaultNamespace + "IRSubmission2Grp").Count() + 1).ToString();
        currentIRSubmissionGrpElement = xDocument.Root.CreateChildElement(defaultNamespace + "IRSubmission2Grp", false, true);
        XElement irSubmission2HeaderElement = currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission2Header", true, true);
        // The same id is stored on eFilePayer.InterfaceId, which ties the payer record to its
        // submission.
        eFilePayer.InterfaceId = submissionId;
        irSubmission2HeaderElement.SetChildElementValue(defaultNamespace + "SubmissionId", submissionId);
        irSubmission2HeaderElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
        irSubmission2HeaderElement.SetChildElementValue(defaultNamespace + "FormTypeCd", "8809"); 
        XElement form8809DetailElement = irSubmission2HeaderElement.CreateChildElement(defaultNamespace + "Form8809Detail", true, true);
        CreateIssuerDetailElement(form8809DetailElement, payer);
        CreateContactPersonInformationGrpElement(form8809DetailElement, payer);
        form8809DetailElement.SetChildElementValue(defaultNamespace + "IRElectronicSubmissionInd", "1");
        form8809DetailElement.SetChildElementValue(defaultNamespace + "IRPaperSubmissionInd", "0");
        // ApplicableFormTypeCd: Use 1099 for all (including W-2G) future extension submissions
        form8809DetailElement.SetChildElementValue(defaultNamespace + "ApplicableFormTypeCd", "1099"); // 1099 is appropriate for W2G
    }
    else
    {
        // Same numbering as in the extension branch, but over IRSubmission1Grp elements: the id is
        // counted before the group is created.
        int submissionId = xDocument.Root.Descendants(defaultNamespace + "IRSubmission1Grp").Count() + 1;
        string interfaceId = submissionId.ToString();
        eFilePayer.InterfaceId = interfaceId;
        currentIRSubmissionGrpElement = xDocument.Root.CreateChildElement(defaultNamespace + "IRSubmission1Grp", false, true);
        XElement irSubmissionHeaderElement = currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission1Header", true, true);
        irSubmissionHeaderElement.SetChildElementValue(defaultNamespace + "SubmissionId", interfaceId);
        irSubmissionHeaderElement.SetChildElementValue(defaultNamespace + "OriginalUniqueSubmissionId", "");
        irSubmissionHeaderElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
        CreateIssuerDetailElement(irSubmissionHeaderElement, payer);
        CreateContactPersonInformationGrpElement(irSubmissionHeaderElement, payer);
        // ConvertFileTypeToFormTypeCd throws for any file type outside its list, before the totals
        // switch below is reached.
        irSubmissionHeaderElement.SetChildElementValue(defaultNamespace + "FormTypeCd", ConvertFileTypeToFormTypeCd(payer.FileType));
        irSubmissionHeaderElement.SetChildElementValue(defaultNamespace + "ParentFormTypeCd", "1096");
        // CFSFElectionInd is "1" only when the payer chose "Y" and at least one payee passes
        // PayeeHasCFSState. With no payees, Any returns false and the value is "0".
        irSubmissionHeaderElement.SetChildElementValue(defaultNamespace + "CFSFElectionInd", ConvertBoolToDigitBool(payer.FedStateFiling == "Y" && payees.Any(p => PayeeHasCFSState(p))));
        // Written as "0" because no forms have been counted yet. OnAfterPayer sets the counted
        // value after the last payee.
        irSubmissionHeaderElement.SetChildElementValue(defaultNamespace + "TotalReportedRcpntFormCnt", "0");
        // Each file type maps to two group names of the form Form{type}TotalAmtGrp and
        // Form{type}TotalByStateGrp; for example, "W2G" gives FormW2GTotalAmtGrp and
        // FormW2GTotalByStateGrp. The case list matches the one in ConvertFileTypeToFormTypeCd, so
        // a type added to one must be added to the other.
        switch (payer.FileType)
        {
            case "1097BTC":
                currentPayerTotals = new PayerTotals() { Name = "Form1097BTCTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1097BTCTotalByStateGrp" };
                break;
            case "1099CAP":
                currentPayerTotals = new PayerTotals() { Name = "Form1099CAPTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099CAPTotalByStateGrp" };
                break;
            case "1099DIV":
                currentPayerTotals = new PayerTotals() { Name = "Form1099DIVTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099DIVTotalByStateGrp" };
                break;
            case "1099INT":
                currentPayerTotals = new PayerTotals() { Name = "Form1099INTTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099INTTotalByStateGrp" };
                break;
            case "1099LTC":
                currentPayerTotals = new PayerTotals() { Name = "Form1099LTCTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099LTCTotalByStateGrp" };
                break;
            case "1099NEC":
                currentPayerTotals = new PayerTotals() { Name = "Form1099NECTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099NECTotalByStateGrp" };
                break;
            case "1099OID":
                currentPayerTotals = new PayerTotals() { Name = "Form1099OIDTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099OIDTotalByStateGrp" };
                break;
            case "5498ESA":
                currentPayerTotals = new PayerTotals() { Name = "Form5498ESATotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form5498ESATotalByStateGrp" };
                break;

            case "1098":
                currentPayerTotals = new PayerTotals() { Name = "Form1098TotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1098TotalByStateGrp" };
                break;

            case "3921":
                currentPayerTotals = new PayerTotals() { Name = "Form3921TotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form3921TotalByStateGrp" };
                break;
            case "3922":
                currentPayerTotals = new PayerTotals() { Name = "Form3922TotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form3922TotalByStateGrp" };
                break;

            case "5498":
                currentPayerTotals = new PayerTotals() { Name = "Form5498TotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form5498TotalByStateGrp" };
                break;

            case "1098C":
                currentPayerTotals = new PayerTotals() { Name = "Form1098CTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1098CTotalByStateGrp" };
                break;
            case "1099C":
                currentPayerTotals = new PayerTotals() { Name = "Form1099CTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099CTotalByStateGrp" };
                break;
            case "1098E":
                currentPayerTotals = new PayerTotals() { Name = "Form1098ETotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1098ETotalByStateGrp" };
                break;
            case "1098F":
                currentPayerTotals = new PayerTotals() { Name = "Form1098FTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1098FTotalByStateGrp" };
                break;
            case "1098Q":
                currentPayerTotals = new PayerTotals() { Name = "Form1098QTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1098QTotalByStateGrp" };
                break;
            case "1099Q":
                currentPayerTotals = new PayerTotals() { Name = "Form1099QTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099QTotalByStateGrp" };
                break;
            case "1098T":
                currentPayerTotals = new PayerTotals() { Name = "Form1098TTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1098TTotalByStateGrp" };
                break;
            case "1099A":
                currentPayerTotals = new PayerTotals() { Name = "Form1099ATotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099ATotalByStateGrp" };
                break;
            case "1099B":
                currentPayerTotals = new PayerTotals() { Name = "Form1099BTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099BTotalByStateGrp" };
                break;
            case "1099G":
                currentPayerTotals = new PayerTotals() { Name = "Form1099GTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099GTotalByStateGrp" };
                break;
            case "1099K":
                currentPayerTotals = new PayerTotals() { Name = "Form1099KTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099KTotalByStateGrp" };
                break;
            case "1099R":
                currentPayerTotals = new PayerTotals() { Name = "Form1099RTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099RTotalByStateGrp" };
                break;
            case "1099S":
                currentPayerTotals = new PayerTotals() { Name = "Form1099STotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099STotalByStateGrp" };
                break;
            case "1099LS":
                currentPayerTotals = new PayerTotals() { Name = "Form1099LSTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099LSTotalByStateGrp" };
                break;
            case "1099SA":
                currentPayerTotals = new PayerTotals() { Name = "Form1099SATotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099SATotalByStateGrp" };
                break;
            case "5498SA":
                currentPayerTotals = new PayerTotals() { Name = "Form5498SATotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form5498SATotalByStateGrp" };
                break;
            case "1099SB":
                currentPayerTotals = new PayerTotals() { Name = "Form1099SBTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099SBTotalByStateGrp" };
                break;

            case "1099MISC":
                currentPayerTotals = new PayerTotals() { Name = "Form1099MISCTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099MISCTotalByStateGrp" };
                break;

            case "1099PATR":
                currentPayerTotals = new PayerTotals() { Name = "Form1099PATRTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "Form1099PATRTotalByStateGrp" };
                break;

            case "W2G":
                currentPayerTotals = new PayerTotals() { Name = "FormW2GTotalAmtGrp" };
                currentPayerStateTotals = new PayerStateTotals() { Name = "FormW2GTotalByStateGrp" };
                break;

            default: throw new Exception("Unsupported file type");
        }
    }
}

/// <summary>
/// Nothing happens before a payer; the submission group is opened in OnPayer.
/// </summary>
protected override void OnBeforePayer(StreamWriter writer, Payer payer)
{
}
#endregion
#region Payee
/// <summary>
/// An original filing gets one IRSubmission1Detail under the current group before any payee is
/// written. Extensions carry no payee forms, so none is created for them.
/// </summary>
protected override void OnBeforeFirstPayee(StreamWriter writer, Payer payer)
{
    if(eFileRequest.Extension == false)
    {
        currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + $"IRSubmission1Detail", true, true);
    }
}

protected override void OnPayee(StreamWriter writer, Payee payee)
{
    if (eFileRequest.Extension == false)
    {
        // First() takes the detail created in OnBeforeFirstPayee and throws if it is missing, so
        // that hook must run before the first payee. Each payee adds one to the count that
        // OnAfterPayer writes.
        XElement irSubmissionDetailElement = currentIRSubmissionGrpElement.Descendants(defaultNamespace + "IRSubmission1Detail").First();
        CreateFormDetailElement(irSubmissionDetailElement, payee);
        currentRecipientFormCnt++;
    }
}

protected override void OnBeforePayee(StreamWriter writer, Payee payee) { }
#endregion

#region After Payer/Payee
protected override void OnAfterLastPayee(StreamWriter writer, Payer payer)
{
}

/// <summary>
/// Closes a payer. For original filings it writes the counted forms and the gathered totals into
/// the header. For every filing it then clears the totals and adds the payer's form count to the
/// transmission total.
/// </summary>
protected override void OnAfterPayer(StreamWriter writer, Payer payer)
{
    if (eFileRequest.Extension == false)
    {
        // CreateChildElement is called for IRSubmission1Header with the same flags as in OnPayer,
        // and the count is set on the element it returns. For example, three payees give "3".
        XElement irSubmissionHeaderElement = currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission1Header", true, true);
        irSubmissionHeaderElement.SetChildElementValue(defaultNamespace + "TotalReportedRcpntFormCnt", FormatTotalNumberNonNegativeType(currentRecipientFormCnt));

        // Detail Totals
        XElement irSubmissionTotalsElement = irSubmissionHeaderElement.CreateChildElement(defaultNamespace + "IRSubmission1FormTotals", true, true);
        // The amount group is named by OnPayer's file-type switch and gets one child per key in
        // Amounts, each written with two decimals. The keys added by the form methods must
        // therefore be schema element names.
        XElement irSubmissionTotalAmtElement = irSubmissionTotalsElement.CreateChildElement(defaultNamespace + currentPayerTotals.Name , true, true);
        foreach (KeyValuePair<string, decimal?> amount in currentPayerTotals.Amounts)
        {
            irSubmissionTotalAmtElement.SetChildElementValue(defaultNamespace + amount.Key, FormatUSDecimalAmountNNType(amount.Value));
        }

        // ByState
        if (currentPayerStateTotals != null)
        {
            // One by-state group is added for each state key, holding the state code and that
            // state's totals. The form-count key is written as a whole number and every other key
            // as an amount.
            foreach (KeyValuePair<string, Dictionary<string, decimal?>> state in currentPayerStateTotals.States)
            {
                XElement irSubmissionByStateElement = irSubmissionTotalsElement.CreateChildElement(defaultNamespace + currentPayerStateTotals.Name, false, true);
                irSubmissionByStateElement.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(state.Key));
                foreach (KeyValuePair<string, decimal?> stateTotal in state.Value)
                {
                    if (stateTotal.Key == "TotalReportedRcpntFormCnt")
                    {
                        // The decimal is turned into text and then parsed as an int; for example,
                        // 4 gives "4". A null value, or text that is not a whole number, makes the
                        // helper return null.
                        irSubmissionByStateElement.SetChildElementValue(defaultNamespace + stateTotal.Key, FormatTotalNumberNonNegativeType(stateTotal.Value.ToString()));
                    }
                    else
                    {
                        irSubmissionByStateElement.SetChildElementValue(defaultNamespace + stateTotal.Key, FormatUSDecimalAmountNNType(stateTotal.Value));
                    }
                }

            }
        }
    }
    // Because the totals are cleared here, form-detail calls for the next payer rely on its
    // OnPayer to create new totals objects.
    currentPayerTotals = null;
    currentPayerStateTotals = null;
    // For extensions currentRecipientFormCnt stays 0, so only original filings add to the
    // transmission's recipient count.
    totalRecipientFormCnt += currentRecipientFormCnt;
    currentRecipientFormCnt = 0;
}
#endregion

/// <summary>
/// Runs after all payers. It fills the counts in the first IRTransmissionManifest in the document,
/// and First() throws if there is none. It then saves the whole document to writer in one step, the
/// only place among these hooks that writes to writer.
/// </summary>
protected override void OnAfterLastPayer(StreamWriter writer)
{
    XElement irTransmissionManifestElement = xDocument.Root.Descendants(defaultNamespace + "IRTransmissionManifest").First();
    // totalIssuerFormCnt grows by one for each payer in OnPayer, whether the payer's filing is an
    // extension or not.
    irTransmissionManifestElement.SetChildElementValue(defaultNamespace + "TotalIssuerFormCnt", FormatTotalNumberNonNegativeType(totalIssuerFormCnt));
    irTransmissionManifestElement.SetChildElementValue(defaultNamespace + "TotalRecipientFormCnt", FormatTotalNumberNonNegativeType(totalRecipientFormCnt));
    xDocument.Save(writer);
}

#region Helper Member
private string GetStateIdNum(Payer payer, string state)
{
    // Looks up the payer's number for the given state and cuts it to 25 characters.
    return FormatTextType(payer.GetStateNumber(state), 25);
}

/// <summary>
/// Returns a supported file type unchanged as the FormTypeCd. Any other value, including null,
/// throws.
/// </summary>
protected string ConvertFileTypeToFormTypeCd(string fileType)
{
    switch (fileType)
    {
        case "1097BTC":
        case "1099CAP":
        case "1099DIV":
        case "1099INT":
        case "1099LTC":
        case "1099NEC":
        case "1099OID":
        case "5498ESA":
        case "1098":
        case "3921":
        case "3922":
        case "5498":
        case "1098C":
        case "1099C":
        case "1098E":
        case "1098F":
        case "1098Q":
        case "1099Q":
        case "1098T":
        case "1099A":
        case "1099B":
        case "1099G":
        case "1099K":
        case "1099R":        
        case "1099S":
        case "1099LS":
        case "1099SA":
        case "5498SA":
        case "1099SB":
        case "1099MISC":
        case "1099PATR":
        case "W2G":
            return fileType;
        default:
            throw new Exception("IRIS does not support the " + fileType + " form yet");
    }
}

protected string GetPersonNameControl(string name)
{
    // The name control is at most the first four characters of the name after
    // FormatPersonLastNameType.
    return FormatPersonLastNameType(name).TrimToMaxLength(4);
}

protected string GetBusinessNameControl(string name)
{
    // Same four-character cut, applied after FormatBusinessNameLine1Type.
    return FormatBusinessNameLine1Type(name).TrimToMaxLength(4);
}

/// <summary>
/// Maps true to "1" and false to "0", the digit form used for indicator elements.
/// </summary>
protected string ConvertBoolToDigitBool(bool value)
{
    if (value)
    {
        return "1";
    }
    return "0";
}

/// <summary>
/// Only exactly "Y" gives "1"; "y", "N", empty and null all give "0".
/// </summary>
protected string ConvertYesNoToDigitBool(string value)
{
    if (value == "Y")
    {
        return "1";
    }
    return "0";
}

/// <summary>
/// TIN type "2" maps to INDIVIDUAL_TIN and "1" to BUSINESS_TIN. Anything else, null included,
/// becomes UNKNOWN.
/// </summary>
protected string ConvertTinTypetoTinTypeCd(string tinType)
{
    switch(tinType)
    {
        case "2": return "INDIVIDUAL_TIN";
        case "1": return "BUSINESS_TIN";
        default: return "UNKNOWN";
    }
}
#endregion

#region Data Type Formatting
/// <summary>
/// Null and empty strings pass through. Otherwise each match of whitespaceRegEx is replaced by one
/// space, and both ends are trimmed.
/// </summary>
private static string NormalizeWhitespace(string value)
{
    return string.IsNullOrEmpty(value) ? value : whitespaceRegEx.Replace(value, " ").Trim();
}

/// <summary>
/// Null stays null. Other amounts are written with exactly two decimals; for example, 7 gives
/// "7.00" and 12.3 gives "12.30".
/// </summary>
protected string FormatUSDecimalAmountType(decimal? amount)
{
    if (amount == null)
    {
        return null;
    }
    return $"{amount:0.00}";
}

/// <summary>
/// Formats the same way as FormatUSDecimalAmountType and also returns null for null.
/// </summary>
protected string FormatUSDecimalAmountNNType(decimal? amount)
{
    if (amount == null) { return null; }
    return $"{amount:0.00}";
}

/// <summary>
/// Returns the parsed integer's text cut to maxLength, or null when value is null or not an int.
/// For example, "007" with maxLength 5 gives "7".
/// </summary>
protected string FormatIntegerNNType(string value, int maxLength)
{
    if (int.TryParse(value, out int number))
    {
        return number.ToString().TrimToMaxLength(maxLength);
    }
    return null;
}

/// <summary>
/// Parses the text as an int and formats it with the overload below. Null or non-integer text, such
/// as "3.5", gives null.
/// </summary>
protected string FormatTotalNumberNonNegativeType(string value)
{
    if (int.TryParse(value, out int number))
    {
        return FormatTotalNumberNonNegativeType(number); ;
    }
    return null;
}

/// <summary>
/// Null gives null. Otherwise the number's text is cut to 10 characters by TrimToMaxLength.
/// </summary>
protected string FormatTotalNumberNonNegativeType(int? value)
{
    return value?.ToString().TrimToMaxLength(10);
}

/// <summary>
/// Keeps only addresses shorter than 75 characters. For null the comparison is false, so the result
/// is null, and a 75-character address also gives null rather than being cut.
/// </summary>
protected string FormatEmailAddressType(string value)
{
    return value?.Length < 75 ? FormatTextType(value, 75) : null;
}

/// <summary>
/// Null and empty return unchanged. Otherwise whitespace is normalized and the text is cut to
/// maxLength; if the cut ends on a space, TrimEnd drops it, so "ABCD EFG" with maxLength 5 becomes
/// "ABCD".
/// </summary>
protected string FormatTextType(string value, int maxLength)
{
    if (string.IsNullOrEmpty(value))
    {
        return value;
    }
    value = NormalizeWhitespace(value);
    if (value.Length > maxLength)
    {
        value = value.Substring(0, maxLength).TrimEnd();
    }
    return value;
}

/// <summary>
/// Keeps only letters and digits, then normalizes and cuts to maxLength. For example, "12-34 AB"
/// with maxLength 4 gives "1234", and input with no letters or digits gives an empty string.
/// </summary>
protected string FormatAlphaNumericType(string value, int maxLength)
{
    if (string.IsNullOrEmpty(value))
    {
        return value;
    }
    value = new string(value.Where(c => char.IsLetterOrDigit(c)).ToArray());
    value = NormalizeWhitespace(value);
    if (value.Length > maxLength)
    {
        value = value.Substring(0, maxLength).TrimEnd();
    }
    return value;
}

/// <summary>
/// Keeps letters, digits, space and # - ( ) &amp; ', normalizes whitespace and cuts to 75
/// characters. For example, "Smith, Inc." becomes "Smith Inc".
/// </summary>
protected string FormatNameTextType(string value)
{
    if (string.IsNullOrEmpty(value))
    {
        return value;
    }
    value = new string(value.Where(c => char.IsLetterOrDigit(c) || c == ' ' || c == '#' || c == '-' || c == '(' || c == ')' || c == '&' || c == '\'').ToArray());
    value = NormalizeWhitespace(value);
    if (value.Length > 75)
    {
        value = value.Substring(0, 75).TrimEnd();
    }
    return value;
}

/// <summary>
/// Keeps letters, spaces, hyphens and apostrophes, so digits and periods drop out, and cuts to 35
/// characters. For example, "Mary-Ann O'Neil 3rd." gives "Mary-Ann O'Neil rd".
/// </summary>
protected string FormatPersonNameType(string value)
{
    if (string.IsNullOrEmpty(value))
    {
        return value;
    }
    value = new string(value.Where(c => char.IsLetter(c) || c == ' ' || c == '-' || c == '\'').ToArray());
    value = NormalizeWhitespace(value);
    if (value.Length > 35)
    {
        value = value.Substring(0, 35).TrimEnd();
    }
    return value;
}

/// <summary>
/// Like FormatPersonNameType, but apostrophes are removed too and the limit is 20 characters. For
/// example, "D'Angelo" becomes "DAngelo".
/// </summary>
protected string FormatPersonFirstNameType(string value)
{
    if (string.IsNullOrEmpty(value))
    {
        return value;
    }
    value = new string(value.Where(c => char.IsLetter(c) || c == ' ' || c == '-').ToArray());
    value = NormalizeWhitespace(value);
    if (value.Length > 20)
    {
        value = value.Substring(0, 20).TrimEnd();
    }
    return value;
}

/// <summary>
/// Uses the same character filter and 20-character limit as FormatPersonFirstNameType.
/// </summary>
protected string FormatPersonMiddleNameType(string value)
{
    if (string.IsNullOrEmpty(value))
    {
        return value;
    }
    value = new string(value.Where(c => char.IsLetter(c) || c == ' ' || c == '-').ToArray());
    value = NormalizeWhitespace(value);
    if (value.Length > 20)
    {
        value = value.Substring(0, 20).TrimEnd();
    }
    return value;
}
#endregion
#endregion
}
}
