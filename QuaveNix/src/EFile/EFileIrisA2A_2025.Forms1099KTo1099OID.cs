/*
 * Turns one payee record of a given form type (1099-K, 1099-LS, 1099-LTC, 1099-MISC, 1099-NEC or
 * 1099-OID) into that form's detail element under the submission-detail element it is given. Each
 * of the six methods first writes a common header: tax year from eFileRequest, RecordId, an empty
 * issuer office code, VoidInd "0", and the corrected flag, adding the previous-submission group
 * only for "Y". It then adds the recipient block and the form's amounts and indicators, each
 * passed through a Format or Convert helper. Some forms add up to two state groups. Last, each
 * method adds the payee's amounts into the shared currentPayerTotals, and the MISC and NEC methods
 * also into currentPayerStateTotals, so calling a method twice for one payee counts its amounts
 * twice.
 */
using QuaveNix.Data;
using System.Xml.Linq;
using Ext = QuaveNix.EFile.Ext;
using Utilities = QuaveNix.Utilities;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2025 : EFileIrisA2A
    {
        //
        // methods
        //

        protected XElement CreateForm1099KDetailElement(XElement irSubmissionDetailElement, Payee1099K payee)
        {

            // Returns the merchant category code as exactly four digits, or null when it can't be
            // one. For example "742" becomes "0742" and "5411" stays "5411", while "0", "-5",
            // "10000", "abc" and null all give null.
            string FormatMerchantCategoryCd(string value)
            {
                // int.TryParse returns false for null or non-numeric text, so those inputs fall
                // through to the final null without throwing.
                if (int.TryParse(value, out int num))
                {
                    // The range 1 to 9999 means the "0000" format never needs more than four
                    // digits, so no code is ever cut short or written longer than four characters.
                    if (num > 0 && num <= 9999)
                    {
                        return num.ToString("0000");
                    }

                    return null;
                }

                return null;
            }

            // create Form1099KDetail element

            var form1099KDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form1099KDetail", false, true);

            // The tax year comes from the request, not from the payee, so every detail element in
            // one run carries the same year.
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            // The issuer office code is always written as an empty string for this form and for
            // each of the other forms below.
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "");
            // Combined federal/state election groups depend only on the payer's FedStateFiling
            // flag, which must be exactly "Y". Both state slots are passed whether or not they are
            // filled in.
            if (payee.Payer.FedStateFiling == "Y")
            {
                CreateCFSFElectionStateElement(form1099KDetailElement, payee.St1);
                CreateCFSFElectionStateElement(form1099KDetailElement, payee.St2);
            }
            // VoidInd is hard-coded to "0". CorrectedInd comes from the payee's own Corrected
            // value.
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0");
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            // The previous-submission group is built from payee.Parent and only when Corrected is
            // exactly "Y". Other values, including "y", skip it, although CorrectedInd is still
            // set from the same value above.
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1099KDetailElement, payee.Parent);
            }
            // The recipient block comes from the shared helper, so name, TIN and address
            // formatting match across the other form methods.
            CreateRecipientDetailElement(form1099KDetailElement, payee);
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // FilerType picks exactly one of the two filer indicators. "1" gives PSEInd from "Y"
            // and EPFOrOtherThirdPartyInd from "N", "2" gives the reverse, and any other value
            // makes both "N".
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "PSEInd", ConvertYesNoToDigitBool(payee.FilerType == "1" ? "Y" : "N"));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "EPFOrOtherThirdPartyInd", ConvertYesNoToDigitBool(payee.FilerType == "2" ? "Y" : "N"));
            // PaymentType works the same way. "1" marks PaymentCardInd, "2" marks
            // ThirdPartyNetworkInd, and anything else leaves both as "N".
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "PaymentCardInd", ConvertYesNoToDigitBool(payee.PaymentType == "1" ? "Y" : "N"));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "ThirdPartyNetworkInd", ConvertYesNoToDigitBool(payee.PaymentType == "2" ? "Y" : "N"));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "PSENm", FormatPersonNameType(payee.PseName));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "PSEPhoneNum", FormatContactPhoneNumberType(payee.PsePhone));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "GrossAmt", FormatUSDecimalAmountNNType(payee.GrossAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "CardNotPresentTransAmt", FormatUSDecimalAmountNNType(payee.CardNotPresent));
            // A code that is out of range or not a number reaches SetChildElementValue as null.
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "MerchantCategoryCd", FormatMerchantCategoryCd(payee.MerchantCode));
            // The transaction count is written but, unlike the amounts, is not added to the payer
            // totals below.
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "PaymentTransactionCnt", FormatTotalNumberNonNegativeType(payee.PurchaseTrans));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "JanuaryAmt", FormatUSDecimalAmountNNType(payee.JanAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "FebruaryAmt", FormatUSDecimalAmountNNType(payee.FebAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "MarchAmt", FormatUSDecimalAmountNNType(payee.MarAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "AprilAmt", FormatUSDecimalAmountNNType(payee.AprAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "MayAmt", FormatUSDecimalAmountNNType(payee.MayAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "JuneAmt", FormatUSDecimalAmountNNType(payee.JunAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "JulyAmt", FormatUSDecimalAmountNNType(payee.JulAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "AugustAmt", FormatUSDecimalAmountNNType(payee.AugAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "SeptemberAmt", FormatUSDecimalAmountNNType(payee.SepAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "OctoberAmt", FormatUSDecimalAmountNNType(payee.OctAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "NovemberAmt", FormatUSDecimalAmountNNType(payee.NovAmt));
            form1099KDetailElement.SetChildElementValue(defaultNamespace + "DecemberAmt", FormatUSDecimalAmountNNType(payee.DecAmt));

            // The local function captures form1099KDetailElement and payee, so the state groups it
            // adds land under this payee's detail element and look up the state ID through this
            // payee's payer.
            void ProcessState(string state, decimal? stTax)
            {
                // For 1099-K a state group is written only when the state code is non-blank; the
                // tax amount may be null and is still passed to the formatter. No per-state totals
                // are kept for this form.
                if (!string.IsNullOrWhiteSpace(state))
                {
                    var stateTaxGrpElement = form1099KDetailElement.CreateChildElement(defaultNamespace + "StateTaxGrp");
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(state));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateIdNum", GetStateIdNum(payee.Payer, state));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateTaxWithheldAmt", FormatUSDecimalAmountNNType(stTax));
                }
            }

            // The first state slot is processed before the second, so a payee's St1 group comes
            // before its St2 group. Because these calls follow the monthly amounts, the state
            // groups are added after them.
            ProcessState(payee.St1, payee.StTax1);
            ProcessState(payee.St2, payee.StTax2);

            // Update payer totals
            currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
            // Payer totals cover federal withholding, gross, card-not-present and the twelve
            // monthly amounts. Transaction count and state tax withheld are not totaled for this
            // form.
            currentPayerTotals.AddAmount("GrossAmt", payee.GrossAmt);
            currentPayerTotals.AddAmount("CardNotPresentTransAmt", payee.CardNotPresent);
            currentPayerTotals.AddAmount("JanuaryAmt", payee.JanAmt);
            currentPayerTotals.AddAmount("FebruaryAmt", payee.FebAmt);
            currentPayerTotals.AddAmount("MarchAmt", payee.MarAmt);
            currentPayerTotals.AddAmount("AprilAmt", payee.AprAmt);
            currentPayerTotals.AddAmount("MayAmt", payee.MayAmt);
            currentPayerTotals.AddAmount("JuneAmt", payee.JunAmt);
            currentPayerTotals.AddAmount("JulyAmt", payee.JulAmt);
            currentPayerTotals.AddAmount("AugustAmt", payee.AugAmt);
            currentPayerTotals.AddAmount("SeptemberAmt", payee.SepAmt);
            currentPayerTotals.AddAmount("OctoberAmt", payee.OctAmt);
            currentPayerTotals.AddAmount("NovemberAmt", payee.NovAmt);
            currentPayerTotals.AddAmount("DecemberAmt", payee.DecAmt);

            // The caller receives the populated element, which is already attached under
            // irSubmissionDetailElement.
            return form1099KDetailElement;

        }
  
        /// <summary>
        /// Builds the 1099-LS detail from the common header, the recipient block, the policy and
        /// sale values and two optional name groups. This form has no combined federal/state
        /// election and no state groups, so only PaidToRecipientAmt reaches the payer totals.
        /// </summary>
        protected XElement CreateForm1099LSDetailElement(XElement irSubmissionDetailElement, Payee1099LS payee)
        {
            // create Form1099LSDetail element

            var form1099LSDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form1099LSDetail", false, true);

            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "");
            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0");
            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1099LSDetailElement, payee.Parent);
            }
            CreateRecipientDetailElement(form1099LSDetailElement, payee);
            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // PolicyNum is filled from payee.Account, the same source as RecipientAccountNum on
            // the line above.
            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "PolicyNum", FormatTextType(payee.Account, 30));
            // This amount uses FormatUSDecimalAmountType, not the FormatUSDecimalAmountNNType used
            // for amounts elsewhere in this file.
            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "PaidToRecipientAmt", FormatUSDecimalAmountType(payee.AmtPaid));
            form1099LSDetailElement.SetChildElementValue(defaultNamespace + "SaleDt", FormatDateNoTimeZoneType(payee.DateSale));

            // The issuer name is formatted first and the test is made on the formatted result. If
            // the name formats to blank, the whole InsurancePolicyIssuerName group is left out
            // rather than written empty.
            var issuerName = FormatBusinessNameLine1Type(payee.IssuerName);
            if (!string.IsNullOrWhiteSpace(issuerName))
            {
                var element = form1099LSDetailElement.CreateChildElement(defaultNamespace + "InsurancePolicyIssuerName", true, true);
                element.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt", issuerName);
            }

            // The acquirer follows the same pattern: AcquirerContactDetail with its ContactNm is
            // created only when the formatted person name is not blank.
            var acquirerInfo = FormatPersonNameType(payee.AcquirerInfo);
            if (!string.IsNullOrWhiteSpace(acquirerInfo))
            {
                var element = form1099LSDetailElement.CreateChildElement(defaultNamespace + "AcquirerContactDetail", true, true);
                element.SetChildElementValue(defaultNamespace + "ContactNm", acquirerInfo);
            }

            // Update payer totals
            currentPayerTotals.AddAmount("PaidToRecipientAmt", payee.AmtPaid);

            return form1099LSDetailElement;
        }

        /// <summary>
        /// Builds the 1099-LTC detail with the common header, the benefit amounts and indicators,
        /// and a nested block for the insured person placed between the reimbursement indicator and
        /// the contract and illness indicators. It has no state groups and no combined election.
        /// Only the two benefit amounts are added to the payer totals.
        /// </summary>
        protected XElement CreateForm1099LTCDetailElement(XElement irSubmissionDetailElement, Payee1099LTC payee)
        {
            // create Form1099LTCDetail element

            var form1099LTCDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form1099LTCDetail", false, true);

            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "");
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0");
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1099LTCDetailElement, payee.Parent);
            }
            CreateRecipientDetailElement(form1099LTCDetailElement, payee);
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "GrossLTCBenefitPaidAmt", FormatUSDecimalAmountNNType(payee.GrossLTBene));
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "AcceleratedDeathBenefitPaidAmt", FormatUSDecimalAmountNNType(payee.AccelDBPaid));
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "PerDiemInd", ConvertYesNoToDigitBool(payee.PerDiem));
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "ReimbursedAmountInd", ConvertYesNoToDigitBool(payee.ReimbAmt));

            // The insured group, its PersonName and its US mailing address are created
            // unconditionally, so they are present even when every insured field is empty.
            var insuredElement = form1099LTCDetailElement.CreateChildElement(defaultNamespace + "InsuredGrp", true, true);
            insuredElement.SetChildElementValue(defaultNamespace + "TIN", FormatTINType(payee.InsuredSSN));
            var personNameElement = insuredElement.CreateChildElement(defaultNamespace + "PersonName", true, true);
            // Utilities.ParseName splits the single Insured string into first, middle, last and
            // suffix parts, and each part then goes through its own format helper.
            var name = Utilities.ParseName(payee.Insured);
            personNameElement.SetChildElementValue(defaultNamespace + "PersonFirstNm", FormatPersonFirstNameType(name.FirstName));
            personNameElement.SetChildElementValue(defaultNamespace + "PersonMiddleNm", FormatPersonMiddleNameType(name.MiddleName));
            personNameElement.SetChildElementValue(defaultNamespace + "PersonLastNm", FormatPersonLastNameType(name.LastName));
            personNameElement.SetChildElementValue(defaultNamespace + "SuffixNm", FormatSuffixNameType(name.Suffix));
            // MailingAddressGrp and USAddress are created in one chained call, and the four
            // address fields go onto the inner USAddress element.
            var usAddress = insuredElement.CreateChildElement(defaultNamespace + "MailingAddressGrp", true, true).CreateChildElement(defaultNamespace + "USAddress", true, true);
            usAddress.SetChildElementValue(defaultNamespace + "AddressLine1Txt", FormatStreetAddressType(payee.InsuredAddr));
            usAddress.SetChildElementValue(defaultNamespace + "CityNm", FormatCityType(payee.InsuredCity));
            usAddress.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(payee.InsuredState));
            usAddress.SetChildElementValue(defaultNamespace + "ZIPCd", FormatZIPCodeType(payee.InsuredZip));

            // These indicators and the certification date are set after the insured group is
            // built, so they follow it under the detail element.
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "QualifiedContractInd", ConvertYesNoToDigitBool(payee.QualContract));
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "LTCInsuredChronicallyIllInd", ConvertYesNoToDigitBool(payee.CronicallyIll));
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "LTCInsuredTerminallyIllInd", ConvertYesNoToDigitBool(payee.TerminallyIll));
            form1099LTCDetailElement.SetChildElementValue(defaultNamespace + "CertifiedDt", FormatDateNoTimeZoneType(payee.DateCertified));


            // Update payer totals
            currentPayerTotals.AddAmount("GrossLTCBenefitPaidAmt", payee.GrossLTBene);
            // Gross LTC benefits and accelerated death benefits are the only LTC values totaled.
            // The indicators and the certification date are not.
            currentPayerTotals.AddAmount("AcceleratedDeathBenefitPaidAmt", payee.AccelDBPaid);

            return form1099LTCDetailElement;
        }

        /// <summary>
        /// Builds the 1099-MISC detail with the common header, the combined election and the
        /// amounts. It adds up to two state groups, each of which also updates per-state totals,
        /// and then adds every reported amount to the payer totals.
        /// </summary>
        protected XElement CreateForm1099MISCDetailElement(XElement irSubmissionDetailElement, Payee1099MISC payee)
        {
            // create Form1099MISCDetail element

            var form1099MISCDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form1099MISCDetail", false, true);

            // A group is written only for a non-blank state code. For that state, the recipient
            // count rises by 1 and the payee's federal withholding, state tax and state income are
            // added under the state's key.
            void ProcessState(string state, decimal? stTax, decimal? stIncome)
            {
                if (!string.IsNullOrWhiteSpace(state))
                {
                    var stateTaxGrpElement = form1099MISCDetailElement.CreateChildElement(defaultNamespace + "StateTaxGrp");
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(state));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateIdNum", GetStateIdNum(payee.Payer, state));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateTaxWithheldAmt", FormatUSDecimalAmountNNType(stTax));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateIncomeAmt", FormatUSDecimalAmountNNType(stIncome));
                    // Update state totals
                    currentPayerStateTotals.AddAmount(state, "TotalReportedRecipientCnt", 1);
                    // The payee's full federal withholding goes into each state it lists. For
                    // example, with St1 "CA", St2 "NY" and FedTax 100, both states' totals receive
                    // 100 and a recipient count of 1.
                    currentPayerStateTotals.AddAmount(state, "FederalIncomeTaxWithheldAmt", payee.FedTax);
                    currentPayerStateTotals.AddAmount(state, "StateTaxWithheldAmt", stTax);
                    currentPayerStateTotals.AddAmount(state, "StateIncomeAmt", stIncome);
                }
            }

            // The local function is declared first, but the header fields below are still set
            // before it is called further down, so the state groups come after all the amounts.
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "");
            // As in the other forms, combined federal/state election groups are created only when
            // the payer's FedStateFiling is exactly "Y".
            if (payee.Payer.FedStateFiling == "Y")
            {
                CreateCFSFElectionStateElement(form1099MISCDetailElement, payee.St1);
                CreateCFSFElectionStateElement(form1099MISCDetailElement, payee.St2);
            }
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0");
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1099MISCDetailElement, payee.Parent);
            }
            CreateRecipientDetailElement(form1099MISCDetailElement, payee);
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot));
            // The FATCA indicator comes from the payer, not the payee, so it is the same for every
            // payee of that payer.
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool(payee.Payer.Fatca));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "RentAmt", FormatUSDecimalAmountNNType(payee.Rents));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "RoyaltyAmt", FormatUSDecimalAmountNNType(payee.Royalties));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "OtherIncomeAmt", FormatUSDecimalAmountNNType(payee.OtherIncome));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "FishingBoatProceedsAmt", FormatUSDecimalAmountNNType(payee.Boat));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "MedicalHealthCarePaymentsAmt", FormatUSDecimalAmountNNType(payee.Med));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "DirectSaleAboveThresholdInd", ConvertYesNoToDigitBool(payee.Sales));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "SubstitutePaymentsAmt", FormatUSDecimalAmountNNType(payee.SubPmt));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "CropInsuranceProceedsAmt", FormatUSDecimalAmountNNType(payee.Crop));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "AttorneyGrossProceedsPaidAmt", FormatUSDecimalAmountNNType(payee.PmtAttorney));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "FishPurchasedForResaleAmt", FormatUSDecimalAmountNNType(payee.FishResale));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "Section409ADeferralsAmt", FormatUSDecimalAmountNNType(payee.Sec409ADeferral));
            form1099MISCDetailElement.SetChildElementValue(defaultNamespace + "NonqlfyDeferredCompensationAmt", FormatUSDecimalAmountNNType(payee.NQDC));

            // Passing St1 and St2 separately means that two identical codes (both "CA", say)
            // produce two groups and two sets of state-total additions under the same key.
            ProcessState(payee.St1, payee.StTax1, payee.StIncome1);
            ProcessState(payee.St2, payee.StTax2, payee.StIncome2);

            // Update payer totals
            currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
            // DirectSaleAboveThresholdInd is an indicator and is not totaled. The state amounts
            // are totaled only in currentPayerStateTotals above.
            currentPayerTotals.AddAmount("RentAmt", payee.Rents);
            currentPayerTotals.AddAmount("RoyaltyAmt", payee.Royalties);
            currentPayerTotals.AddAmount("OtherIncomeAmt", payee.OtherIncome);
            currentPayerTotals.AddAmount("FishingBoatProceedsAmt", payee.Boat);
            currentPayerTotals.AddAmount("MedicalHealthCarePaymentsAmt", payee.Med);
            currentPayerTotals.AddAmount("SubstitutePaymentsAmt", payee.SubPmt);
            currentPayerTotals.AddAmount("CropInsuranceProceedsAmt", payee.Crop);
            currentPayerTotals.AddAmount("AttorneyGrossProceedsPaidAmt", payee.PmtAttorney);
            currentPayerTotals.AddAmount("FishPurchasedForResaleAmt", payee.FishResale);
            currentPayerTotals.AddAmount("Section409ADeferralsAmt", payee.Sec409ADeferral);
            currentPayerTotals.AddAmount("NonqlfyDeferredCompensationAmt", payee.NQDC);

            return form1099MISCDetailElement;
        }

        /// <summary>
        /// Builds the 1099-NEC detail. State data goes through a state/local group that
        /// CreateStateLocalTaxGrpElement may decline to create, and the per-state totals are
        /// updated only when it does create one.
        /// </summary>
        protected XElement CreateForm1099NECDetailElement(XElement irSubmissionDetailElement, Payee1099NEC payee)
        {

            // create Form1099NECDetail element

            var form1099NECDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form1099NECDetail", false, true);

            // Unlike the other forms' ProcessState, this has no blank-state check of its own.
            // Whether a group appears for an empty state rests entirely on
            // CreateStateLocalTaxGrpElement returning null.
            XElement CreateStateLocalTaxGrp(string state, decimal? stTax, decimal? stIncome)
            {
                // Each created group counts the payee as exactly one recipient form for that
                // state.
                int numOfRecipients = 1;

                // The helper gets the state, the payer's state number, income, tax and the Special
                // text, with the five arguments between them passed as null for this form.
                var stateLocalTaxGrpElement = CreateStateLocalTaxGrpElement(
                    form1099NECDetailElement,
                    state,
                    payee.Payer.GetStateNumber(state),
                    stIncome,
                    stTax,
                    null,
                    null,
                    null,
                    null,
                    null,
                    payee.Special);

                // A null result skips all state fields and all state-total updates for this slot.
                // The null is returned to the caller, whose calls below ignore it.
                if (stateLocalTaxGrpElement != null)
                {
                    // The state code, the nested StateTaxGrp with its ID, tax and income, and the
                    // special-data text are all written onto the group the helper returned.
                    stateLocalTaxGrpElement.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(state));
                    var stateTaxGrpElement = stateLocalTaxGrpElement.CreateChildElement(defaultNamespace + "StateTaxGrp", true, true);
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateIdNum", GetStateIdNum(payee.Payer, state));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateTaxWithheldAmt", FormatUSDecimalAmountNNType(stTax));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateIncomeAmt", FormatUSDecimalAmountNNType(stIncome));
                    // Special data is formatted to at most 60 characters here, though the raw
                    // payee.Special value was also handed to the helper above.
                    stateLocalTaxGrpElement.SetChildElementValue(defaultNamespace + "SpecialDataEntriesTxt", FormatTextType(payee.Special, 60));
                    // Update state totals
                    currentPayerStateTotals.AddAmount(state, "TotalReportedRcpntFormCnt", numOfRecipients);
                    // The count key is TotalReportedRcpntFormCnt, unlike MISC's
                    // TotalReportedRecipientCnt. The NEC state totals also carry the full
                    // nonemployee compensation and parachute amounts for each state the payee
                    // lists.
                    currentPayerStateTotals.AddAmount(state, "FederalIncomeTaxWithheldAmt", payee.FedTax);
                    currentPayerStateTotals.AddAmount(state, "StateTaxWithheldAmt", stTax);
                    currentPayerStateTotals.AddAmount(state, "NonemployeeCompensationAmt", payee.NonEE);
                    currentPayerStateTotals.AddAmount(state, "ExcessParachutePaymentAmt", payee.GPara);
                }
                return stateLocalTaxGrpElement;
            }

            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "");
            if (payee.Payer.FedStateFiling == "Y")
            {
                CreateCFSFElectionStateElement(form1099NECDetailElement, payee.St1);
                CreateCFSFElectionStateElement(form1099NECDetailElement, payee.St2);
            }
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0");
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1099NECDetailElement, payee.Parent);
            }
            CreateRecipientDetailElement(form1099NECDetailElement, payee);
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot));
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "NonemployeeCompensationAmt", FormatUSDecimalAmountNNType(payee.NonEE));
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "DirectSaleAboveThresholdInd", ConvertYesNoToDigitBool(payee.Sales));
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "ExcessParachutePaymentAmt", FormatUSDecimalAmountNNType(payee.GPara));
            form1099NECDetailElement.SetChildElementValue(defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
            // Both state slots are tried in order after the federal amounts, so any state/local
            // groups follow them.
            CreateStateLocalTaxGrp(payee.St1, payee.StTax1, payee.StIncome1);
            CreateStateLocalTaxGrp(payee.St2, payee.StTax2, payee.StIncome2);

            // Update payer totals
            currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
            // Payer totals for NEC are federal withholding, nonemployee compensation and excess
            // parachute payments. The sales indicator is not totaled.
            currentPayerTotals.AddAmount("NonemployeeCompensationAmt", payee.NonEE);
            currentPayerTotals.AddAmount("ExcessParachutePaymentAmt", payee.GPara);

            return form1099NECDetailElement;
        }

        /// <summary>
        /// Builds the 1099-OID detail with the common header, the combined election, FATCA from the
        /// payer, the discount and interest amounts, and up to two state groups. The state groups
        /// keep no per-state totals, so only currentPayerTotals changes.
        /// </summary>
        protected XElement CreateForm1099OIDDetailElement(XElement irSubmissionDetailElement, Payee1099OID payee)
        {
            // create Form1099OIDDetail element

            var form1099OIDDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form1099OIDDetail", false, true);

            // A StateTaxGrp with the state code, ID and withheld tax is written only for a
            // non-blank state. Nothing is added to currentPayerStateTotals here.
            void ProcessState(string state, decimal? stTax)
            {
                if (!string.IsNullOrWhiteSpace(state))
                {
                    var stateTaxGrpElement = form1099OIDDetailElement.CreateChildElement(defaultNamespace + "StateTaxGrp");
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(state));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateIdNum", GetStateIdNum(payee.Payer, state));
                    stateTaxGrpElement.SetChildElementValue(defaultNamespace + "StateTaxWithheldAmt", FormatUSDecimalAmountNNType(stTax));
                }
            }

            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "");
            if (payee.Payer.FedStateFiling == "Y")
            {
                CreateCFSFElectionStateElement(form1099OIDDetailElement, payee.St1);
                CreateCFSFElectionStateElement(form1099OIDDetailElement, payee.St2);
            }
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0");
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1099OIDDetailElement, payee.Parent);
            }
            CreateRecipientDetailElement(form1099OIDDetailElement, payee);
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot));
            // As with MISC, FATCA is read from payee.Payer, so every payee of a payer carries the
            // same value.
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool(payee.Payer.Fatca));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "OriginalIssueDiscountAmt", FormatUSDecimalAmountNNType(payee.OIssue));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "OtherPeriodicInterestAmt", FormatUSDecimalAmountNNType(payee.OInt));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "EarlyWithdrawalPenaltyAmt", FormatUSDecimalAmountNNType(payee.Penalty));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "MarketDiscountAmt", FormatUSDecimalAmountNNType(payee.MarketDiscount));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "AcquisitionPremiumAmt", FormatUSDecimalAmountNNType(payee.AcquisitionPrem));
            // The CUSIP number or obligation description is free text and goes through the
            // line-explanation formatter, not an amount formatter.
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "CUSIPNumberOrObligationDesc", FormatLineExplanationType(payee.Description));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "TreasuryObligationOIDAmt", FormatUSDecimalAmountNNType(payee.Orig));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "InvestmentExpenseAmt", FormatUSDecimalAmountNNType(payee.InvExp));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "BondPremiumAmt", FormatUSDecimalAmountNNType(payee.BondPremium));
            form1099OIDDetailElement.SetChildElementValue(defaultNamespace + "TaxExemptOIDAmt", FormatUSDecimalAmountNNType(payee.TaxExempt));

            // The state groups are added after all the federal amounts, St1 first and then St2.
            ProcessState(payee.St1, payee.StTax1);
            ProcessState(payee.St2, payee.StTax2);

            // Update payer totals
            currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
            // All ten OID amounts, plus federal withholding, are added to the payer totals. The
            // description and the state tax are not.
            currentPayerTotals.AddAmount("OriginalIssueDiscountAmt", payee.OIssue);
            currentPayerTotals.AddAmount("OtherPeriodicInterestAmt", payee.OInt);
            currentPayerTotals.AddAmount("EarlyWithdrawalPenaltyAmt", payee.Penalty);
            currentPayerTotals.AddAmount("MarketDiscountAmt", payee.MarketDiscount);
            currentPayerTotals.AddAmount("AcquisitionPremiumAmt", payee.AcquisitionPrem);
            currentPayerTotals.AddAmount("TreasuryObligationOIDAmt", payee.Orig);
            currentPayerTotals.AddAmount("InvestmentExpenseAmt", payee.InvExp);
            currentPayerTotals.AddAmount("BondPremiumAmt", payee.BondPremium);
            currentPayerTotals.AddAmount("TaxExemptOIDAmt", payee.TaxExempt);

            // The returned element is already attached to irSubmissionDetailElement, and the
            // totals have been updated before this return.
            return form1099OIDDetailElement;
        }
    }
}
