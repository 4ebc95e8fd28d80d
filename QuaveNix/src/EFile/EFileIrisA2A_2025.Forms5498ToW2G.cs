/*
 * Builds one XML detail element per payee record for Forms 5498, 5498-ESA, 5498-SA and W-2G, each
 * as a new child of the submission detail element passed in and under defaultNamespace. All four
 * methods follow the same sequence: create the child, write the tax year from eFileRequest and the
 * record id, a blank issuer office code, VoidInd "0" and the corrected indicator, add the
 * previous-submission group only for corrected records, then the recipient details and account
 * number. Form-specific amounts, indicators, dates and codes come next. Finally each amount is
 * added to the shared currentPayerTotals object under a key spelled like its element name, so
 * totals accumulate across calls.
 */
using System.Xml.Linq;

using System.Windows;
using Newtonsoft.Json;
using QuaveNix.Data;
using System.Xml.Schema;
using Bogus;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2025 : EFileIrisA2A
    {

        /// <summary>
        /// Adds a Form5498Detail child to irSubmissionDetailElement, fills it from one Payee5498
        /// record, adds its amounts to currentPayerTotals and returns the new element.
        /// </summary>
        protected XElement CreateForm5498DetailElement(XElement irSubmissionDetailElement, Payee5498 payee)
        {
            XElement form5498DetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form5498Detail", false, true);

            // The year comes from the request, not the payee, so every record built in one run
            // carries the same TaxYr.
            form5498DetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
            // IssuerOfficeCd is always written as an empty string and VoidInd as the literal "0";
            // the four methods in this file never vary either value.
            form5498DetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "", false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0", false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);
            // The test is an exact match on "Y", so "y", null or any other value skips the
            // previous-submission group while still passing through ConvertYesNoToDigitBool above.
            if (payee.Corrected == "Y")
            {
                // Receives payee.Parent rather than the payee itself, unlike
                // CreateRecipientDetailElement on the next line.
                CreatePrevSubmittedRecRecipientGrpElement(form5498DetailElement, payee.Parent);
            }
            CreateRecipientDetailElement(form5498DetailElement, payee);
            // Unlike the ESA, SA and W-2G methods, this account-number call passes false as a
            // third argument; the others use the two-argument overload.
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account,30), false);

            
            // Amounts use the single-argument SetChildElementValue overload here, while
            // indicators, dates and codes below pass false explicitly.
            form5498DetailElement.SetChildElementValue(defaultNamespace + "IRAContributionsAmt", FormatUSDecimalAmountNNType(payee.RegIRA));
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RolloverContributionAmt", FormatUSDecimalAmountNNType(payee.Rollover));
            form5498DetailElement.SetChildElementValue(defaultNamespace + "ConversionToRothIRATaxbleAmt", FormatUSDecimalAmountNNType(payee.RothConv));
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RecharacterizedContributionAmt", FormatUSDecimalAmountNNType(payee.Rechar));
            form5498DetailElement.SetChildElementValue(defaultNamespace + "EOYFMVAmt", FormatUSDecimalAmountNNType(payee.FMV));
            form5498DetailElement.SetChildElementValue(defaultNamespace + "LifeInsIncludedInIRAContriAmt", FormatUSDecimalAmountNNType(payee.LifeIns));
            // Each plan-type indicator is converted on its own; nothing here checks how many of
            // IRA, SEP, SIMPLE and Roth IRA are set.
            form5498DetailElement.SetChildElementValue(defaultNamespace + "IRAInd", ConvertYesNoToDigitBool(payee.IRA), false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "SEPInd", ConvertYesNoToDigitBool(payee.SEP), false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "SIMPLEInd", ConvertYesNoToDigitBool(payee.SIMPLE), false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RothIRAInd", ConvertYesNoToDigitBool(payee.cbRothIRA), false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "SEPContributionsAmt", FormatUSDecimalAmountNNType(payee.SepContributions));
            form5498DetailElement.SetChildElementValue(defaultNamespace + "SIMPLEContributionsAmt", FormatUSDecimalAmountNNType(payee.SimpleContributions));
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RothIRAContributionsAmt", FormatUSDecimalAmountNNType(payee.RothIRA));
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RMDInd", ConvertYesNoToDigitBool(payee.RMD), false);
            // The RMD date is formatted without a time zone, the same helper used for the W-2G
            // winning date.
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RMDDt", FormatDateNoTimeZoneType(payee.RMDDate), false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "RMDAmt", FormatUSDecimalAmountNNType(payee.RMDAmt));

            // This group reuses an existing one, unlike the other detail elements,
            // and is created on every record even when the postponed amount, year and code are all
            // empty.
            XElement ContributionGrpElement = form5498DetailElement.CreateChildElement(defaultNamespace + "PostponedOrLateContributionGrp", true, true);
            // Postponed is also added to the totals below under the key "ContributionAmt", the
            // name of this group child rather than of a detail child.
            ContributionGrpElement.SetChildElementValue(defaultNamespace + "ContributionAmt", FormatUSDecimalAmountNNType(payee.Postponed));
            // The postponed year goes through the same FormatYearType helper as TaxYr.
            ContributionGrpElement.SetChildElementValue(defaultNamespace + "ContributionYr", FormatYearType(payee.PostponedYear), false);
            // PostponedCode is split in two: characters 0 and 1 become the code and everything
            // from index 2 on becomes the reason text, so a value "XYtext" yields code "XY" and
            // reason "text".
            string postponedCode = Utilities.Substring(payee.PostponedCode, 0, 2);
            ContributionGrpElement.SetChildElementValue(defaultNamespace + "PostponedOrLateContributionCd", postponedCode, false);
            string postponedCodeReasonTxt = Utilities.Substring(payee.PostponedCode, 2);
            ContributionGrpElement.SetChildElementValue(defaultNamespace + "PostponedOrLateContriReasonTxt", postponedCodeReasonTxt, false);

            // This amount call passes false, unlike the earlier amount calls that use the default
            // overload.
            form5498DetailElement.SetChildElementValue(defaultNamespace + "DistributionRepaymentAmt", FormatUSDecimalAmountNNType(payee.Repayment), false);
            // The repayment and FMV investment codes are written as given, with no formatting
            // helper applied.
            form5498DetailElement.SetChildElementValue(defaultNamespace + "DistributionRepaymentCd", payee.RepaymentCode, false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "FairMarketValueAmt", FormatUSDecimalAmountNNType(payee.FMVAssets), false);
            form5498DetailElement.SetChildElementValue(defaultNamespace + "FMVInvestmentTypeCd", payee.FMVAssetsCode, false);

            // Only amounts are totalled; indicators, dates and codes are not, and each key matches
            // the element name the amount was written under.
            currentPayerTotals.AddAmount("IRAContributionsAmt", payee.RegIRA);
            currentPayerTotals.AddAmount("RolloverContributionAmt", payee.Rollover);
            currentPayerTotals.AddAmount("ConversionToRothIRATaxbleAmt", payee.RothConv);
            currentPayerTotals.AddAmount("RecharacterizedContributionAmt", payee.Rechar);
            currentPayerTotals.AddAmount("EOYFMVAmt", payee.FMV);
            currentPayerTotals.AddAmount("LifeInsIncludedInIRAContriAmt", payee.LifeIns);
            currentPayerTotals.AddAmount("SEPContributionsAmt", payee.SepContributions);
            currentPayerTotals.AddAmount("SIMPLEContributionsAmt", payee.SimpleContributions);
            currentPayerTotals.AddAmount("RothIRAContributionsAmt", payee.RothIRA);
            currentPayerTotals.AddAmount("RMDAmt", payee.RMDAmt);
            currentPayerTotals.AddAmount("ContributionAmt", payee.Postponed);
            currentPayerTotals.AddAmount("DistributionRepaymentAmt", payee.Repayment);
            // FairMarketValueAmt is a separate key from EOYFMVAmt, so the two market values are
            // summed independently.
            currentPayerTotals.AddAmount("FairMarketValueAmt", payee.FMVAssets);

            return form5498DetailElement;
        }

        /// <summary>
        /// Adds a Form5498ESADetail child with the shared header and recipient elements plus two
        /// amounts, and adds both amounts to currentPayerTotals.
        /// </summary>
        protected XElement CreateForm5498ESADetailElement(XElement irSubmissionDetailElement, Payee5498ESA payee)
        {
            XElement form5498ESADetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form5498ESADetail", false, true);

            form5498ESADetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
            form5498ESADetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
            form5498ESADetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "", false);
            form5498ESADetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0", false);
            form5498ESADetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);
            // As in the other forms, only an exact "Y" adds the previous-submission group.
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form5498ESADetailElement, payee.Parent);
            }
            CreateRecipientDetailElement(form5498ESADetailElement, payee);
            form5498ESADetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account,30));

            form5498ESADetailElement.SetChildElementValue(defaultNamespace + "CoverdellESAContributionAmt", FormatUSDecimalAmountNNType(payee.CoverdellESA));
            form5498ESADetailElement.SetChildElementValue(defaultNamespace + "RolloverContributionAmt", FormatUSDecimalAmountNNType(payee.Rollover));

            currentPayerTotals.AddAmount("CoverdellESAContributionAmt", payee.CoverdellESA);
            // The same "RolloverContributionAmt" key is used by the 5498 and 5498-SA methods, so
            // rollovers from all three forms add into one total on a shared totals object.
            currentPayerTotals.AddAmount("RolloverContributionAmt", payee.Rollover);
            return form5498ESADetailElement;
        }

        /// <summary>
        /// Adds a Form5498SADetail child for one Payee5498SA record with the shared header and
        /// recipient elements, five amounts and three account-type indicators, then totals the five
        /// amounts.
        /// </summary>
        protected XElement CreateForm5498SADetailElement(XElement irSubmissionDetailElement, Payee5498SA payee)
        {
            XElement form5498SADetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form5498SADetail", false, true);

            form5498SADetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "", false);
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0", false);
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form5498SADetailElement, payee.Parent);
            }
            CreateRecipientDetailElement(form5498SADetailElement, payee);
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account,30));

            form5498SADetailElement.SetChildElementValue(defaultNamespace + "ArcherMSAContributionAmt", FormatUSDecimalAmountNNType(payee.EmployeeMSA));
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "TotalContributionsAmt", FormatUSDecimalAmountNNType(payee.TotalMSALastYr));
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "PriorYearContributionAmt", FormatUSDecimalAmountNNType(payee.TotalMSAThisYr));
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "RolloverContributionAmt", FormatUSDecimalAmountNNType(payee.MSARollover));
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "EOYFairMarketValueAmt", FormatUSDecimalAmountNNType(payee.FMV));
            // HSA, Archer MSA and Medicare Advantage MSA indicators are each converted
            // independently from their own payee fields.
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "HSAInd", ConvertYesNoToDigitBool(payee.HSA), false);
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "ArcherMSAInd", ConvertYesNoToDigitBool(payee.Archer), false);
            form5498SADetailElement.SetChildElementValue(defaultNamespace + "MAMSAInd", ConvertYesNoToDigitBool(payee.Medi), false);

            currentPayerTotals.AddAmount("ArcherMSAContributionAmt", payee.EmployeeMSA);
            currentPayerTotals.AddAmount("TotalContributionsAmt", payee.TotalMSALastYr);
            currentPayerTotals.AddAmount("PriorYearContributionAmt", payee.TotalMSAThisYr);
            currentPayerTotals.AddAmount("RolloverContributionAmt", payee.MSARollover);
            // Uses the key "EOYFairMarketValueAmt", distinct from the 5498 method's "EOYFMVAmt",
            // so the two forms keep separate year-end value totals.
            currentPayerTotals.AddAmount("EOYFairMarketValueAmt", payee.FMV);
            return form5498SADetailElement;
        }

        //===================================   W2G   =============================================
        protected XElement CreateFormW2GDetailElement(XElement irSubmissionDetailElement, PayeeW2G payee)
        {
            // Builds a FormW2GDetail child for one PayeeW2G record; unlike the 5498 variants, it
            // may include a federal/state election element and passes the payee's first state and
            // local figures to createStateItems.
            XElement formDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "FormW2GDetail", false, true);

            formDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
            formDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);

            // The election element is created only when the payer's FedStateFiling is exactly "Y".
            // It is called after RecordId and before IssuerOfficeCd, and it receives only the
            // first state, St1.
            if (payee.Payer.FedStateFiling == "Y")
            {
                CreateCFSFElectionStateElement(formDetailElement, payee.St1);

            }

            formDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", "", false);
            formDetailElement.SetChildElementValue(defaultNamespace + "VoidInd", "0", false);
            formDetailElement.SetChildElementValue(defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
            }
            // Recipient details and account number follow the same sequence as the 5498 methods.
            CreateRecipientDetailElement(formDetailElement, payee);
            formDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account,30));

            formDetailElement.SetChildElementValue(defaultNamespace + "GamblingReportableWinningAmt", FormatUSDecimalAmountNNType(payee.GProceeds));
            // DateWon is formatted without a time zone, like the RMD date on Form 5498.
            formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinningDt", FormatDateNoTimeZoneType(payee.DateWon), false);
            // The wager type code is written as given, with no formatting helper.
            formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinWagerTypeCd", payee.Wager, false);
            formDetailElement.SetChildElementValue(defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
            // Transaction, event, cashier and window texts are each passed a length of 20, and the
            // two additional ID numbers below a length of 40.
            formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinningTransactionDesc", FormatTextType(payee.TransNum, 20), false);
            formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinningEventDesc", FormatTextType(payee.Race , 20), false);
            formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinFromIdntclWagersAmt", FormatUSDecimalAmountNNType(payee.IdentWager));
            formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinCashierId", FormatTextType(payee.Cashier, 20), false);
            formDetailElement.SetChildElementValue(defaultNamespace + "GamblingWinWindowNum", FormatTextType(payee.Window, 20), false);
            formDetailElement.SetChildElementValue(defaultNamespace + "RecipientFirstAdditionalIdNum", FormatTextType(payee.Id1, 40), false);
            formDetailElement.SetChildElementValue(defaultNamespace + "RecipientSecondAdditionalIdNum", FormatTextType(payee.Id2, 40), false);

            // State items
            createStateItems(payee.St1, payee.StTax1, payee.StWinnings1, payee.Local1, payee.LocalTax1, payee.LocalWinnings1);

            // Only federal withholding, reportable winnings and winnings from identical wagers are
            // totalled here; the state and local amounts handed to createStateItems are not added
            // to currentPayerTotals in this method.
            currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
            currentPayerTotals.AddAmount("GamblingReportableWinningAmt", payee.GProceeds);
            currentPayerTotals.AddAmount("GamblingWinFromIdntclWagersAmt", payee.IdentWager);

            return formDetailElement;
        }//CreateFormW2GDetailElement



    }
}
