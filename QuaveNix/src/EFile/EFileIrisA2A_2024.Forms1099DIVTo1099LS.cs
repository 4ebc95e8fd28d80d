/*
 * Builds the IRIS A2A XML detail element for one payee of a 1099-DIV, 1099-G, 1099-INT, 1099-K or
 * 1099-LS return, and adds that payee's amounts to the running totals for the current payer. Each
 * method creates a form detail element under the given submission detail element and fills it in a
 * fixed sequence. That sequence is tax year, record id and issuer office code, then the combined
 * federal/state election where the form has one, void and corrected flags, and an optional
 * previous-record group. Recipient detail, the form's own fields and, except for 1099-LS, two
 * state tax info slots follow. The methods read eFileRequest for the tax year and write into
 * currentPayerTotals, so both must already be set up for the payer whose payees are being
 * processed. Each call changes the shared totals, so calling a method twice for one payee counts
 * that payee twice.
 */
using System;
using System.Xml.Linq;

namespace QuaveNix.EFile
  {
  // Implements eFile logic specific to the IRIS A2A eFile API

  public partial class EFileIrisA2A_2024 : EFileIrisA2A_2025
    {
    // Create a 1099-DIV detail element from the specified payee record

    protected XElement CreateForm1099DIVDetailElement (XElement irSubmissionDetailElement, Data.Payee1099DIV payee)
      {
      // Create and initialize the 1099-DIV detail element

      XElement formDetailElement = Ext.CreateChildElement (irSubmissionDetailElement, defaultNamespace + "Form1099DIVDetail", false, true);

      // TaxYr comes from the request's year to file, not from the payee record, so every detail
      // element built in one run carries the same year.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxYr", FormatYearType (eFileRequest.YearToFile), false);
      // RecordId is the payee's record number written out as plain decimal text, so record 42
      // becomes "42".
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString (), false);
      // The issuer office code is always given an empty value here; what that produces in the XML
      // is decided inside SetChildElementValue.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);

      // Check if we are filing the form with the state

      if (payee.Payer.FedStateFiling == "Y")
        {
        // We are filing this form with the state. We need to add CFSF state election information

        CreateCFSFElectionStateElement (formDetailElement, payee.St1);
        // The election step runs only when the payer's FedStateFiling is exactly "Y", compared
        // case-sensitively, and it is called for both state slots in order, St1 then St2. Any
        // skipping of an empty second state has to happen inside CreateCFSFElectionStateElement,
        // since this code makes both calls unconditionally.
        CreateCFSFElectionStateElement (formDetailElement, payee.St2);
        }

      // VoidInd is hard-coded to "0", so these methods never produce a voided record.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "VoidInd", "0", false);
      // The corrected indicator is converted from the payee's Y/N flag, and the same flag,
      // compared exactly to "Y", decides on the next line whether the previous-record group is
      // added.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool (payee.Corrected), false);

      // Check if we need to add info about the previously submitted record

      if (payee.Corrected == "Y")
        {
        // The previous submission group is built from payee.Parent rather than from the payee
        // itself, and it is placed after CorrectedInd and before the recipient detail.
        CreatePrevSubmittedRecRecipientGrpElement (formDetailElement, payee.Parent);
        }

      // Recipient name, TIN and address handling lives in CreateRecipientDetailElement, which
      // every form in this file shares.
      CreateRecipientDetailElement (formDetailElement, payee);

      // The account number is passed through FormatTextType with the argument 30, the same call
      // used for the account in each form here.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType (payee.Account, 30), false);
      // The FATCA indicator is taken from the payer, not the payee, so every payee of one payer
      // gets the same value.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool (payee.Payer.Fatca), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool (payee.TinNot), false);
      // Each dividend and distribution amount is formatted by FormatUSDecimalAmountNNType before
      // it is set. The order of these calls is the order in which the elements are set on the
      // detail element.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TotalOrdinaryDividendsAmt", FormatUSDecimalAmountNNType (payee.ODiv), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "QualifiedDividendsAmt", FormatUSDecimalAmountNNType (payee.QualDiv), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TotalCapitalDistributionsAmt", FormatUSDecimalAmountNNType (payee.TotalCapGain), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "UnrecapturedSection1250GainAmt", FormatUSDecimalAmountNNType (payee.UnRecap), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "CapitalGainSect1202Amt", FormatUSDecimalAmountNNType (payee.Sect1202), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "Collectibles28PercentGainAmt", FormatUSDecimalAmountNNType (payee.RateGain), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "Section897OrdinaryDividendsAmt", FormatUSDecimalAmountNNType (payee.Sect897Div), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "Section897CapitalGainAmt", FormatUSDecimalAmountNNType (payee.Sect897CapGain), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "NondividendDistributionsAmt", FormatUSDecimalAmountNNType (payee.NonTaxDist), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType (payee.FedTax), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "Section199ADividendsAmt", FormatUSDecimalAmountNNType (payee.REITDiv), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "InvestmentExpenseAmt", FormatUSDecimalAmountNNType (payee.InvExp), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "ForeignTaxesPaidAmt", FormatUSDecimalAmountNNType (payee.ForeignTax), false);
      // The foreign country or possession code is the only non-amount field in this block and goes
      // through FormatCountryType instead of an amount formatter.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "ForeignCountryOrUSPossessionCd", FormatCountryType (payee.ForeignCountry), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "CashLiquidationDistriAmt", FormatUSDecimalAmountNNType (payee.CashLiq), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "NoncashLiquidationDistriAmt", FormatUSDecimalAmountNNType (payee.NonCashLiq), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "ExemptInterestDividendsAmt", FormatUSDecimalAmountNNType (payee.ExemptInt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "PrivateActivityBondIntDivAmt", FormatUSDecimalAmountNNType (payee.BondInt), false);

      // State tax info is written once per state slot, pairing St1 with StTax1 and St2 with
      // StTax2, after all federal fields.
      CreateStateTaxInfoElement (formDetailElement, payee.St1, payee.StTax1);
      CreateStateTaxInfoElement (formDetailElement, payee.St2, payee.StTax2);

      // Add this payee's amounts to the payer totals ...

      currentPayerTotals.AddAmount ("FederalIncomeTaxWithheldAmt", payee.FedTax);
      // TotalReportedAmt is called with no amount on every payee, so the payer totals see the key
      // even when no payment amount goes into it.
      currentPayerTotals.AddAmount ("TotalReportedAmt");
      // Some keys pass true as a third argument to AddAmount and others leave it out. For this
      // form those are ODiv, TotalCapGain, NonTaxDist, CashLiq, NonCashLiq and ExemptInt. What the
      // flag changes is decided in AddAmount, so moving a key between the two groups changes how
      // the payer totals treat it.
      currentPayerTotals.AddAmount ("TotalOrdinaryDividendsAmt", payee.ODiv, true);
      currentPayerTotals.AddAmount ("QualifiedDividendsAmt", payee.QualDiv);
      currentPayerTotals.AddAmount ("TotalCapitalDistributionsAmt", payee.TotalCapGain, true);
      currentPayerTotals.AddAmount ("UnrecapturedSection1250GainAmt", payee.UnRecap);
      currentPayerTotals.AddAmount ("CapitalGainSect1202Amt", payee.Sect1202);
      currentPayerTotals.AddAmount ("Collectibles28PercentGainAmt", payee.RateGain);
      currentPayerTotals.AddAmount ("Section897OrdinaryDividendsAmt", payee.Sect897Div);
      currentPayerTotals.AddAmount ("Section897CapitalGainAmt", payee.Sect897CapGain);
      currentPayerTotals.AddAmount ("NondividendDistributionsAmt", payee.NonTaxDist, true);
      currentPayerTotals.AddAmount ("Section199ADividendsAmt", payee.REITDiv);
      currentPayerTotals.AddAmount ("InvestmentExpenseAmt", payee.InvExp);
      currentPayerTotals.AddAmount ("ForeignTaxesPaidAmt", payee.ForeignTax);
      currentPayerTotals.AddAmount ("CashLiquidationDistriAmt", payee.CashLiq, true);
      currentPayerTotals.AddAmount ("NoncashLiquidationDistriAmt", payee.NonCashLiq, true);
      currentPayerTotals.AddAmount ("ExemptInterestDividendsAmt", payee.ExemptInt, true);
      currentPayerTotals.AddAmount ("PrivateActivityBondIntDivAmt", payee.BondInt);

      // The returned element is the one created through CreateChildElement under
      // irSubmissionDetailElement at the start of the method.
      return formDetailElement;
      }

    // Create a 1099-G detail element from the specified payee record

    protected XElement CreateForm1099GDetailElement (XElement irSubmissionDetailElement, Data.Payee1099G payee)
      {
      // Create and initialize the 1099-G detail element

      XElement formDetailElement = Ext.CreateChildElement (irSubmissionDetailElement, defaultNamespace + "Form1099GDetail", false, true);

      // The 1099-G element starts with the same tax year, record id, office code, election and
      // correction sequence as the 1099-DIV element.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxYr", FormatYearType (eFileRequest.YearToFile), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString (), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);

      // Check if we are filing the form with the state

      if (payee.Payer.FedStateFiling == "Y")
        {
        // We are filing this form with the state. We need to add CFSF state election information

        CreateCFSFElectionStateElement (formDetailElement, payee.St1);
        CreateCFSFElectionStateElement (formDetailElement, payee.St2);
        }

      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "VoidInd", "0", false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool (payee.Corrected), false);

      // Check if we need to add info about the previously submitted record

      if (payee.Corrected == "Y")
        {
        CreatePrevSubmittedRecRecipientGrpElement (formDetailElement, payee.Parent);
        }

      // As with the other forms, recipient detail comes after the optional previous-record group
      // and before the form's own fields.
      CreateRecipientDetailElement (formDetailElement, payee);

      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType (payee.Account, 30), false);
      // Unlike 1099-DIV and 1099-INT, the 1099-G detail carries no FATCA indicator.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool (payee.TinNot), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "UnemploymentCompAmt", FormatUSDecimalAmountNNType (payee.UnComp), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "StateLclRefundCreditOffsetAmt", FormatUSDecimalAmountNNType (payee.StRef), false);
      // RefundCreditOffsetTaxYr is formatted from payee.YearCode, so it can differ from TaxYr,
      // which always comes from the request.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RefundCreditOffsetTaxYr", FormatYearType (payee.YearCode), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType (payee.FedTax), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RTAAPaymentsAmt", FormatUSDecimalAmountNNType (payee.RtaaPmts), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxableGrantsAmt", FormatUSDecimalAmountNNType (payee.Grants), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "AgriculturePaymentsAmt", FormatUSDecimalAmountNNType (payee.AgPmts), false);
      // The trade or business flag is the payee's Y/N value converted to a digit indicator, the
      // same conversion used for the correction and TIN notice flags.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TradeOrBusinessIncomeInd", ConvertYesNoToDigitBool (payee.Trade), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "MarketGainAmt", FormatUSDecimalAmountNNType (payee.Gain), false);

      CreateStateTaxInfoElement (formDetailElement, payee.St1, payee.StTax1);
      // Both state slots are written with their matching state tax amounts, as in the other forms
      // that have state information.
      CreateStateTaxInfoElement (formDetailElement, payee.St2, payee.StTax2);

      // Add this payee's amounts to the payer totals ...

      currentPayerTotals.AddAmount ("FederalIncomeTaxWithheldAmt", payee.FedTax);
      // No 1099-G key passes the third AddAmount argument, so every amount here goes through the
      // method's default path.
      currentPayerTotals.AddAmount ("TotalReportedAmt");
      currentPayerTotals.AddAmount ("UnemploymentCompAmt", payee.UnComp);
      currentPayerTotals.AddAmount ("StateLclRefundCreditOffsetAmt", payee.StRef);
      currentPayerTotals.AddAmount ("RTAAPaymentsAmt", payee.RtaaPmts);
      currentPayerTotals.AddAmount ("TaxableGrantsAmt", payee.Grants);
      currentPayerTotals.AddAmount ("AgriculturePaymentsAmt", payee.AgPmts);
      currentPayerTotals.AddAmount ("MarketGainAmt", payee.Gain);

      // The 1099-G detail element is returned to the caller once its amounts have been added to
      // the payer totals.
      return formDetailElement;
      }

    // Create a 1099-INT detail element from the specified payee record

    protected XElement CreateForm1099INTDetailElement (XElement irSubmissionDetailElement, Data.Payee1099INT payee)
      {
      // Create and initialize the 1099-INT detail element

      XElement formDetailElement = Ext.CreateChildElement (irSubmissionDetailElement, defaultNamespace + "Form1099INTDetail", false, true);

      // The 1099-INT element follows the same opening sequence as the other forms before reaching
      // its interest fields.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxYr", FormatYearType (eFileRequest.YearToFile), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString (), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);

      // Check if we are filing the form with the state

      if (payee.Payer.FedStateFiling == "Y")
        {
        // We are filing this form with the state. We need to add CFSF state election information

        CreateCFSFElectionStateElement (formDetailElement, payee.St1);
        CreateCFSFElectionStateElement (formDetailElement, payee.St2);
        }

      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "VoidInd", "0", false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool (payee.Corrected), false);

      // Check if we need to add info about the previously submitted record

      if (payee.Corrected == "Y")
        {
        CreatePrevSubmittedRecRecipientGrpElement (formDetailElement, payee.Parent);
        }

      CreateRecipientDetailElement (formDetailElement, payee);

      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType (payee.Account, 30), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool (payee.TinNot), false);
      // Here FATCAFilingRequirementInd is set after SecondTINNoticeInd, while the 1099-DIV method
      // sets it before. The sequence is set per form, so keep each method's order as it stands.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool (payee.Payer.Fatca), false);
      // InterestIncomeAmt is filled from payee.SL.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "InterestIncomeAmt", FormatUSDecimalAmountNNType (payee.SL), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "EarlyWithdrawalPenaltyAmt", FormatUSDecimalAmountNNType (payee.Penalty), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "USSavingsBondsTreasObligIntAmt", FormatUSDecimalAmountNNType (payee.Bonds), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType (payee.FedTax), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "InvestmentExpenseAmt", FormatUSDecimalAmountNNType (payee.InvExp), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "ForeignTaxesPaidAmt", FormatUSDecimalAmountNNType (payee.ForeignTax), false);
      // The foreign country code uses the same FormatCountryType call as in 1099-DIV.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "ForeignCountryOrUSPossessionCd", FormatCountryType (payee.ForeignCountry), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxExemptInterestAmt", FormatUSDecimalAmountNNType (payee.TaxExemptInt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "SpcfdPrvtActyBondInterestAmt", FormatUSDecimalAmountNNType (payee.BondInt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "MarketDiscountAmt", FormatUSDecimalAmountNNType (payee.MarketDiscount), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "BondPremiumAmt", FormatUSDecimalAmountNNType (payee.BondPremium), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TreasuryObligBondPremiumAmt", FormatUSDecimalAmountNNType (payee.BondTreasury), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxExemptBondPremiumAmt", FormatUSDecimalAmountNNType (payee.BondTaxExempt), false);
      // The CUSIP number goes through FormatCUSIPNumberType rather than the general text
      // formatter.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxExemptTaxCreditBondCUSIPNum", FormatCUSIPNumberType (payee.Cusip), false);

      CreateStateTaxInfoElement (formDetailElement, payee.St1, payee.StTax1);
      // The state tax info elements come after the CUSIP number, the last federal field for this
      // form.
      CreateStateTaxInfoElement (formDetailElement, payee.St2, payee.StTax2);

      // Add this payee's amounts to the payer totals ...

      currentPayerTotals.AddAmount ("TotalReportedAmt");
      // For 1099-INT the flagged keys are SL, Bonds, TaxExemptInt, MarketDiscount, BondPremium and
      // BondTaxExempt. Federal tax withheld is added in the middle of this block rather than
      // first, as it is in the DIV, G and K methods.
      currentPayerTotals.AddAmount ("InterestIncomeAmt", payee.SL, true);
      currentPayerTotals.AddAmount ("EarlyWithdrawalPenaltyAmt", payee.Penalty);
      currentPayerTotals.AddAmount ("USSavingsBondsTreasObligIntAmt", payee.Bonds, true);
      currentPayerTotals.AddAmount ("FederalIncomeTaxWithheldAmt", payee.FedTax);
      currentPayerTotals.AddAmount ("InvestmentExpenseAmt", payee.InvExp);
      currentPayerTotals.AddAmount ("ForeignTaxesPaidAmt", payee.ForeignTax);
      currentPayerTotals.AddAmount ("TaxExemptInterestAmt", payee.TaxExemptInt, true);
      currentPayerTotals.AddAmount ("SpcfdPrvtActyBondInterestAmt", payee.BondInt);
      currentPayerTotals.AddAmount ("MarketDiscountAmt", payee.MarketDiscount, true);
      currentPayerTotals.AddAmount ("BondPremiumAmt", payee.BondPremium, true);
      currentPayerTotals.AddAmount ("TreasuryObligBondPremiumAmt", payee.BondTreasury);
      currentPayerTotals.AddAmount ("TaxExemptBondPremiumAmt", payee.BondTaxExempt, true);

      // The 1099-INT detail element is returned after its totals have been recorded.
      return formDetailElement;
      }

    // Create a 1099-K detail element from the specified payee record

    protected XElement CreateForm1099KDetailElement (XElement irSubmissionDetailElement, Data.Payee1099K payee)
      {
      // Local function to return a correctly formatted Merchant Category Code

      String FormatMerchantCategoryCd (String value)
        {
        // The local function turns a merchant code string into four zero-padded digits, or null
        // when the code can't be used. For example "742" parses to 742 and gives "0742", while
        // "0", "-5", "10000", "abc" and null all give null.
        int intValue;

        // Int32.TryParse returns false for null, empty and non-numeric text, which falls through
        // to the final return of null. With its default number style it also accepts surrounding
        // whitespace and a sign, so " 42 " gives "0042".
        if (Int32.TryParse (value, out intValue))
          {
          // Check if the value is within the valid range

          if ((intValue > 0) && (intValue <= 9999))
            {
            // The "0000" format pads to at least four digits, and the range check above keeps
            // values at four digits at most, so 5 becomes "0005" and 9999 stays "9999".
            return intValue.ToString ("0000");
            }

          // The value is not within the valid range

          return null;
          }

        // Unparseable input ends up here and gives null, just like a parsed value outside 1 to
        // 9999.
        return null;
        }

      // Create and initialize the 1099-K detail element

      XElement formDetailElement = Ext.CreateChildElement (irSubmissionDetailElement, defaultNamespace + "Form1099KDetail", false, true);

      // The 1099-K element uses the same opening sequence as the DIV, G and INT forms.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxYr", FormatYearType (eFileRequest.YearToFile), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString (), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);

      // Check if we are filing the form with the state

      if (payee.Payer.FedStateFiling == "Y")
        {
        // We are filing this form with the state. We need to add CFSF state election information

        CreateCFSFElectionStateElement (formDetailElement, payee.St1);
        CreateCFSFElectionStateElement (formDetailElement, payee.St2);
        }

      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "VoidInd", "0", false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool (payee.Corrected), false);

      // Check if we need to add info about the previously submitted record

      if (payee.Corrected == "Y")
        {
        CreatePrevSubmittedRecRecipientGrpElement (formDetailElement, payee.Parent);
        }

      // Recipient detail is written before the filer type and payment type indicators that are
      // specific to 1099-K.
      CreateRecipientDetailElement (formDetailElement, payee);

      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType (payee.Account, 30), false);
      // FilerType is mapped to two indicators: "1" sets PSEInd and "2" sets
      // EPFOrOtherThirdPartyInd. Any other value, including null, makes both "N" before the digit
      // conversion, so at most one of the pair is ever set.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "PSEInd", ConvertYesNoToDigitBool (payee.FilerType == "1" ? "Y" : "N"), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "EPFOrOtherThirdPartyInd", ConvertYesNoToDigitBool (payee.FilerType == "2" ? "Y" : "N"), false);
      // PaymentType works the same way: "1" sets the payment card indicator, "2" sets the third
      // party network indicator, and any other value sets neither.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "PaymentCardInd", ConvertYesNoToDigitBool (payee.PaymentType == "1" ? "Y" : "N"), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "ThirdPartyNetworkInd", ConvertYesNoToDigitBool (payee.PaymentType == "2" ? "Y" : "N"), false);
      // The PSE name and phone go through the person name and contact phone formatters.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "PSENm", FormatPersonNameType (payee.PseName), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "PSEPhoneNum", FormatContactPhoneNumberType (payee.PsePhone), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool (payee.TinNot), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "GrossAmt", FormatUSDecimalAmountNNType (payee.GrossAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "CardNotPresentTransAmt", FormatUSDecimalAmountNNType (payee.CardNotPresent), false);
      // The merchant code is formatted by the local function above, so an invalid or blank code
      // gives a null value for MerchantCategoryCd.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "MerchantCategoryCd", FormatMerchantCategoryCd (payee.MerchantCode), false);
      // The transaction count goes through FormatTotalNumberNonNegativeType instead of an amount
      // formatter, since it is a count rather than a dollar amount.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "PaymentTransactionCnt", FormatTotalNumberNonNegativeType (payee.PurchaseTrans), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType (payee.FedTax), false);
      // The twelve monthly amounts are set from January through December, each with the same
      // amount formatter as the gross amount.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "JanuaryAmt", FormatUSDecimalAmountNNType (payee.JanAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "FebruaryAmt", FormatUSDecimalAmountNNType (payee.FebAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "MarchAmt", FormatUSDecimalAmountNNType (payee.MarAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "AprilAmt", FormatUSDecimalAmountNNType (payee.AprAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "MayAmt", FormatUSDecimalAmountNNType (payee.MayAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "JuneAmt", FormatUSDecimalAmountNNType (payee.JunAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "JulyAmt", FormatUSDecimalAmountNNType (payee.JulAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "AugustAmt", FormatUSDecimalAmountNNType (payee.AugAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "SeptemberAmt", FormatUSDecimalAmountNNType (payee.SepAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "OctoberAmt", FormatUSDecimalAmountNNType (payee.OctAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "NovemberAmt", FormatUSDecimalAmountNNType (payee.NovAmt), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "DecemberAmt", FormatUSDecimalAmountNNType (payee.DecAmt), false);

      CreateStateTaxInfoElement (formDetailElement, payee.St1, payee.StTax1);
      // The state tax info elements follow the December amount, the last federal field for this
      // form.
      CreateStateTaxInfoElement (formDetailElement, payee.St2, payee.StTax2);

      // Add this payee's amounts to the payer totals ...

      currentPayerTotals.AddAmount ("FederalIncomeTaxWithheldAmt", payee.FedTax);
      // For 1099-K only GrossAmt passes the true flag. The card-not-present amount and all twelve
      // monthly amounts are added without it.
      currentPayerTotals.AddAmount ("TotalReportedAmt");
      currentPayerTotals.AddAmount ("GrossAmt", payee.GrossAmt, true);
      currentPayerTotals.AddAmount ("CardNotPresentTransAmt", payee.CardNotPresent);
      currentPayerTotals.AddAmount ("JanuaryAmt", payee.JanAmt);
      currentPayerTotals.AddAmount ("FebruaryAmt", payee.FebAmt);
      currentPayerTotals.AddAmount ("MarchAmt", payee.MarAmt);
      currentPayerTotals.AddAmount ("AprilAmt", payee.AprAmt);
      currentPayerTotals.AddAmount ("MayAmt", payee.MayAmt);
      currentPayerTotals.AddAmount ("JuneAmt", payee.JunAmt);
      currentPayerTotals.AddAmount ("JulyAmt", payee.JulAmt);
      currentPayerTotals.AddAmount ("AugustAmt", payee.AugAmt);
      currentPayerTotals.AddAmount ("SeptemberAmt", payee.SepAmt);
      currentPayerTotals.AddAmount ("OctoberAmt", payee.OctAmt);
      currentPayerTotals.AddAmount ("NovemberAmt", payee.NovAmt);
      currentPayerTotals.AddAmount ("DecemberAmt", payee.DecAmt);

      // The 1099-K detail element is returned to the caller after the payer totals are updated.
      return formDetailElement;
      }

    // Create a 1099-LS detail element from the specified payee record

    protected XElement CreateForm1099LSDetailElement (XElement irSubmissionDetailElement, Data.Payee1099LS payee)
      {
      // Create and initialize the 1099-LS detail element

      XElement formDetailElement = Ext.CreateChildElement (irSubmissionDetailElement, defaultNamespace + "Form1099LSDetail", false, true);

      // The 1099-LS element has no combined federal/state election step and no state tax info, so
      // FedStateFiling and the state slots are never read here.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "TaxYr", FormatYearType (eFileRequest.YearToFile), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString (), false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "IssuerOfficeCd", "", false);
      // VoidInd and CorrectedInd follow the office code directly, because no election elements
      // come between them for this form.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "VoidInd", "0", false);
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool (payee.Corrected), false);

      // Check if we need to add info about the previously submitted record

      if (payee.Corrected == "Y")
        {
        CreatePrevSubmittedRecRecipientGrpElement (formDetailElement, payee.Parent);
        }

      // Recipient detail is placed after the optional previous-record group, as in the other
      // forms.
      CreateRecipientDetailElement (formDetailElement, payee);

      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType (payee.Account, 30), false);
      // PolicyNum is filled from the same payee.Account value, with the same formatting, as
      // RecipientAccountNum.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "PolicyNum", FormatTextType (payee.Account, 30), false);
      // PaidToRecipientAmt is formatted with FormatUSDecimalAmountType, not the NN variant used
      // for every other amount in this file.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "PaidToRecipientAmt", FormatUSDecimalAmountType (payee.AmtPaid), false);
      // The sale date goes through FormatDateNoTimeZoneType.
      Ext.SetChildElementValue (formDetailElement, defaultNamespace + "SaleDt", FormatDateNoTimeZoneType (payee.DateSale), false);

      // The issuer name is formatted first so that the check below tests the formatted value
      // rather than the raw field.
      String businessNameLine1 = FormatBusinessNameLine1Type (payee.IssuerName);

      // The InsurancePolicyIssuerName wrapper is created only when the formatted name is not null,
      // empty or whitespace, so a blank issuer name leaves out the whole group, not just an empty
      // child element.
      if (!String.IsNullOrWhiteSpace (businessNameLine1))
        {
        Ext.SetChildElementValue (Ext.CreateChildElement (formDetailElement, defaultNamespace + "InsurancePolicyIssuerName", true, true), defaultNamespace + "BusinessNameLine1Txt", businessNameLine1, false);
        }

      // The acquirer contact name is formatted from payee.AcquirerInfo with the same person name
      // formatter used for the 1099-K PSE name.
      String lifeInsuranceContactName = FormatPersonNameType (payee.AcquirerInfo);

      // The AcquirerContactDetail group follows the same rule as the issuer name and is created
      // only when the formatted contact name is not blank.
      if (!String.IsNullOrWhiteSpace (lifeInsuranceContactName))
        {
        Ext.SetChildElementValue (Ext.CreateChildElement (formDetailElement, defaultNamespace + "AcquirerContactDetail", true, true), defaultNamespace + "ContactNm", lifeInsuranceContactName, false);
        }

      // Add this payee's amounts to the payer totals ...

      currentPayerTotals.AddAmount ("TotalReportedAmt");
      // Only two keys are added for 1099-LS, and PaidToRecipientAmt is the only one flagged.
      // Federal tax withheld is never added to the payer totals for this form.
      currentPayerTotals.AddAmount ("PaidToRecipientAmt", payee.AmtPaid, true);

      // The 1099-LS detail element is returned to the caller once its two totals have been
      // recorded.
      return formDetailElement;
      }

    }   // End of class EFileIrisA2A_2024
  }   // End of namespace
