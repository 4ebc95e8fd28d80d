/*
 * Builds one XML transmission in a shared XDocument through per-payer and per-payee hooks. OnPayer
 * opens a submission group with its header and picks the totals group names. OnPayee appends one
 * form detail per payee and counts it. OnAfterPayer writes the totals and resets the per-payer
 * state. OnAfterLastPayer fills the manifest counts and saves the whole document to the writer.
 * These hooks share currentIRSubmissionGrpElement, the totals objects and the counters, so each
 * payer's OnPayer must run before its OnPayee and OnAfterPayer calls. The helpers below normalize
 * whitespace, filter characters and cut values to the lengths each XML field allows.
 */
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2025 : EFileIrisA2A
    {
        /// <summary>
        /// Opens the submission group for one payer. In extension mode it builds a form 8809
        /// request. Otherwise it builds an IRSubmission3Grp for 1042S or an IRSubmission1Grp for
        /// any other form, then chooses the totals group names. The issuer count rises once per
        /// call. The recipient count restarts at zero so that OnPayee counts only this payer's
        /// forms.
        /// </summary>
        protected override void OnPayer(StreamWriter writer, Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            totalIssuerFormCnt++;
            currentRecipientFormCnt = 0;
            if (eFileRequest.Extension)
            {
                // The id is the number of extension groups already in the document plus one. With
                // two earlier IRSubmission2Grp elements, this payer gets "3". It is computed
                // before the new group is created so that the new group does not count itself.
                var submissionId = (xDocument.Root.Descendants(defaultNamespace + "IRSubmission2Grp").Count() + 1).ToString();
                currentIRSubmissionGrpElement = xDocument.Root.CreateChildElement(defaultNamespace + "IRSubmission2Grp", false);
                var header = currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission2Header");
                // Storing the id on eFilePayer lets the caller link this payer to its submission
                // in the transmission.
                eFilePayer.InterfaceId = submissionId;
                header.SetChildElementValue(defaultNamespace + "SubmissionId", submissionId, false);
                header.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
                // Extension requests always name form 8809, electronic rather than paper
                // submission, and the 1099 form family. These values are fixed and do not depend
                // on the payer.
                header.SetChildElementValue(defaultNamespace + "FormTypeCd", "8809", false);
                var formDetail = header.CreateChildElement(defaultNamespace + "Form8809Detail");
                CreateIssuerDetailElement(formDetail, payer);
                CreateContactPersonInformationGrpElement(formDetail, payer);
                formDetail.SetChildElementValue(defaultNamespace + "IRElectronicSubmissionInd", "1", false);
                formDetail.SetChildElementValue(defaultNamespace + "IRPaperSubmissionInd", "0", false);
                formDetail.SetChildElementValue(defaultNamespace + "ApplicableFormTypeCd", "1099", false);
            }
            else
            {
                // Unlike the extension branch, this counts every descendant element under the
                // root, not only submission groups. The id therefore grows with all elements that
                // the manifest and earlier payers' groups and details have added.
                var submissionId = (xDocument.Root.Descendants().Count() + 1).ToString();
                eFilePayer.InterfaceId = submissionId;

                // 1042S uses the IRSubmission3 structure with parent form 1042T. Every other
                // supported type uses IRSubmission1 with parent form 1096.
                if (payer.FileType == "1042S")
                {
                    currentIRSubmissionGrpElement = xDocument.Root.CreateChildElement(defaultNamespace + "IRSubmission3Grp", false);
                    var header = currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission3Header");
                    header.SetChildElementValue(defaultNamespace + "SubmissionId", submissionId, false);
                    // An empty original id is written in both branches.
                    header.SetChildElementValue(defaultNamespace + "OriginalUniqueSubmissionId", "", false);
                    header.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
                    // Chapter 3 takes precedence. A payer flagged "Y" for both chapters gets "3",
                    // and a payer flagged for neither gets an empty code.
                    header.SetChildElementValue(defaultNamespace + "ChapterTypeCd",
                        payer.WHAgentChapter3 == "Y" ? "3" :
                        payer.WHAgentChapter4 == "Y" ? "4" :
                        string.Empty, false);
                    header.SetChildElementValue(defaultNamespace + "FinalReturnInd", ConvertBoolToDigitBool(false), false);
                    header.SetChildElementValue(defaultNamespace + "ProRataBasisInd", ConvertBoolToDigitBool(false), false);
                    // A zero is written here as a placeholder. OnAfterPayer writes the counted
                    // value later through a CreateChildElement call for the same header name, once
                    // all payees have been seen.
                    header.SetChildElementValue(defaultNamespace + "TotalReportedRcpntFormCnt", "0", false);
                    header.SetChildElementValue(defaultNamespace + "SubsqYrWithholdingPrtshpIntInd", ConvertBoolToDigitBool(false), false);
                    header.SetChildElementValue(defaultNamespace + "QIOrWPOrWTRevisingReportingInd", ConvertBoolToDigitBool(false), false);
                    // ConvertFileTypeToFormTypeCd throws for any type it does not list. An
                    // unsupported type therefore fails here, before the totals switch below is
                    // reached.
                    header.SetChildElementValue(defaultNamespace + "FormTypeCd", ConvertFileTypeToFormTypeCd(payer.FileType), false);
                    header.SetChildElementValue(defaultNamespace + "ParentFormTypeCd", "1042T", false);
                    // Call order sets element order. Here the issuer and contact groups follow the
                    // flag elements, while the IRSubmission1 branch places them before FormTypeCd.
                    Create1042TIssuerDetailElement(header, payer);
                    CreateContactPersonInformationGrpElement(header, payer);
                }
                else
                {
                    currentIRSubmissionGrpElement = xDocument.Root.CreateChildElement(defaultNamespace + "IRSubmission1Grp", false);
                    var header = currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission1Header");
                    header.SetChildElementValue(defaultNamespace + "SubmissionId", submissionId, false);
                    header.SetChildElementValue(defaultNamespace + "OriginalUniqueSubmissionId", "", false);
                    header.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
                    CreateIssuerDetailElement(header, payer);
                    CreateContactPersonInformationGrpElement(header, payer);
                    header.SetChildElementValue(defaultNamespace + "FormTypeCd", ConvertFileTypeToFormTypeCd(payer.FileType), false);
                    header.SetChildElementValue(defaultNamespace + "ParentFormTypeCd", "1096", false);
                    // The combined federal/state election is "1" only when the payer's
                    // FedStateFiling is exactly "Y" and at least one payee passes
                    // PayeeHasCFSState. With no payees, Any is false and the value is "0".
                    header.SetChildElementValue(defaultNamespace + "CFSFElectionInd", ConvertBoolToDigitBool(payer.FedStateFiling == "Y" && payees.Any(p => PayeeHasCFSState(p))), false);
                    header.SetChildElementValue(defaultNamespace + "TotalReportedRcpntFormCnt", "0", false);
                }

                // Each totals name follows "Form" + file type + "TotalAmtGrp" or
                // "TotalByStateGrp". For example, "1099NEC" gives Form1099NECTotalAmtGrp. This
                // case list matches the one in ConvertFileTypeToFormTypeCd, so a new form type
                // must be added to both.
                switch (payer.FileType)
                {
                    case "1042S":
                        currentPayerTotals = new PayerTotals { Name = "Form1042STotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1042STotalByStateGrp" };
                        break;

                    case "1099S":
                        currentPayerTotals = new PayerTotals { Name = "Form1099STotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099STotalByStateGrp" };
                        break;

                    case "1098C":
                        currentPayerTotals = new PayerTotals { Name = "Form1098CTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1098CTotalByStateGrp" };
                        break;

                    case "1099C":
                        currentPayerTotals = new PayerTotals { Name = "Form1099CTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099CTotalByStateGrp" };
                        break;

                    case "1098E":
                        currentPayerTotals = new PayerTotals { Name = "Form1098ETotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1098ETotalByStateGrp" };
                        break;

                    case "1098F":
                        currentPayerTotals = new PayerTotals { Name = "Form1098FTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1098FTotalByStateGrp" };
                        break;

                    case "1098Q":
                        currentPayerTotals = new PayerTotals { Name = "Form1098QTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1098QTotalByStateGrp" };
                        break;

                    case "1099Q":
                        currentPayerTotals = new PayerTotals { Name = "Form1099QTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099QTotalByStateGrp" };
                        break;

                    case "1098T":
                        currentPayerTotals = new PayerTotals { Name = "Form1098TTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1098TTotalByStateGrp" };
                        break;

                    case "1099A":
                        currentPayerTotals = new PayerTotals { Name = "Form1099ATotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099ATotalByStateGrp" };
                        break;

                    case "1099B":
                        currentPayerTotals = new PayerTotals { Name = "Form1099BTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099BTotalByStateGrp" };
                        break;

                    case "1099G":
                        currentPayerTotals = new PayerTotals { Name = "Form1099GTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099GTotalByStateGrp" };
                        break;

                    case "1099K":
                        currentPayerTotals = new PayerTotals { Name = "Form1099KTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099KTotalByStateGrp" };
                        break;

                    case "1099R":
                        currentPayerTotals = new PayerTotals { Name = "Form1099RTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099RTotalByStateGrp" };
                        break;

                    case "1097BTC":
                        currentPayerTotals = new PayerTotals { Name = "Form1097BTCTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1097BTCTotalByStateGrp" };
                        break;

                    case "1099CAP":
                        currentPayerTotals = new PayerTotals { Name = "Form1099CAPTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099CAPTotalByStateGrp" };
                        break;

                    case "1099DIV":
                        currentPayerTotals = new PayerTotals { Name = "Form1099DIVTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099DIVTotalByStateGrp" };
                        break;

                    case "1099INT":
                        currentPayerTotals = new PayerTotals { Name = "Form1099INTTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099INTTotalByStateGrp" };
                        break;

                    case "1099LTC":
                        currentPayerTotals = new PayerTotals { Name = "Form1099LTCTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099LTCTotalByStateGrp" };
                        break;

                    case "1099NEC":
                        currentPayerTotals = new PayerTotals { Name = "Form1099NECTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099NECTotalByStateGrp" };
                        break;

                    case "1099OID":
                        currentPayerTotals = new PayerTotals { Name = "Form1099OIDTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099OIDTotalByStateGrp" };
                        break;

                    case "5498ESA":
                        currentPayerTotals = new PayerTotals { Name = "Form5498ESATotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form5498ESATotalByStateGrp" };
                        break;

                    case "1098":
                        currentPayerTotals = new PayerTotals { Name = "Form1098TotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1098TotalByStateGrp" };
                        break;

                    case "3921":
                        currentPayerTotals = new PayerTotals { Name = "Form3921TotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form3921TotalByStateGrp" };
                        break;

                    case "3922":
                        currentPayerTotals = new PayerTotals { Name = "Form3922TotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form3922TotalByStateGrp" };
                        break;

                    case "5498":
                        currentPayerTotals = new PayerTotals { Name = "Form5498TotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form5498TotalByStateGrp" };
                        break;

                    case "1099LS":
                        currentPayerTotals = new PayerTotals { Name = "Form1099LSTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099LSTotalByStateGrp" };
                        break;

                    case "1099SA":
                        currentPayerTotals = new PayerTotals { Name = "Form1099SATotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099SATotalByStateGrp" };
                        break;

                    case "5498SA":
                        currentPayerTotals = new PayerTotals { Name = "Form5498SATotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form5498SATotalByStateGrp" };
                        break;

                    case "1099SB":
                        currentPayerTotals = new PayerTotals { Name = "Form1099SBTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099SBTotalByStateGrp" };
                        break;

                    case "1099MISC":
                        currentPayerTotals = new PayerTotals { Name = "Form1099MISCTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099MISCTotalByStateGrp" };
                        break;

                    case "1099PATR":
                        currentPayerTotals = new PayerTotals { Name = "Form1099PATRTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "Form1099PATRTotalByStateGrp" };
                        break;

                    case "W2G":
                        currentPayerTotals = new PayerTotals { Name = "FormW2GTotalAmtGrp" };
                        currentPayerStateTotals = new PayerStateTotals { Name = "FormW2GTotalByStateGrp" };
                        break;

                    default:
                        throw new Exception("Unsupported file type");
                }
            }
        }
        /// <summary>
        /// Nothing is written before the payer, because the group is opened in OnPayer.
        /// </summary>
        protected override void OnBeforePayer(StreamWriter writer, Payer payer)
        {
        }

        protected override void OnBeforeFirstPayee(StreamWriter writer, Payer payer)
        {
        }

        /// <summary>
        /// Extension mode writes no payee details and leaves the recipient count at zero.
        /// </summary>
        protected override void OnPayee(StreamWriter writer, Payee payee)
        {
            if (!eFileRequest.Extension)
            {
                // A 1042S detail goes straight into the IRSubmission3Grp. Every other payee gets
                // its own new IRSubmission1Detail wrapper, so ten payees produce ten wrappers.
                if (payee is Payee1042S)
                {
                    CreateFormDetailElement(currentIRSubmissionGrpElement, payee);
                }
                else
                {
                    CreateFormDetailElement(currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission1Detail", false), payee);
                }
                // This count per payee becomes TotalReportedRcpntFormCnt in OnAfterPayer.
                currentRecipientFormCnt++;
            }
        }

        protected override void OnBeforePayee(StreamWriter writer, Payee payee)
        {
        }

        protected override void OnAfterLastPayee(StreamWriter writer, Payer payer)
        {
        }

        /// <summary>
        /// Writes the payer's totals after its last payee, using the names chosen in OnPayer and
        /// the amounts gathered in currentPayerTotals. It then clears the per-payer state. In
        /// extension mode no totals are written, but the counters are still rolled up.
        /// </summary>
        protected override void OnAfterPayer(StreamWriter writer, Payer payer)
        {
            if (!eFileRequest.Extension)
            {
                if (payer.FileType == "1042S")
                {
                    var submissionTotal = currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission3Header");
                    // Amounts are written in the dictionary's enumeration order, each with two
                    // decimal places.
                    var payerTotalCurrentDetail = submissionTotal.CreateChildElement(defaultNamespace + currentPayerTotals.Name);
                    foreach (var amountField in currentPayerTotals.Amounts)
                    {
                        payerTotalCurrentDetail.SetChildElementValue(defaultNamespace + amountField.Key, FormatUSDecimalAmountNNType(amountField.Value), false);
                    }
                    submissionTotal.SetChildElementValue(defaultNamespace + "TotalReportedRcpntFormCnt", FormatTotalNumberNonNegativeType(currentRecipientFormCnt), false);
                    // The state totals are null-checked here, but the payer totals just above are
                    // used without a check. In non-extension mode OnPayer sets both or throws.
                    if (currentPayerStateTotals != null)
                    {
                        foreach (var state in currentPayerStateTotals.States)
                        {
                            var payerStateTotalDetail = submissionTotal.CreateChildElement(defaultNamespace + currentPayerStateTotals.Name, false);
                            payerStateTotalDetail.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(state.Key), false);
                            foreach (var amountField in state.Value)
                            {
                                // The state dictionaries keep the form count next to the money
                                // amounts as decimal values. Casting to int? drops any fraction,
                                // so 3.0 becomes "3", and the count is written without decimals.
                                if (amountField.Key == "TotalReportedRcpntFormCnt")
                                    payerStateTotalDetail.SetChildElementValue(defaultNamespace + amountField.Key, FormatTotalNumberNonNegativeType((int?)amountField.Value), false);
                                else
                                    payerStateTotalDetail.SetChildElementValue(defaultNamespace + amountField.Key, FormatUSDecimalAmountNNType(amountField.Value), false);
                            }
                        }
                    }
                }
                else
                {
                    // The count goes on the header first. Then an IRSubmission1FormTotals wrapper
                    // holds the amount group and one group per state.
                    var submission = currentIRSubmissionGrpElement.CreateChildElement(defaultNamespace + "IRSubmission1Header");
                    submission.SetChildElementValue(defaultNamespace + "TotalReportedRcpntFormCnt", FormatTotalNumberNonNegativeType(currentRecipientFormCnt), false);

                    var formTotals = submission.CreateChildElement(defaultNamespace + "IRSubmission1FormTotals");
                    var payerTotalCurrentDetail = formTotals.CreateChildElement(defaultNamespace + currentPayerTotals.Name);
                    foreach (var amountField in currentPayerTotals.Amounts)
                    {
                        payerTotalCurrentDetail.SetChildElementValue(defaultNamespace + amountField.Key, FormatUSDecimalAmountNNType(amountField.Value), false);
                    }

                    if (currentPayerStateTotals != null)
                    {
                        foreach (var state in currentPayerStateTotals.States)
                        {
                            // Each state gets its own totals group, holding the state code and
                            // that state's amounts. Two states with amounts produce two groups.
                            var payerStateTotalDetail = formTotals.CreateChildElement(defaultNamespace + currentPayerStateTotals.Name, false);
                            payerStateTotalDetail.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(state.Key), false);
                            foreach (var amountField in state.Value)
                            {
                                if (amountField.Key == "TotalReportedRcpntFormCnt")
                                    payerStateTotalDetail.SetChildElementValue(defaultNamespace + amountField.Key, FormatTotalNumberNonNegativeType((int?)amountField.Value), false);
                                else
                                    payerStateTotalDetail.SetChildElementValue(defaultNamespace + amountField.Key, FormatUSDecimalAmountNNType(amountField.Value), false);
                            }
                        }
                    }
                }
            }

            // Clearing these stops a later payer from writing this payer's totals. Adding to the
            // running total gives the manifest count: payers with 3 and 5 payees add up to 8.
            currentPayerTotals = null;
            currentPayerStateTotals = null;
            totalRecipientFormCnt += currentRecipientFormCnt;
            currentRecipientFormCnt = 0;
        }

        /// <summary>
        /// Completes the transmission. The first IRTransmissionManifest anywhere under the root
        /// receives the final issuer and recipient counts. First throws if no manifest exists.
        /// Nothing reaches the writer before the Save here, so the whole document is output in one
        /// pass at the end.
        /// </summary>
        protected override void OnAfterLastPayer(StreamWriter writer)
        {
            var manifest = xDocument.Root.Descendants(defaultNamespace + "IRTransmissionManifest").First();
            manifest.SetChildElementValue(defaultNamespace + "TotalIssuerFormCnt", FormatTotalNumberNonNegativeType(totalIssuerFormCnt), false);
            manifest.SetChildElementValue(defaultNamespace + "TotalRecipientFormCnt", FormatTotalNumberNonNegativeType(totalRecipientFormCnt), false);

            xDocument.Save(writer);
        }

        /// <summary>
        /// The payer's number for the given state is whitespace-normalized and cut to at most 25
        /// characters.
        /// </summary>
        private string GetStateIdNum(Payer payer, string state)
        {
            return FormatTextType(payer.GetStateNumber(state), 25);
        }

        /// <summary>
        /// Every listed type maps to itself. The switch only rejects types that are not listed. A
        /// null or unknown type throws, with the type text placed in the message.
        /// </summary>
        protected string ConvertFileTypeToFormTypeCd(string fileType)
        {
            switch(fileType)
            {
                case "1042S":
                case "1099S":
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
            };
        }

        /// <summary>
        /// Takes the last name through the person last-name rules and passes it to
        /// Utilities.TrimToMaxLength with 4. For example, "O'Brien-Smith" first becomes
        /// "OBrien-Smith", because the apostrophe is removed.
        /// </summary>
        protected string GetPersonNameControl(string name)
        {
            return Utilities.TrimToMaxLength(FormatPersonLastNameType(name), 4);
        }

        protected string GetBusinessNameControl(string name)
        {
            return Utilities.TrimToMaxLength(FormatBusinessNameLine1Type(name), 4);
        }

        protected string ConvertBoolToDigitBool(bool value)
        {
            return value ? "1" : "0";
        }

        /// <summary>
        /// Only an exact uppercase "Y" gives "1". Values such as "y", "N", "" or null all give "0".
        /// </summary>
        protected string ConvertYesNoToDigitBool(string value)
        {
            return value == "Y" ? "1" : "0";
        }

        /// <summary>
        /// Only the codes "2" and "1" are recognized. Anything else, including null, maps to
        /// "UNKNOWN".
        /// </summary>
        protected string ConvertTinTypetoTinTypeCd(string tinType)
        {
            switch (tinType)
            {
                case "2": return "INDIVIDUAL_TIN";
                case "1": return "BUSINESS_TIN";
                default: return "UNKNOWN";
            };
        }


        /// <summary>
        /// Null and empty strings are returned unchanged. Otherwise each whitespaceRegEx match
        /// becomes one space and the ends are trimmed.
        /// </summary>
        private static string NormalizeWhitespace(string value)
        {
            return string.IsNullOrEmpty(value)
                ? value
                : whitespaceRegEx.Replace(value, " ").Trim();
        }

        /// <summary>
        /// Formats with exactly two decimals, so 12.5 gives "12.50". A null amount stays null and
        /// the element value is left unset.
        /// </summary>
        protected string FormatUSDecimalAmountType(decimal? amount)
        {
            return amount == null ? null : string.Format("{0:0.00}", amount);
        }

        /// <summary>
        /// Produces the same output as FormatUSDecimalAmountType. Both the totals and the state
        /// amounts in OnAfterPayer use this one.
        /// </summary>
        protected string FormatUSDecimalAmountNNType(decimal? amount)
        {
            return amount == null ? null : string.Format("{0:0.00}", amount);
        }

        /// <summary>
        /// Math.Round with no mode rounds halves to even, so 2.5 gives "2" and 3.5 gives "4". The
        /// digits are then passed to Utilities.TrimToMaxLength with 15.
        /// </summary>
        protected string FormatUSAmountNNType(decimal? amount)
        {
            return amount == null ? null : Utilities.TrimToMaxLength(Math.Round(amount.Value).ToString(), 15);
        }

        /// <summary>
        /// Takes a percentage and returns a fraction with up to four decimals. For example, 12.5
        /// gives "0.125" and 37 gives "0.37". A value of 100 or more returns null, as does null or
        /// NaN, because !(amount &lt; 100) is true for them.
        /// </summary>
        protected string FormatSmallRatioType(double? amount)
        {
            return amount == null || !(amount < 100) ? null : string.Format("{0:0.####}", amount / 100);
        }

        /// <summary>
        /// The value must parse as an int. Text that is not a number, or is out of int range, gives
        /// null. Leading zeros are lost, so "007" gives "7".
        /// </summary>
        protected string FormatIntegerNNType(string value, int maxLength)
        {
            return int.TryParse(value, out var intValue) ? Utilities.TrimToMaxLength(intValue.ToString(), maxLength) : null;
        }

        /// <summary>
        /// Text that fails int parsing, such as "12a", gives null. Valid text goes through the int?
        /// overload.
        /// </summary>
        protected string FormatTotalNumberNonNegativeType(string value)
        {
            return int.TryParse(value, out var intValue) ? FormatTotalNumberNonNegativeType(intValue) : null;
        }

        /// <summary>
        /// Writes the number as text, limited to 10 characters by TrimToMaxLength.
        /// </summary>
        protected string FormatTotalNumberNonNegativeType(int? value)
        {
            return value == null ? null : Utilities.TrimToMaxLength(value.ToString(), 10);
        }

        /// <summary>
        /// An address of 75 or more characters returns null instead of being cut. Shorter values
        /// are whitespace-normalized. Null passes through, because null &gt;= 75 is false and
        /// FormatTextType returns null.
        /// </summary>
        protected string FormatEmailAddressType(string value)
        {
            return value?.Length >= 75 ? null : FormatTextType(value, 75);
        }

        /// <summary>
        /// Normalizes whitespace before measuring the length, then trims the end after cutting, so
        /// the result can be shorter than maxLength. For example, "Main  Street" with a limit of 5
        /// becomes "Main S", is cut to "Main ", and ends as "Main".
        /// </summary>
        protected string FormatTextType(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;

            value = NormalizeWhitespace(value);
            if (value.Length > maxLength)
            {
                value = value.Substring(0, maxLength).TrimEnd();
            }
            return value;
        }

        /// <summary>
        /// Every character that is not a letter or digit is removed, including spaces and hyphens.
        /// So "AB-12 34" becomes "AB1234" before the length cut.
        /// </summary>
        protected string FormatAlphaNumericType(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;

            value = new string(value.Where(c => char.IsLetterOrDigit(c)).ToArray());
            value = NormalizeWhitespace(value);
            if (value.Length > maxLength)
            {
                value = value.Substring(0, maxLength).TrimEnd();
            }
            return value;
        }

        protected string FormatNameTextType(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            // Keeps letters, digits, spaces and the characters # - ( ) & ' in a name. For example,
            // "Smith & Co., Inc." becomes "Smith & Co Inc". Whitespace collapsing runs after the
            // filter, so spaces left beside removed characters are merged.
            value = new string(value.Where(c =>
                (char.IsLetterOrDigit(c) || c == ' ' || c == '#' || c == '-' || c == '(' || c == ')' || c == '&' || c == '\'')
                ).ToArray());
            value = NormalizeWhitespace(value);
            if (value.Length > 75)
            {
                value = value.Substring(0, 75).TrimEnd();
            }
            return value;
        }

        protected string FormatPersonNameType(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            // Full person names keep letters, spaces, hyphens and apostrophes, limited to 35
            // characters. Digits are removed, so "Ann 2nd" becomes "Ann nd".
            value = new string(value.Where(c => (char.IsLetter(c) || c == ' ' || c == '-' || c == '\'')).ToArray());
            value = NormalizeWhitespace(value);
            if (value.Length > 35)
            {
                value = value.Substring(0, 35).TrimEnd();
            }
            return value;
        }

        protected string FormatPersonFirstNameType(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            // First names drop apostrophes as well as digits and are limited to 20 characters. The
            // middle and last name formatters below use the same filter and limit.
            value = new string(value.Where(c => (char.IsLetter(c) || c == ' ' || c == '-')).ToArray());
            value = NormalizeWhitespace(value);
            if (value.Length > 20)
            {
                value = value.Substring(0, 20).TrimEnd();
            }
            return value;
        }

        protected string FormatPersonMiddleNameType(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            value = new string(value.Where(c => (char.IsLetter(c) || c == ' ' || c == '-')).ToArray());
            value = NormalizeWhitespace(value);
            if (value.Length > 20)
            {
                value = value.Substring(0, 20).TrimEnd();
            }
            return value;
        }

        protected string FormatPersonLastNameType(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            // Because apostrophes are removed here, name controls built from last names never
            // contain one.
            value = new string(value.Where(c => (char.IsLetter(c) || c == ' ' || c == '-')).ToArray());
            value = NormalizeWhitespace(value);
            if (value.Length > 20)
            {
                value = value.Substring(0, 20).TrimEnd();
            }
            return value;
        }
    }
}
