/*
 * Builds one recipient record for each of Forms 1099-R, 1099-S, 1099-SA, 1099-SB, 3921, 3922,
 * 5498, 5498-ESA and 5498-SA in an IRS IRIS A2A submission. Each method appends a new form detail
 * element under the submission detail element it is given. It then writes the common header (tax
 * year, record id, issuer office, void and corrected indicators), the previous-record group when
 * the record is a correction, and the recipient details. After that come the form's own amounts,
 * dates, codes and flags, passed through the class's shared formatting helpers. Last, it adds the
 * record's amounts into currentPayerTotals, which is state shared across calls, so those totals
 * must be ready for the current payer before its payees are processed and read only after the last
 * one.
 */
using System;
using System.Xml.Linq;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    /// <summary>
    /// Builder class for the IRS IRIS A2A 2024 submission
    /// </summary>
    public partial class EFileIrisA2A_2024 : EFileIrisA2A_2025
    {
        /// <summary>
        /// Writes one 1099-R record under the given submission detail element and returns the new
        /// element; it is the only builder in this group that writes combined federal/state
        /// election states and state/local tax blocks.
        /// </summary>
        protected XElement CreateForm1099RDetailElement(XElement irSubmissionDetailElement, Payee1099R payee)
        {
            // The detail element is created first so that every later setter and helper in this
            // method writes its children into it.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099RDetail");
            // The tax year comes from the e-file request, not from the payee, so every record
            // built in one run carries the same year.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            // RecordNumber is written as plain text with no formatter.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            // The comparison with "Y" is exact and case-sensitive: a payer flag of "y", null or
            // any other value skips both election states.
            if (payee.Payer.FedStateFiling == "Y")
            {
                // The election helper is called once for each of the payee's two state slots, St1
                // then St2, whether or not the second slot holds a state.
                CreateCFSFElectionStateElement(formDetailElement, payee.St1);
                CreateCFSFElectionStateElement(formDetailElement, payee.St2);
            }

            // VoidInd is always the literal "0", so no record built here is marked void.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            // CorrectedInd is the digit form of the same Corrected flag that the next check reads.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            // Only an exact "Y" adds the previous-submission group, which is written before the
            // recipient details and takes payee.Parent as its source.
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            // The recipient block follows the correction group and precedes the account number, in
            // the same position in every builder in this class.
            CreateRecipientDetailElement(formDetailElement, payee);

            // The account number goes through FormatTextType with a limit of 30, the same limit
            // used for the account in every builder here.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // Each money field goes through FormatUSDecimalAmountNNType; the same helper formats
            // every amount in this class.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "GrossDistributionAmt", FormatUSDecimalAmountNNType(payee.GDist));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxableAmt", FormatUSDecimalAmountNNType(payee.TaxAmt));
            // Yes/no flags such as taxable-amount-not-determined and total distribution are
            // converted to digit booleans by ConvertYesNoToDigitBool.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TxblAmountNotDeterminedInd", ConvertYesNoToDigitBool(payee.TaNotDet));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TotalDistributionInd", ConvertYesNoToDigitBool(payee.TotDist));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CapitalGainAmt", FormatUSDecimalAmountNNType(payee.CapGain));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "EmployeeContributionsAmt", FormatUSDecimalAmountNNType(payee.EEContrib));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "NetUnrlzdSecuritiesApprcnAmt", FormatUSDecimalAmountNNType(payee.ErSec));
            // The distribution code is copied from payee.Category without formatting or
            // validation.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Form1099RDistributionCd", payee.Category);
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IRASEPSIMPLEInd", ConvertYesNoToDigitBool(payee.IraSep));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "OtherDistributionAmt", FormatUSDecimalAmountNNType(payee.OtherAmt));
            // The two percentage fields are formatted by FormatRatioType, not by the amount
            // formatter.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RcpntOthDistributionPct", FormatRatioType(payee.OtherPerc));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RcpntTotalDistributionPct", FormatRatioType(payee.Perc));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TotalEmployeeContributionsAmt", FormatUSDecimalAmountNNType(payee.TotalEmpContrib));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IRRAllocatedAmt", FormatUSDecimalAmountNNType(payee.Irr));
            // The first year of the designated Roth account uses the same year formatter as TaxYr.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "DesignatedROTHAcctFirstYr", FormatYearType(payee.RothYear));
            // The FATCA indicator is read from the payer, so every payee of one payer gets the
            // same value.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool(payee.Payer.Fatca));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PaymentDt", FormatDateNoTimeZoneType(payee.DateOfPayment));

            // Each call writes one state/local slot from six values in this order: state, state
            // tax, state distribution, locality, local tax and local distribution. Slot 1 is
            // written before slot 2.
            CreateStateLocalTaxElement(formDetailElement, payee.St1, payee.StTax1, payee.StDist1, payee.Local1, payee.LocalTax1, payee.LocalDist1);
            CreateStateLocalTaxElement(formDetailElement, payee.St2, payee.StTax2, payee.StDist2, payee.Local2, payee.LocalTax2, payee.LocalDist2);

            // Add federal income tax withheld to the payer totals
            currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("GrossDistributionAmt", payee.GDist, isPayment: true);
            // Only GrossDistributionAmt is added with isPayment: true; the taxable amount and the
            // amounts below, like the withheld tax above, are added to the totals without that
            // flag.
            currentPayerTotals.AddAmount("TaxableAmt", payee.TaxAmt);
            currentPayerTotals.AddAmount("CapitalGainAmt", payee.CapGain);
            currentPayerTotals.AddAmount("EmployeeContributionsAmt", payee.EEContrib);
            currentPayerTotals.AddAmount("NetUnrlzdSecuritiesApprcnAmt", payee.ErSec);
            currentPayerTotals.AddAmount("OtherDistributionAmt", payee.OtherAmt);
            currentPayerTotals.AddAmount("TotalEmployeeContributionsAmt", payee.TotalEmpContrib);
            currentPayerTotals.AddAmount("IRRAllocatedAmt", payee.Irr);

            // The caller gets the filled element back, already attached under
            // irSubmissionDetailElement.
            return formDetailElement;
        }

        /// <summary>
        /// Writes one 1099-S record. It shares the header, correction and recipient steps with the
        /// 1099-R builder but writes no election states and no state/local blocks.
        /// </summary>
        protected XElement CreateForm1099SDetailElement(XElement irSubmissionDetailElement, Payee1099S payee)
        {
            // The detail element is attached to the submission detail element before any child
            // value is written.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099SDetail");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            // The header fields match the other builders: year from the request, then the record
            // number as text, with the void indicator fixed at "0" below.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            // Only an exact "Y" in Corrected adds the previous-submission group taken from
            // payee.Parent.
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            CreateRecipientDetailElement(formDetailElement, payee);

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // The closing date is formatted with FormatDateNoTimeZoneType, the same date helper
            // used by the other builders.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ClosingDt", FormatDateNoTimeZoneType(payee.CloseDate));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "GrossProceedsAmt", FormatUSDecimalAmountNNType(payee.GProceeds));
            // The property address or legal description goes through FormatLineExplanationType
            // rather than FormatTextType.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "AddressOrLegalDesc", FormatLineExplanationType(payee.PropAddress));
            // The two transferor indicators come from the payee's PST and ForeignTransferor flags.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TransferorRcvdConsiderationInd", ConvertYesNoToDigitBool(payee.PST));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TransferorForeignPersonInd", ConvertYesNoToDigitBool(payee.ForeignTransferor));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "BuyerRealEstateTaxAmt", FormatUSDecimalAmountNNType(payee.Buyers));

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("GrossProceedsAmt", payee.GProceeds, isPayment: true);
            // Gross proceeds count as a payment in the totals; the buyer's real estate tax is
            // added without the payment flag.
            currentPayerTotals.AddAmount("BuyerRealEstateTaxAmt", payee.Buyers);

            return formDetailElement;
        }

        /// <summary>
        /// Writes one 1099-SA record: the common header and recipient steps, then distribution
        /// amounts, the distribution code and three plan-type indicators.
        /// </summary>
        protected XElement CreateForm1099SADetailElement(XElement irSubmissionDetailElement, Payee1099SA payee)
        {
            // The new child element is the parent for every field written in this method.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099SADetail");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            // The digit indicator and the exact "Y" check below both read payee.Corrected.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            CreateRecipientDetailElement(formDetailElement, payee);

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "GrossDistributionAmt", FormatUSDecimalAmountNNType(payee.GrossDistribution));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ExcessContributionsEarningsAmt", FormatUSDecimalAmountNNType(payee.Earnings));
            // The distribution code is written from payee.DistCode as is, with no formatting.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Form1099SADistributionCd", payee.DistCode);
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVOnDateOfDeathAmt", FormatUSDecimalAmountNNType(payee.FMV));
            // HSA, Archer MSA and Medicare Advantage MSA indicators are each converted separately,
            // so nothing here stops more than one from being set.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "HSAInd", ConvertYesNoToDigitBool(payee.HSA));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ArcherMSAInd", ConvertYesNoToDigitBool(payee.Archer));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "MAMSAInd", ConvertYesNoToDigitBool(payee.Medi));

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("GrossDistributionAmt", payee.GrossDistribution, isPayment: true);
            // Of the three amounts, only the gross distribution is flagged as a payment; earnings
            // on excess contributions and fair market value at death are added without it.
            currentPayerTotals.AddAmount("ExcessContributionsEarningsAmt", payee.Earnings);
            currentPayerTotals.AddAmount("FMVOnDateOfDeathAmt", payee.FMV);

            return formDetailElement;
        }

        /// <summary>
        /// Writes one 1099-SB record, with an optional issuer contact group and two amounts that
        /// both count as payments.
        /// </summary>
        protected XElement CreateForm1099SBDetailElement(XElement irSubmissionDetailElement, Payee1099SB payee)
        {
            // Creates and attaches the detail element that receives every later field.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099SBDetail");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            // CorrectedInd comes from the Y/N flag; the previous-submission group is added only
            // when that flag is exactly "Y".
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            CreateRecipientDetailElement(formDetailElement, payee);

            // RecipientAccountNum and PolicyNum are both filled from payee.Account with the same
            // 30-character formatting.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PolicyNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "InvestmentInContractAmt", FormatUSDecimalAmountNNType(payee.Investment));

            // The surrender amount uses the same amount formatter as the investment in contract.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SurrenderAmt", FormatUSDecimalAmountNNType(payee.SurrenderAmt));

            // The issuer contact group is written only when IssuersName has at least one
            // non-whitespace character; null, empty or blank names leave it out.
            if (!string.IsNullOrWhiteSpace(payee.IssuersName))
            {
                var issuerContactDetailElement = Ext.CreateChildElement(formDetailElement, defaultNamespace + "IssuerContactDetail", true, true);
                // The contact name is formatted as a person name and written inside the contact
                // group, not on the form detail element.
                Ext.SetChildElementValue(issuerContactDetailElement, defaultNamespace + "ContactNm", FormatPersonNameType(payee.IssuersName));
            }

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("InvestmentInContractAmt", payee.Investment, isPayment: true);
            // Both the investment in contract and the surrender amount are added with isPayment:
            // true.
            currentPayerTotals.AddAmount("SurrenderAmt", payee.SurrenderAmt, isPayment: true);

            return formDetailElement;
        }

        /// <summary>
        /// Writes one 3921 record: grant and exercise dates, per-share prices and, when known, the
        /// share count.
        /// </summary>
        protected XElement CreateForm3921DetailElement(XElement irSubmissionDetailElement, Payee3921 payee)
        {
            // The detail element is attached before any field is written.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form3921Detail");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            // The previous-submission group follows only when Corrected is exactly "Y".
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            CreateRecipientDetailElement(formDetailElement, payee);

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // The grant and exercise dates use the date helper without time zone, as every date in
            // this class does.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "StockOptionGrantedDt", FormatDateNoTimeZoneType(payee.DateGranted));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "StockOptionExercisedDt", FormatDateNoTimeZoneType(payee.DateExercised));
            // Exercise price and fair market value per share are both amounts, formatted by the
            // shared amount helper.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ExercisePricePerShareAmt", FormatUSDecimalAmountNNType(payee.PriceExercised));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVPerShareOnExerciseDtAmt", FormatUSDecimalAmountNNType(payee.FMVExercised));

            // A null share count leaves SharesTransferredCnt out entirely rather than writing
            // zero.
            if (payee.Shares != null)
            {
                // Convert.ToInt32 turns the count into an int. If Shares holds a decimal or double
                // with a fractional part, it rounds to the nearest integer with ties to even (10.5
                // gives 10, 11.5 gives 12), and a value outside the int range throws
                // OverflowException.
                Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SharesTransferredCnt", FormatTotalNumberNonNegativeType(Convert.ToInt32(payee.Shares)));
            }

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("ExercisePricePerShareAmt", payee.PriceExercised, isPayment: true);
            // Both per-share amounts are added to the totals with isPayment: true.
            currentPayerTotals.AddAmount("FMVPerShareOnExerciseDtAmt", payee.FMVExercised, isPayment: true);

            return formDetailElement;
        }

        /// <summary>
        /// Writes one 3922 record. It has the 3921 fields plus the fair market value at grant, the
        /// legal title transfer date and an optional exercise price at grant.
        /// </summary>
        protected XElement CreateForm3922DetailElement(XElement irSubmissionDetailElement, Payee3922 payee)
        {
            // Creates and attaches the element that all fields below are written into.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form3922Detail");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            // CorrectedInd and the exact "Y" check that follows both come from payee.Corrected.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            CreateRecipientDetailElement(formDetailElement, payee);

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "StockOptionGrantedDt", FormatDateNoTimeZoneType(payee.DateGranted));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "StockOptionExercisedDt", FormatDateNoTimeZoneType(payee.DateExercised));
            // In this builder the fair market value at grant is written before the exercise-date
            // value and the exercise price, which is a different order from the 3921 builder.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVPerShareOnGrantDtAmt", FormatUSDecimalAmountNNType(payee.FMVGranted));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVPerShareOnExerciseDtAmt", FormatUSDecimalAmountNNType(payee.FMVExercised));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ExercisePricePerShareAmt", FormatUSDecimalAmountNNType(payee.PriceExercised));

            // A null share count skips SharesTransferredCnt; otherwise it goes through
            // Convert.ToInt32 as in the 3921 builder.
            if (payee.Shares != null)
            {
                Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SharesTransferredCnt", FormatTotalNumberNonNegativeType(Convert.ToInt32(payee.Shares)));
            }

            // The legal title transfer date is always written, after the optional share count.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "LegalTitleTransferDt", FormatDateNoTimeZoneType(payee.DateTransferred));

            // PriceGrantedDate is written as an amount, after Convert.ToDecimal, and only when it
            // is not null.
            if (payee.PriceGrantedDate != null)
            {
                Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ExercisePricePerShrGrantDtAmt", FormatUSDecimalAmountNNType(Convert.ToDecimal(payee.PriceGrantedDate)));
            }

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("FMVPerShareOnGrantDtAmt", payee.FMVGranted, isPayment: true);
            currentPayerTotals.AddAmount("FMVPerShareOnExerciseDtAmt", payee.FMVExercised, isPayment: true);
            currentPayerTotals.AddAmount("ExercisePricePerShareAmt", payee.PriceExercised, isPayment: true);

            // The same null check as above guards the total, so the totals include
            // ExercisePricePerShrGrantDtAmt only for records that wrote that element.
            if (payee.PriceGrantedDate != null)
            {
                currentPayerTotals.AddAmount("ExercisePricePerShrGrantDtAmt", Convert.ToDecimal(payee.PriceGrantedDate), isPayment: true);
            }

            return formDetailElement;
        }

        /// <summary>
        /// Writes one 5498 record: contribution amounts, plan-type indicators, required minimum
        /// distribution fields, a postponed or late contribution group, repayment and asset value
        /// fields.
        /// </summary>
        protected XElement CreateForm5498DetailElement(XElement irSubmissionDetailElement, Payee5498 payee)
        {
            // Creates and attaches the element for all fields below.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form5498Detail");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            // The previous-submission group follows only when Corrected is exactly "Y".
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            CreateRecipientDetailElement(formDetailElement, payee);

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // The regular IRA, rollover, Roth conversion and recharacterized amounts are formatted
            // one by one with the shared amount helper.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IRAContributionsAmt", FormatUSDecimalAmountNNType(payee.RegIRA));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RolloverContributionAmt", FormatUSDecimalAmountNNType(payee.Rollover));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ConversionToRothIRATaxbleAmt", FormatUSDecimalAmountNNType(payee.RothConv));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecharacterizedContributionAmt", FormatUSDecimalAmountNNType(payee.Rechar));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "EOYFMVAmt", FormatUSDecimalAmountNNType(payee.FMV));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "LifeInsIncludedInIRAContriAmt", FormatUSDecimalAmountNNType(payee.LifeIns));
            // The four plan-type indicators are converted one by one. The Roth IRA indicator reads
            // payee.cbRothIRA, while the Roth IRA amount below reads payee.RothIRA.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IRAInd", ConvertYesNoToDigitBool(payee.IRA));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SEPInd", ConvertYesNoToDigitBool(payee.SEP));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SIMPLEInd", ConvertYesNoToDigitBool(payee.SIMPLE));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RothIRAInd", ConvertYesNoToDigitBool(payee.cbRothIRA));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SEPContributionsAmt", FormatUSDecimalAmountNNType(payee.SepContributions));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SIMPLEContributionsAmt", FormatUSDecimalAmountNNType(payee.SimpleContributions));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RothIRAContributionsAmt", FormatUSDecimalAmountNNType(payee.RothIRA));
            // The RMD indicator, date and amount are written whatever the indicator's value.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RMDInd", ConvertYesNoToDigitBool(payee.RMD));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RMDDt", FormatDateNoTimeZoneType(payee.RMDDate));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RMDAmt", FormatUSDecimalAmountNNType(payee.RMDAmt));

            // The postponed or late contribution group is created on every record. The four setters
            // below then write into whatever this call returns.
            var postponedOrLateContributionGrpElement = Ext.CreateChildElement(formDetailElement, defaultNamespace + "PostponedOrLateContributionGrp", true, true);
            // ContributionAmt inside the group takes payee.Postponed, the same value added to the
            // ContributionAmt total.
            Ext.SetChildElementValue(postponedOrLateContributionGrpElement, defaultNamespace + "ContributionAmt", FormatUSDecimalAmountNNType(payee.Postponed));
            Ext.SetChildElementValue(postponedOrLateContributionGrpElement, defaultNamespace + "ContributionYr", FormatYearType(payee.PostponedYear));
            // PostponedCode carries two values: the call asks for two characters from index 0 as
            // the code, and the call below asks for the rest from index 2 as the reason text. With
            // "XYtext" the code is "XY" and the reason "text".
            string postPonedCodeValue = Utilities.Substring(payee.PostponedCode, 0, 2);
            Ext.SetChildElementValue(postponedOrLateContributionGrpElement, defaultNamespace + "PostponedOrLateContributionCd", postPonedCodeValue);
            string postPonedReasonTextValue = Utilities.Substring(payee.PostponedCode, 2);
            Ext.SetChildElementValue(postponedOrLateContributionGrpElement, defaultNamespace + "PostponedOrLateContriReasonTxt", postPonedReasonTextValue);

            // The repayment amount is formatted, while the repayment code and the asset type code
            // below are copied from the payee without formatting.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "DistributionRepaymentAmt", FormatUSDecimalAmountNNType(payee.Repayment));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "DistributionRepaymentCd", payee.RepaymentCode);
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FairMarketValueAmt", FormatUSDecimalAmountNNType(payee.FMVAssets));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVInvestmentTypeCd", payee.FMVAssetsCode);

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("IRAContributionsAmt", payee.RegIRA, isPayment: true);
            currentPayerTotals.AddAmount("RolloverContributionAmt", payee.Rollover, isPayment: true);
            currentPayerTotals.AddAmount("ConversionToRothIRATaxbleAmt", payee.RothConv, isPayment: true);
            currentPayerTotals.AddAmount("RecharacterizedContributionAmt", payee.Rechar, isPayment: true);
            currentPayerTotals.AddAmount("EOYFMVAmt", payee.FMV, isPayment: true);
            currentPayerTotals.AddAmount("LifeInsIncludedInIRAContriAmt", payee.LifeIns, isPayment: true);
            currentPayerTotals.AddAmount("SEPContributionsAmt", payee.SepContributions, isPayment: true);
            currentPayerTotals.AddAmount("SIMPLEContributionsAmt", payee.SimpleContributions, isPayment: true);
            currentPayerTotals.AddAmount("RothIRAContributionsAmt", payee.RothIRA, isPayment: true);
            currentPayerTotals.AddAmount("RMDAmt", payee.RMDAmt, isPayment: true);
            // The postponed contribution total uses the same key, ContributionAmt, as the element
            // inside the group.
            currentPayerTotals.AddAmount("ContributionAmt", payee.Postponed, isPayment: true);
            currentPayerTotals.AddAmount("DistributionRepaymentAmt", payee.Repayment, isPayment: true);
            currentPayerTotals.AddAmount("FairMarketValueAmt", payee.FMVAssets, isPayment: true);

            return formDetailElement;
        }

        /// <summary>
        /// Writes one 5498-ESA record, which carries only two amounts after the common header and
        /// recipient steps.
        /// </summary>
        protected XElement CreateForm5498ESADetailElement(XElement irSubmissionDetailElement, Payee5498ESA payee)
        {
            // Creates and attaches the detail element before its fields are written.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form5498ESADetail");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            // The previous-submission group follows only when Corrected is exactly "Y".
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            CreateRecipientDetailElement(formDetailElement, payee);

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // The Coverdell ESA contribution and the rollover contribution are the only
            // form-specific fields written here.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CoverdellESAContributionAmt", FormatUSDecimalAmountNNType(payee.CoverdellESA));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RolloverContributionAmt", FormatUSDecimalAmountNNType(payee.Rollover));

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("CoverdellESAContributionAmt", payee.CoverdellESA, isPayment: true);
            // RolloverContributionAmt is also a total key in the 5498 and 5498-SA builders; all
            // three add to it with isPayment: true.
            currentPayerTotals.AddAmount("RolloverContributionAmt", payee.Rollover, isPayment: true);

            return formDetailElement;
        }

        /// <summary>
        /// Writes one 5498-SA record: five amounts and the same three plan-type indicators as the
        /// 1099-SA builder.
        /// </summary>
        protected XElement CreateForm5498SADetailElement(XElement irSubmissionDetailElement, Payee5498SA payee)
        {
            // Creates and attaches the detail element before its fields are written.
            var formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form5498SADetail");
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", ""); // Not Used

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0");
            // The previous-submission group follows only when Corrected is exactly "Y".
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }

            CreateRecipientDetailElement(formDetailElement, payee);

            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // Each element takes the payee property shown on its line; TotalContributionsAmt reads
            // TotalMSALastYr and PriorYearContributionAmt reads TotalMSAThisYr, and the totals
            // below use the same pairs.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ArcherMSAContributionAmt", FormatUSDecimalAmountNNType(payee.EmployeeMSA));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TotalContributionsAmt", FormatUSDecimalAmountNNType(payee.TotalMSALastYr));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PriorYearContributionAmt", FormatUSDecimalAmountNNType(payee.TotalMSAThisYr));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RolloverContributionAmt", FormatUSDecimalAmountNNType(payee.MSARollover));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "EOYFairMarketValueAmt", FormatUSDecimalAmountNNType(payee.FMV));
            // HSA, Archer MSA and Medicare Advantage MSA indicators are converted separately from
            // the payee's Y/N flags.
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "HSAInd", ConvertYesNoToDigitBool(payee.HSA));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ArcherMSAInd", ConvertYesNoToDigitBool(payee.Archer));
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "MAMSAInd", ConvertYesNoToDigitBool(payee.Medi));

            // Add amounts to TotalReported in the Payer Totals
            currentPayerTotals.AddAmount("TotalReportedAmt");

            // Add payment amounts to the payer totals
            currentPayerTotals.AddAmount("ArcherMSAContributionAmt", payee.EmployeeMSA, isPayment: true);
            // All five amounts are added with isPayment: true, each under the same key as the
            // element it was written to.
            currentPayerTotals.AddAmount("TotalContributionsAmt", payee.TotalMSALastYr, isPayment: true);
            currentPayerTotals.AddAmount("PriorYearContributionAmt", payee.TotalMSAThisYr, isPayment: true);
            currentPayerTotals.AddAmount("RolloverContributionAmt", payee.MSARollover, isPayment: true);
            currentPayerTotals.AddAmount("EOYFairMarketValueAmt", payee.FMV, isPayment: true);

            return formDetailElement;
        }
    }
}
