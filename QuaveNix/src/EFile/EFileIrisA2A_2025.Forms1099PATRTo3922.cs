/*
 * Builds the per-recipient XML detail elements for 1099-PATR, 1099-Q, 1099-R, 1099-S, 1099-SA,
 * 1099-SB, 3921 and 3922 returns, with one method per form, each taking the submission detail
 * element to attach to and one payee record. Each method follows the same path: it creates the
 * form's detail child, then writes the tax year from eFileRequest, the payee's record number, an
 * empty issuer office code, a void flag of "0" and the corrected flag. It adds the previously
 * submitted group when the payee is marked corrected, then the recipient block, the account number
 * and the form-specific fields. Each method then adds its money amounts into the shared
 * currentPayerTotals under the same names as their elements, so the current payer's totals grow
 * with every call and a payee processed twice is counted twice.
 */
using System;
using System.Xml.Linq;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
   public partial class EFileIrisA2A_2025 : EFileIrisA2A
   {
      /// <summary>
      /// Writes one patronage record for the payee and returns the new detail element. The payer
      /// totals change as a side effect, so the caller must invoke this exactly once per payee.
      /// </summary>
      protected XElement CreateForm1099PATRDetailElement(XElement irSubmissionDetailElement, Payee1099PATR payee)
      {
         XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099PATRDetail", false, true);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
         // No path in these methods writes a VoidInd other than "0", and IssuerOfficeCd is always
         // the empty string. Only CorrectedInd varies with the payee among these header fields.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", false);
         // CorrectedInd is converted from payee.Corrected, but the branch below tests for exactly
         // "Y". A lowercase "y", an empty string or null skips the previous-submission group,
         // whatever the converter makes of that value.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);

         if (payee.Corrected == "Y")
         {
            // The previously submitted recipient group is built from payee.Parent rather than from
            // payee itself. It is written before the recipient detail.
            CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
         }

         CreateRecipientDetailElement(formDetailElement, payee);
         // The account is passed to FormatTextType with 30 as its second argument, the same value
         // every method in this class uses for account fields.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot), false);

         // Eleven amounts are written from here on, and each is also added to the payer totals
         // below under its element name. A new amount field needs both a write and an AddAmount
         // call with a matching key.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PatronageDividendsAmt", FormatUSDecimalAmountNNType(payee.Patron), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "NonpatronageDistributionsAmt", FormatUSDecimalAmountNNType(payee.NonPatron), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PerUnitRetainAllocationsAmt", FormatUSDecimalAmountNNType(payee.PerUnit), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RedeemedNonqualifiedNoticesAmt", FormatUSDecimalAmountNNType(payee.Redempt), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Section199AgDeductionAmt", FormatUSDecimalAmountNNType(payee.Deduction), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Section199Ab7QualifiedPymtAmt", FormatUSDecimalAmountNNType(payee.QualifiedPayments), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Section199AaQualifiedItemsAmt", FormatUSDecimalAmountNNType(payee.QualifiedItems), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Section199AaSSTBItemsAmt", FormatUSDecimalAmountNNType(payee.SSTBItems), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "InvestmentCreditAmt", FormatUSDecimalAmountNNType(payee.InvestmentCred), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "WorkOpportunityCreditAmt", FormatUSDecimalAmountNNType(payee.JobCred), false);
         // SpecifiedCooperativeInd is fed from payee.MultipleTB through the same yes/no conversion
         // as the other indicators.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SpecifiedCooperativeInd", ConvertYesNoToDigitBool(payee.MultipleTB), false);

         // The AddAmount calls run in a different order from the writes above, with FedTax first.
         // The key string, not the position, ties each total to its element, so a mistyped key
         // would start a separate total.
         currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
         currentPayerTotals.AddAmount("PatronageDividendsAmt", payee.Patron);
         currentPayerTotals.AddAmount("NonpatronageDistributionsAmt", payee.NonPatron);
         currentPayerTotals.AddAmount("PerUnitRetainAllocationsAmt", payee.PerUnit);
         currentPayerTotals.AddAmount("RedeemedNonqualifiedNoticesAmt", payee.Redempt);
         currentPayerTotals.AddAmount("Section199AgDeductionAmt", payee.Deduction);
         currentPayerTotals.AddAmount("Section199Ab7QualifiedPymtAmt", payee.QualifiedPayments);
         currentPayerTotals.AddAmount("Section199AaQualifiedItemsAmt", payee.QualifiedItems);
         currentPayerTotals.AddAmount("Section199AaSSTBItemsAmt", payee.SSTBItems);
         currentPayerTotals.AddAmount("InvestmentCreditAmt", payee.InvestmentCred);
         currentPayerTotals.AddAmount("WorkOpportunityCreditAmt", payee.JobCred);

         return formDetailElement;
      }

      /// <summary>
      /// Writes one qualified-education-program record. Only its three dollar amounts reach the
      /// payer totals; the indicators and the distribution code do not.
      /// </summary>
      protected XElement CreateForm1099QDetailElement(XElement irSubmissionDetailElement, Payee1099Q payee)
      {
         XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099QDetail", false, true);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);

         if (payee.Corrected == "Y")
         {
            CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
         }

         CreateRecipientDetailElement(formDetailElement, payee);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), false);

         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "GrossDistributionAmt", FormatUSDecimalAmountNNType(payee.GrossDist), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "EarningsAmt", FormatUSDecimalAmountNNType(payee.Earnings), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "BasisAmt", FormatUSDecimalAmountNNType(payee.Basis), false);
         // payee.Transfer is a single code split into two indicators: "1" sets the
         // trustee-to-trustee flag and "2" sets the QTP-to-Roth flag. For example, "2" passes "N"
         // then "Y" to the converter, and any other value, including null, passes "N" to both.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TrusteeToTrusteeTransferInd", ConvertYesNoToDigitBool(payee.Transfer == "1" ? "Y" : "N"), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "QTPToRothIRATransferInd", ConvertYesNoToDigitBool(payee.Transfer == "2" ? "Y" : "N"), false);
         // payee.PrivateState picks one of three indicators: "1" marks a private QTP, "2" a state
         // QTP and "3" a Coverdell ESA. For example, "3" yields N, N, Y, and any other value
         // yields N for all three, so at most one can be "Y".
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "DistriFromPrivateQTPInd", ConvertYesNoToDigitBool(payee.PrivateState == "1" ? "Y" : "N"), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "DistriFromStateQTPInd", ConvertYesNoToDigitBool(payee.PrivateState == "2" ? "Y" : "N"), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "DistriFromCoverdellESAInd", ConvertYesNoToDigitBool(payee.PrivateState == "3" ? "Y" : "N"), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "NotDesignatedBeneficiaryInd", ConvertYesNoToDigitBool(payee.NotBene), false);
         // DistributionCode is written without any Format call, so it must already hold the exact
         // value the Form1099QDistributionCd element expects.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Form1099QDistributionCd", payee.DistributionCode, false);

         // GrossDistributionAmt also appears among the 1099-R and 1099-SA totals. Totals therefore
         // stay separate only if currentPayerTotals is scoped to one payer and one form type at a
         // time.
         currentPayerTotals.AddAmount("GrossDistributionAmt", payee.GrossDist);
         currentPayerTotals.AddAmount("EarningsAmt", payee.Earnings);
         currentPayerTotals.AddAmount("BasisAmt", payee.Basis);

         return formDetailElement;
      }

      /// <summary>
      /// Writes one retirement-distribution record. Unlike the other forms here, it can add
      /// combined federal/state election elements and two state/local tax blocks, and it also
      /// writes percentages and dates.
      /// </summary>
      protected XElement CreateForm1099RDetailElement(XElement irSubmissionDetailElement, Payee1099R payee)
      {
         XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099RDetail", false, true);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);

         // Only when the payer's FedStateFiling is exactly "Y" is a CFSF election state element
         // created for St1 and then for St2. These elements are placed after IssuerOfficeCd and
         // before VoidInd, which is a different position from any other form in this class. How an
         // empty St2 is handled is left to CreateCFSFElectionStateElement.
         if (payee.Payer.FedStateFiling == "Y")
         {
            CreateCFSFElectionStateElement(formDetailElement, payee.St1);
            CreateCFSFElectionStateElement(formDetailElement, payee.St2);
         }

         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);

         if (payee.Corrected == "Y")
         {
            CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
         }

         CreateRecipientDetailElement(formDetailElement, payee);

         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), false);

         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "GrossDistributionAmt", FormatUSDecimalAmountNNType(payee.GDist), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxableAmt", FormatUSDecimalAmountNNType(payee.TaxAmt), false);
         // TaNotDet and TotDist are separate yes/no flags, each written as its own indicator.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TxblAmountNotDeterminedInd", ConvertYesNoToDigitBool(payee.TaNotDet), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TotalDistributionInd", ConvertYesNoToDigitBool(payee.TotDist), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CapitalGainAmt", FormatUSDecimalAmountNNType(payee.CapGain), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "EmployeeContributionsAmt", FormatUSDecimalAmountNNType(payee.EEContrib), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "NetUnrlzdSecuritiesApprcnAmt", FormatUSDecimalAmountNNType(payee.ErSec), false);
         // payee.Category is written unformatted as the distribution code, so it must already be a
         // valid code value.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Form1099RDistributionCd", payee.Category, false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IRASEPSIMPLEInd", ConvertYesNoToDigitBool(payee.IraSep), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "OtherDistributionAmt", FormatUSDecimalAmountNNType(payee.OtherAmt), false);
         // Both percentages go through FormatRatioType rather than the amount formatter, and they
         // are not added to the payer totals.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RcpntOthDistributionPct", FormatRatioType(payee.OtherPerc), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RcpntTotalDistributionPct", FormatRatioType(payee.Perc), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TotalEmployeeContributionsAmt", FormatUSDecimalAmountNNType(payee.TotalEmpContrib), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IRRAllocatedAmt", FormatUSDecimalAmountNNType(payee.Irr), false);
         // RothYear uses the same year formatter as TaxYr at the top of the method.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "DesignatedROTHAcctFirstYr", FormatYearType(payee.RothYear), false);
         // The FATCA indicator is read from payee.Payer, not from the payee, so all payees that
         // share a payer object carry the same value.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool(payee.Payer.Fatca), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PaymentDt", FormatDateNoTimeZoneType(payee.DateOfPayment), false);

         // State/local slot 1 is written before slot 2, and both calls pass the current value of
         // the stateLocalTaxInfoCnt field. The state and local tax amounts in these slots are not
         // added to currentPayerTotals here.
         this.CreateStateLocalTaxInfoElement(formDetailElement, payee.St1, payee.StTax1, payee.StDist1, payee.Local1, payee.LocalTax1, payee.LocalDist1, this.stateLocalTaxInfoCnt);
         this.CreateStateLocalTaxInfoElement(formDetailElement, payee.St2, payee.StTax2, payee.StDist2, payee.Local2, payee.LocalTax2, payee.LocalDist2, this.stateLocalTaxInfoCnt);

         // The nine dollar amounts written above are all totaled. The percentages, indicators,
         // dates and state/local figures are not.
         currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
         currentPayerTotals.AddAmount("GrossDistributionAmt", payee.GDist);
         currentPayerTotals.AddAmount("TaxableAmt", payee.TaxAmt);
         currentPayerTotals.AddAmount("CapitalGainAmt", payee.CapGain);
         currentPayerTotals.AddAmount("EmployeeContributionsAmt", payee.EEContrib);
         currentPayerTotals.AddAmount("NetUnrlzdSecuritiesApprcnAmt", payee.ErSec);
         currentPayerTotals.AddAmount("OtherDistributionAmt", payee.OtherAmt);
         currentPayerTotals.AddAmount("TotalEmployeeContributionsAmt", payee.TotalEmpContrib);
         currentPayerTotals.AddAmount("IRRAllocatedAmt", payee.Irr);

         return formDetailElement;
      }

      /// <summary>
      /// Writes one real-estate-transaction record, with two amounts carried into the payer totals.
      /// </summary>
      protected XElement CreateForm1099SDetailElement(XElement irSubmissionDetailElement, Payee1099S payee)
      {
         XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099SDetail", false, true);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);

         if (payee.Corrected == "Y")
         {
            CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
         }

         CreateRecipientDetailElement(formDetailElement, payee);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), false);

         // The closing date goes through the date formatter, and the property text goes through
         // FormatLineExplanationType rather than FormatTextType.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ClosingDt", FormatDateNoTimeZoneType(payee.CloseDate), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "GrossProceedsAmt", FormatUSDecimalAmountNNType(payee.GProceeds), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "AddressOrLegalDesc", FormatLineExplanationType(payee.PropAddress), false);
         // payee.PST feeds the indicator for consideration received by the transferor, and
         // ForeignTransferor feeds the foreign-person indicator.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TransferorRcvdConsiderationInd", ConvertYesNoToDigitBool(payee.PST), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TransferorForeignPersonInd", ConvertYesNoToDigitBool(payee.ForeignTransferor), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "BuyerRealEstateTaxAmt", FormatUSDecimalAmountNNType(payee.Buyers), false);

         currentPayerTotals.AddAmount("GrossProceedsAmt", payee.GProceeds);
         currentPayerTotals.AddAmount("BuyerRealEstateTaxAmt", payee.Buyers);

         return formDetailElement;
      }

      /// <summary>
      /// Writes one HSA/MSA distribution record, with three amounts carried into the payer totals.
      /// </summary>
      protected XElement CreateForm1099SADetailElement(XElement irSubmissionDetailElement, Payee1099SA payee)
      {
         XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099SADetail", false, true);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);

         if (payee.Corrected == "Y")
         {
            CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
         }

         CreateRecipientDetailElement(formDetailElement, payee);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), false);

         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "GrossDistributionAmt", FormatUSDecimalAmountNNType(payee.GrossDistribution), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ExcessContributionsEarningsAmt", FormatUSDecimalAmountNNType(payee.Earnings), false);
         // DistCode is written unformatted, like the 1099-Q and 1099-R codes, so its value must
         // already match the element's expected code.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Form1099SADistributionCd", payee.DistCode, false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVOnDateOfDeathAmt", FormatUSDecimalAmountNNType(payee.FMV), false);
         // HSA, Archer and Medi are converted independently from three separate flags. Nothing
         // here stops more than one from being "Y".
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "HSAInd", ConvertYesNoToDigitBool(payee.HSA), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ArcherMSAInd", ConvertYesNoToDigitBool(payee.Archer), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "MAMSAInd", ConvertYesNoToDigitBool(payee.Medi), false);

         currentPayerTotals.AddAmount("GrossDistributionAmt", payee.GrossDistribution);
         currentPayerTotals.AddAmount("ExcessContributionsEarningsAmt", payee.Earnings);
         currentPayerTotals.AddAmount("FMVOnDateOfDeathAmt", payee.FMV);

         return formDetailElement;
      }

      /// <summary>
      /// Writes one life-insurance-sale record, with an optional issuer contact sub-element.
      /// </summary>
      protected XElement CreateForm1099SBDetailElement(XElement irSubmissionDetailElement, Payee1099SB payee)
      {
         XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099SBDetail", false, true);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);

         if (payee.Corrected == "Y")
         {
            CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
         }

         CreateRecipientDetailElement(formDetailElement, payee);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), false);
         // PolicyNum and RecipientAccountNum both come from payee.Account through the same
         // formatter, so the two elements always carry identical text.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PolicyNum", FormatTextType(payee.Account, 30), false);

         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "InvestmentInContractAmt", FormatUSDecimalAmountNNType(payee.Investment), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SurrenderAmt", FormatUSDecimalAmountNNType(payee.SurrenderAmt), false);

         // The IssuerContactDetail sub-element is created only when IssuersName contains a
         // non-whitespace character. A null, empty or blank name omits the whole sub-element, not
         // just ContactNm.
         if(!string.IsNullOrWhiteSpace(payee.IssuersName))
         {
            XElement issuerContactDetailElement = Ext.CreateChildElement(formDetailElement, defaultNamespace + "IssuerContactDetail", true, true);
            Ext.SetChildElementValue(issuerContactDetailElement, defaultNamespace + "ContactNm", FormatPersonNameType(payee.IssuersName), false);
         }

         // Only the investment and surrender amounts are totaled; the issuer name is not.
         currentPayerTotals.AddAmount("InvestmentInContractAmt", payee.Investment);
         currentPayerTotals.AddAmount("SurrenderAmt", payee.SurrenderAmt);

         return formDetailElement;
      }

      /// <summary>
      /// Writes one incentive-stock-option record. Per-share prices are totaled, but the share
      /// count is not.
      /// </summary>
      protected XElement CreateForm3921DetailElement(XElement irSubmissionDetailElement, Payee3921 payee)
      {
         XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form3921Detail", false, true);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);

         if (payee.Corrected == "Y")
         {
            CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
         }

         CreateRecipientDetailElement(formDetailElement, payee);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), false);

         // Dates pass through FormatDateNoTimeZoneType, and the two per-share prices pass through
         // the amount formatter.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "StockOptionGrantedDt", FormatDateNoTimeZoneType(payee.DateGranted), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "StockOptionExercisedDt", FormatDateNoTimeZoneType(payee.DateExercised), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ExercisePricePerShareAmt", FormatUSDecimalAmountNNType(payee.PriceExercised), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVPerShareOnExerciseDtAmt", FormatUSDecimalAmountNNType(payee.FMVExercised), false);
         // payee.Shares is nullable, and SharesTransferredCnt is omitted when it has no value. If
         // Shares is a fractional type, Convert.ToInt32 rounds to the nearest integer with ties to
         // even (10.5 becomes 10, 11.5 becomes 12). It throws OverflowException outside the int
         // range.
         if (payee.Shares.HasValue)
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SharesTransferredCnt", FormatTotalNumberNonNegativeType(Convert.ToInt32(payee.Shares)), false);

         // These are per-share prices, yet they are summed across every payee of the current payer
         // like any other amount.
         currentPayerTotals.AddAmount("ExercisePricePerShareAmt", payee.PriceExercised);
         currentPayerTotals.AddAmount("FMVPerShareOnExerciseDtAmt", payee.FMVExercised);

         return formDetailElement;
      }

      /// <summary>
      /// Writes one employee-stock-purchase record. It mirrors the 3921 method and adds the
      /// grant-date value, the title-transfer date and an optional grant-date exercise price.
      /// </summary>
      protected XElement CreateForm3922DetailElement(XElement irSubmissionDetailElement, Payee3922 payee)
      {
         XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form3922Detail", false, true);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), false);

         if (payee.Corrected == "Y")
         {
            CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
         }

         CreateRecipientDetailElement(formDetailElement, payee);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), false);

         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "StockOptionGrantedDt", FormatDateNoTimeZoneType(payee.DateGranted), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "StockOptionExercisedDt", FormatDateNoTimeZoneType(payee.DateExercised), false);
         // The grant-date value is written before the exercise-date value and the exercise price,
         // which is a different order from the 3921 method.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVPerShareOnGrantDtAmt", FormatUSDecimalAmountNNType(payee.FMVGranted), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FMVPerShareOnExerciseDtAmt", FormatUSDecimalAmountNNType(payee.FMVExercised), false);
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ExercisePricePerShareAmt", FormatUSDecimalAmountNNType(payee.PriceExercised), false);
         if (payee.Shares.HasValue)
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SharesTransferredCnt", FormatTotalNumberNonNegativeType(Convert.ToInt32(payee.Shares)), false);
         // The legal title transfer date is always written, even when the optional share count
         // above was skipped.
         Ext.SetChildElementValue(formDetailElement, defaultNamespace + "LegalTitleTransferDt", FormatDateNoTimeZoneType(payee.DateTransferred), false);
         // PriceGrantedDate is nullable and converted with Convert.ToDecimal. Both this element
         // and its total below are gated by the same HasValue check. A payee without it
         // contributes neither, and changing one check without the other would make the totals
         // disagree with the written records.
         if (payee.PriceGrantedDate.HasValue)
            Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ExercisePricePerShrGrantDtAmt", FormatUSDecimalAmountNNType(Convert.ToDecimal(payee.PriceGrantedDate)), false);

         // Four per-share amounts can reach the totals. The fourth is added only when
         // PriceGrantedDate has a value.
         currentPayerTotals.AddAmount("FMVPerShareOnGrantDtAmt", payee.FMVGranted);
         currentPayerTotals.AddAmount("FMVPerShareOnExerciseDtAmt", payee.FMVExercised);
         currentPayerTotals.AddAmount("ExercisePricePerShareAmt", payee.PriceExercised);
         if (payee.PriceGrantedDate.HasValue)
            currentPayerTotals.AddAmount("ExercisePricePerShrGrantDtAmt", Convert.ToDecimal(payee.PriceGrantedDate));

         return formDetailElement;
      }
   }
}
