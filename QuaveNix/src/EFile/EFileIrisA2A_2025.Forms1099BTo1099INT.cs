/*
 * Builds the XML detail element for one payee record of Form 1099-B, 1099-C, 1099-CAP, 1099-DIV,
 * 1099-G or 1099-INT and appends it under the submission detail element the caller passes in. Each
 * method follows the same skeleton: tax year, record id, issuer office code, void and corrected
 * indicators, a previous-submission group for corrections, recipient details, then the form's own
 * fields, each run through a shared Format or Convert helper. The 1099-B, DIV, G and INT methods
 * also emit CFSF election states when the payer asks for them and call FormatStateCorrectionType
 * for both states. Every method then feeds its dollar amounts into currentPayerTotals, which is
 * shared across calls and so must already point at the current payer. Child elements are written
 * in call order, so moving a call changes the XML sequence.
 */
using System;
using System.Collections.Concurrent;
using System.Xml.Linq;

using QuaveNix.Data;

namespace QuaveNix.EFile
{
	public partial class EFileIrisA2A_2025 : EFileIrisA2A
	{
		/// <summary>
		/// Writes one Form1099BDetail record for a broker or barter payee, then adds each of its
		/// ten dollar amounts to the running payer totals.
		/// </summary>
		protected XElement CreateForm1099BDetailElement(XElement irSubmissionDetailElement, Payee1099B payee)
		{
			//----- Form1099BDetail.

			XElement form1099BDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099BDetail");
			// TaxYr comes from the request rather than the payee, so every record built in one run
			// carries the same year.
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "IssuerOfficeCd", "");

			// CFSF election elements for St1 and St2 are written only when the payer's
			// FedStateFiling is exactly "Y". The comparison is case-sensitive, so "y" or null
			// skips them. They sit between IssuerOfficeCd and VoidInd because of where this call
			// falls.
			if (payee.Payer.FedStateFiling == "Y")
			{
				CreateCFSFElectionStateElement(form1099BDetailElement, payee.St1);
				CreateCFSFElectionStateElement(form1099BDetailElement, payee.St2);
			}

			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "VoidInd", "0");
			// CorrectedInd is derived from the same Corrected value that the next check tests, so
			// the indicator and the presence of the previous-submission group stay consistent for
			// "Y". Other values give no group.
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

			if (payee.Corrected == "Y")
			{
				// For a corrected record, the payee's Parent supplies the data for the previously
				// submitted record group. It is placed ahead of the recipient details.
				CreatePrevSubmittedRecRecipientGrpElement(form1099BDetailElement, payee.Parent);
			}

			CreateRecipientDetailElement(form1099BDetailElement, payee);
			// The account is passed to FormatTextType with a limit of 30. The same limit is used
			// for RecipientAccountNum in every form here.
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "CUSIPNum", FormatCUSIPNumberType(payee.Cusip));
			// The FATCA indicator is read from the payer, not the payee, so all payees of one
			// payer share the same value.
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool(payee.Payer.Fatca));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "Form8949ApplicableCheckboxCd", payee.Form8949Code);
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "PropertyDesc", FormatLineExplanationType(payee.Description));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "AcquiredDt", FormatDateNoTimeZoneType(payee.AcqDate));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "SoldOrDisposedDt", FormatDateNoTimeZoneType(payee.SDate));
			// Proceeds uses FormatUSDecimalAmountType, not the NN variant used for the other
			// amounts. The four contract profit and loss amounts below use the same variant.
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "ProceedsAmt", FormatUSDecimalAmountType(payee.Proceeds));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "CostOrOtherBasisAmt", FormatUSDecimalAmountNNType(payee.CostBasis));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "AccruedMarketDiscountAmt", FormatUSDecimalAmountNNType(payee.MarketDiscount));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "NondeductibleWashSaleLossAmt", FormatUSDecimalAmountNNType(payee.LossDisallowed));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "ShortTermGainLossInd", ConvertYesNoToDigitBool(payee.ShortTerm));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "LongTermGainLossInd", ConvertYesNoToDigitBool(payee.LongTerm));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "OrdinaryInd", ConvertYesNoToDigitBool(payee.Ordinary));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "CollectiblesInd", ConvertYesNoToDigitBool(payee.Collectibles));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "QOFInd", ConvertYesNoToDigitBool(payee.QOF));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "NoncoveredSecurityInd", ConvertYesNoToDigitBool(payee.NonCovered));
			// One GpInd code drives two indicators. "1" passes "Y" to GrossProceedsInd and "N" to
			// NetProceedsInd, and "2" does the reverse. Any other value, including null, passes
			// "N" to both.
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "GrossProceedsInd", ConvertYesNoToDigitBool(payee.GpInd == "1" ? "Y" : "N"));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "NetProceedsInd", ConvertYesNoToDigitBool(payee.GpInd == "2" ? "Y" : "N"));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "LossNotAllowedInd", ConvertYesNoToDigitBool(payee.NoLoss));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "TYClosedContractProfitLossAmt", FormatUSDecimalAmountType(payee.Prof));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "PriorYrOpenCntrctProfitLossAmt", FormatUSDecimalAmountType(payee.LastUnProf));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "CYOpenCntrctProfitLossAmt", FormatUSDecimalAmountType(payee.ThisUnProf));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "CntrctAggregateProfitLossAmt", FormatUSDecimalAmountType(payee.AggProf));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "BasisReportedInd", ConvertYesNoToDigitBool(payee.BasisToIRS));
			Ext.SetChildElementValue(form1099BDetailElement, defaultNamespace + "BarterAmt", FormatUSDecimalAmountNNType(payee.Barter));

			//----- State corrections for state 1 and state 2.

			FormatStateCorrectionType(payee.St1, payee.StTax1);
			// Both state slots are handed to FormatStateCorrectionType, each with its own state
			// tax amount, once every element has been written.
			FormatStateCorrectionType(payee.St2, payee.StTax2);

			//----- Adjust payer totals.

			currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
			currentPayerTotals.AddAmount("ProceedsAmt", payee.Proceeds);
			currentPayerTotals.AddAmount("CostOrOtherBasisAmt", payee.CostBasis);
			currentPayerTotals.AddAmount("AccruedMarketDiscountAmt", payee.MarketDiscount);
			currentPayerTotals.AddAmount("NondeductibleWashSaleLossAmt", payee.LossDisallowed);
			currentPayerTotals.AddAmount("TYClosedContractProfitLossAmt", payee.Prof);
			currentPayerTotals.AddAmount("PriorYrOpenCntrctProfitLossAmt", payee.LastUnProf);
			currentPayerTotals.AddAmount("CYOpenCntrctProfitLossAmt", payee.ThisUnProf);
			currentPayerTotals.AddAmount("CntrctAggregateProfitLossAmt", payee.AggProf);
			currentPayerTotals.AddAmount("BarterAmt", payee.Barter);

			return form1099BDetailElement;
		}
	}

	public partial class EFileIrisA2A_2025 : EFileIrisA2A
	{
		/// <summary>
		/// Writes one Form1099CDetail record and adds its three dollar amounts to the payer totals.
		/// Unlike the 1099-B, DIV, G and INT builders, it writes no CFSF election states and makes
		/// no state correction calls.
		/// </summary>
		protected XElement CreateForm1099CDetailElement(XElement irSubmissionDetailElement, Payee1099C payee)
		{
			//----- Form1099CDetail.

			XElement form1099CDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099CDetail");
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "IssuerOfficeCd", "");
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "VoidInd", "0");
			// As in the other builders, only an exact "Y" in Corrected adds the
			// previous-submission group built from payee.Parent.
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1099CDetailElement, payee.Parent);
			}

			CreateRecipientDetailElement(form1099CDetailElement, payee);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
			// The identifiable event date and the event code below are separate fields. The code
			// is written as given, with no formatting helper applied.
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "IdentifiableEventDt", FormatDateNoTimeZoneType(payee.DateIdEvent));
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "DebtDischargeAmt", FormatUSDecimalAmountNNType(payee.AmtDebt));
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "InterestAmt", FormatUSDecimalAmountNNType(payee.Interest));
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "DebtDesc", FormatLineExplanationType(payee.Description));
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "DebtorLiableDebtRepaymentInd", ConvertYesNoToDigitBool(payee.Liab));
			// IdEventCode goes into the element unchanged, so any validation or trimming has to
			// happen before this method runs.
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "IdentifiableEventCd", payee.IdEventCode);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "FairMarketValueAmt", FormatUSDecimalAmountNNType(payee.FMV));

			//----- Adjust payer totals.

			currentPayerTotals.AddAmount("DebtDischargeAmt", payee.AmtDebt);
			currentPayerTotals.AddAmount("InterestAmt", payee.Interest);
			currentPayerTotals.AddAmount("FairMarketValueAmt", payee.FMV);

			return form1099CDetailElement;
		}
	}

	public partial class EFileIrisA2A_2025 : EFileIrisA2A
	{
		/// <summary>
		/// Writes one Form1099CAPDetail record and adds its single dollar amount,
		/// AggregateReceivedAmt, to the payer totals. It has no CFSF or state correction step.
		/// </summary>
		protected XElement CreateForm1099CAPDetailElement(XElement irSubmissionDetailElement, Payee1099CAP payee)
		{
			//----- Form1099CAPDetail.

			XElement form1099CAPDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099CAPDetail");
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
			// Unlike the other builders, which pass an empty string for IssuerOfficeCd, this one
			// passes null.
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "IssuerOfficeCd", null);
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "VoidInd", "0");
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1099CAPDetailElement, payee.Parent);
			}

			CreateRecipientDetailElement(form1099CAPDetailElement, payee);
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "SaleOrExchangeDt", FormatDateNoTimeZoneType(payee.SDate));
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "AggregateReceivedAmt", FormatUSDecimalAmountNNType(payee.AggRecd));
			// A null Shares value passes straight through as null. Any other value is cast to
			// Int32? before FormatTotalNumberNonNegativeType formats it as a count.
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "SharesExchangedCnt", FormatTotalNumberNonNegativeType(payee.Shares == null ? null : (Int32?) payee.Shares));
			// The stock class description is passed to FormatTextType with a limit of 10, much
			// shorter than the 30 used for the account number.
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "StockClassDesc", FormatTextType(payee.ClassesStock, 10));

			//----- Adjust payer totals.

			currentPayerTotals.AddAmount("AggregateReceivedAmt", payee.AggRecd);

			return form1099CAPDetailElement;
		}
	}

	public partial class EFileIrisA2A_2025 : EFileIrisA2A
	{
		/// <summary>
		/// Writes one Form1099DIVDetail record. It has the same CFSF and correction handling as
		/// 1099-B, followed by seventeen dividend and distribution amounts that are all added to
		/// the payer totals.
		/// </summary>
		protected XElement CreateForm1099DIVDetailElement(XElement irSubmissionDetailElement, Payee1099DIV payee)
		{
			//----- Form1099DIVDetail.

			XElement form1099DIVDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099DIVDetail");
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "IssuerOfficeCd", "");

			// Same rule as the other state-capable forms: only a payer FedStateFiling of exactly
			// "Y" emits the CFSF states for St1 and St2.
			if (payee.Payer.FedStateFiling == "Y")
			{
				CreateCFSFElectionStateElement(form1099DIVDetailElement, payee.St1);
				CreateCFSFElectionStateElement(form1099DIVDetailElement, payee.St2);
			}

			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "VoidInd", "0");
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1099DIVDetailElement, payee.Parent);
			}

			CreateRecipientDetailElement(form1099DIVDetailElement, payee);
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
			// Here FATCA is written before SecondTINNoticeInd. In the 1099-B and INT builders the
			// order is reversed, and the output order follows the calls.
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool(payee.Payer.Fatca));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "TotalOrdinaryDividendsAmt", FormatUSDecimalAmountNNType(payee.ODiv));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "QualifiedDividendsAmt", FormatUSDecimalAmountNNType(payee.QualDiv));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "TotalCapitalDistributionsAmt", FormatUSDecimalAmountNNType(payee.TotalCapGain));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "UnrecapturedSection1250GainAmt", FormatUSDecimalAmountNNType(payee.UnRecap));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "CapitalGainSect1202Amt", FormatUSDecimalAmountNNType(payee.Sect1202));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "Collectibles28PercentGainAmt", FormatUSDecimalAmountNNType(payee.RateGain));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "Section897OrdinaryDividendsAmt", FormatUSDecimalAmountNNType(payee.Sect897Div));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "Section897CapitalGainAmt", FormatUSDecimalAmountNNType(payee.Sect897CapGain));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "NondividendDistributionsAmt", FormatUSDecimalAmountNNType(payee.NonTaxDist));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "Section199ADividendsAmt", FormatUSDecimalAmountNNType(payee.REITDiv));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "InvestmentExpenseAmt", FormatUSDecimalAmountNNType(payee.InvExp));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "ForeignTaxesPaidAmt", FormatUSDecimalAmountNNType(payee.ForeignTax));
			// The foreign country is formatted by FormatCountryType. Its paired amount,
			// ForeignTaxesPaidAmt, is written just before it, and only that amount is totalled.
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "ForeignCountryOrUSPossessionCd", FormatCountryType(payee.ForeignCountry));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "CashLiquidationDistriAmt", FormatUSDecimalAmountNNType(payee.CashLiq));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "NoncashLiquidationDistriAmt", FormatUSDecimalAmountNNType(payee.NonCashLiq));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "ExemptInterestDividendsAmt", FormatUSDecimalAmountNNType(payee.ExemptInt));
			Ext.SetChildElementValue(form1099DIVDetailElement, defaultNamespace + "PrivateActivityBondIntDivAmt", FormatUSDecimalAmountNNType(payee.BondInt));

			//----- State corrections for state 1 and state 2.

			FormatStateCorrectionType(payee.St1, payee.StTax1);
			// Both states are passed with their own tax amounts after the last detail element,
			// matching the order used by 1099-B, G and INT.
			FormatStateCorrectionType(payee.St2, payee.StTax2);

			//----- Adjust payer totals.

			currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
			currentPayerTotals.AddAmount("TotalOrdinaryDividendsAmt", payee.ODiv);
			currentPayerTotals.AddAmount("QualifiedDividendsAmt", payee.QualDiv);
			currentPayerTotals.AddAmount("TotalCapitalDistributionsAmt", payee.TotalCapGain);
			currentPayerTotals.AddAmount("UnrecapturedSection1250GainAmt", payee.UnRecap);
			currentPayerTotals.AddAmount("CapitalGainSect1202Amt", payee.Sect1202);
			currentPayerTotals.AddAmount("Collectibles28PercentGainAmt", payee.RateGain);
			currentPayerTotals.AddAmount("Section897OrdinaryDividendsAmt", payee.Sect897Div);
			currentPayerTotals.AddAmount("Section897CapitalGainAmt", payee.Sect897CapGain);
			currentPayerTotals.AddAmount("NondividendDistributionsAmt", payee.NonTaxDist);
			currentPayerTotals.AddAmount("Section199ADividendsAmt", payee.REITDiv);
			currentPayerTotals.AddAmount("InvestmentExpenseAmt", payee.InvExp);
			currentPayerTotals.AddAmount("ForeignTaxesPaidAmt", payee.ForeignTax);
			currentPayerTotals.AddAmount("CashLiquidationDistriAmt", payee.CashLiq);
			currentPayerTotals.AddAmount("NoncashLiquidationDistriAmt", payee.NonCashLiq);
			currentPayerTotals.AddAmount("ExemptInterestDividendsAmt", payee.ExemptInt);
			currentPayerTotals.AddAmount("PrivateActivityBondIntDivAmt", payee.BondInt);

			return form1099DIVDetailElement;
		}
	}

	public partial class EFileIrisA2A_2025 : EFileIrisA2A
	{
		/// <summary>
		/// Writes one Form1099GDetail record with the shared CFSF and correction handling, then
		/// adds its seven dollar amounts to the payer totals.
		/// </summary>
		protected XElement CreateForm1099GDetailElement(XElement irSubmissionDetailElement, Payee1099G payee)
		{
			//----- Form1099GDetail.

			XElement form1099GDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099GDetail");
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "IssuerOfficeCd", "");

			// CFSF election states are written only when the payer's FedStateFiling is exactly
			// "Y", one call per state slot.
			if (payee.Payer.FedStateFiling == "Y")
			{
				CreateCFSFElectionStateElement(form1099GDetailElement, payee.St1);
				CreateCFSFElectionStateElement(form1099GDetailElement, payee.St2);
			}

			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "VoidInd", "0");
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1099GDetailElement, payee.Parent);
			}

			CreateRecipientDetailElement(form1099GDetailElement, payee);
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "UnemploymentCompAmt", FormatUSDecimalAmountNNType(payee.UnComp));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "StateLclRefundCreditOffsetAmt", FormatUSDecimalAmountNNType(payee.StRef));
			// RefundCreditOffsetTaxYr is formatted from the payee's own YearCode, while TaxYr at
			// the top comes from the request. The two years can therefore differ.
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "RefundCreditOffsetTaxYr", FormatYearType(payee.YearCode));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "RTAAPaymentsAmt", FormatUSDecimalAmountNNType(payee.RtaaPmts));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "TaxableGrantsAmt", FormatUSDecimalAmountNNType(payee.Grants));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "AgriculturePaymentsAmt", FormatUSDecimalAmountNNType(payee.AgPmts));
			// The trade or business indicator is converted from the payee's Trade flag. Like every
			// indicator, it is not totalled.
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "TradeOrBusinessIncomeInd", ConvertYesNoToDigitBool(payee.Trade));
			Ext.SetChildElementValue(form1099GDetailElement, defaultNamespace + "MarketGainAmt", FormatUSDecimalAmountNNType(payee.Gain));

			//----- State corrections for state 1 and state 2.

			FormatStateCorrectionType(payee.St1, payee.StTax1);
			// The second state's correction is formatted with StTax2, which keeps each state
			// paired with its own tax amount.
			FormatStateCorrectionType(payee.St2, payee.StTax2);

			//----- Adjust payer totals.

			currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
			currentPayerTotals.AddAmount("UnemploymentCompAmt", payee.UnComp);
			currentPayerTotals.AddAmount("StateLclRefundCreditOffsetAmt", payee.StRef);
			currentPayerTotals.AddAmount("RTAAPaymentsAmt", payee.RtaaPmts);
			currentPayerTotals.AddAmount("TaxableGrantsAmt", payee.Grants);
			currentPayerTotals.AddAmount("AgriculturePaymentsAmt", payee.AgPmts);
			currentPayerTotals.AddAmount("MarketGainAmt", payee.Gain);

			return form1099GDetailElement;
		}
	}

	public partial class EFileIrisA2A_2025 : EFileIrisA2A
	{
		/// <summary>
		/// Writes one Form1099INTDetail record with the shared CFSF and correction handling, then
		/// adds its twelve dollar amounts to the payer totals.
		/// </summary>
		protected XElement CreateForm1099INTDetailElement(XElement irSubmissionDetailElement, Payee1099INT payee)
		{
			//----- Form1099INTDetail.

			XElement form1099INTDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099INTDetail");
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "IssuerOfficeCd", "");

			// As in the other state-capable builders, CFSF elements for St1 and St2 appear only
			// for a payer FedStateFiling of exactly "Y".
			if (payee.Payer.FedStateFiling == "Y")
			{
				CreateCFSFElectionStateElement(form1099INTDetailElement, payee.St1);
				CreateCFSFElectionStateElement(form1099INTDetailElement, payee.St2);
			}

			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "VoidInd", "0");
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1099INTDetailElement, payee.Parent);
			}

			CreateRecipientDetailElement(form1099INTDetailElement, payee);
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot));
			// In this form, FATCA follows SecondTINNoticeInd, the same order as 1099-B.
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool(payee.Payer.Fatca));
			// InterestIncomeAmt is read from payee.SL. The same field is totalled under the
			// InterestIncomeAmt key below.
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "InterestIncomeAmt", FormatUSDecimalAmountNNType(payee.SL));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "EarlyWithdrawalPenaltyAmt", FormatUSDecimalAmountNNType(payee.Penalty));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "USSavingsBondsTreasObligIntAmt", FormatUSDecimalAmountNNType(payee.Bonds));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "InvestmentExpenseAmt", FormatUSDecimalAmountNNType(payee.InvExp));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "ForeignTaxesPaidAmt", FormatUSDecimalAmountNNType(payee.ForeignTax));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "ForeignCountryOrUSPossessionCd", FormatCountryType(payee.ForeignCountry));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "TaxExemptInterestAmt", FormatUSDecimalAmountNNType(payee.TaxExemptInt));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "SpcfdPrvtActyBondInterestAmt", FormatUSDecimalAmountNNType(payee.BondInt));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "MarketDiscountAmt", FormatUSDecimalAmountNNType(payee.MarketDiscount));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "BondPremiumAmt", FormatUSDecimalAmountNNType(payee.BondPremium));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "TreasuryObligBondPremiumAmt", FormatUSDecimalAmountNNType(payee.BondTreasury));
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "TaxExemptBondPremiumAmt", FormatUSDecimalAmountNNType(payee.BondTaxExempt));
			// The payee's Cusip is written under TaxExemptTaxCreditBondCUSIPNum here, while 1099-B
			// writes the same kind of value under CUSIPNum. Both go through FormatCUSIPNumberType.
			Ext.SetChildElementValue(form1099INTDetailElement, defaultNamespace + "TaxExemptTaxCreditBondCUSIPNum", FormatCUSIPNumberType(payee.Cusip));

			//----- State corrections for state 1 and state 2.

			FormatStateCorrectionType(payee.St1, payee.StTax1);
			// The state correction calls come after all detail elements and before the totals, the
			// same sequence as the other forms.
			FormatStateCorrectionType(payee.St2, payee.StTax2);

			//----- Adjust payer totals.

			currentPayerTotals.AddAmount("InterestIncomeAmt", payee.SL);
			currentPayerTotals.AddAmount("EarlyWithdrawalPenaltyAmt", payee.Penalty);
			currentPayerTotals.AddAmount("USSavingsBondsTreasObligIntAmt", payee.Bonds);
			currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax);
			currentPayerTotals.AddAmount("InvestmentExpenseAmt", payee.InvExp);
			currentPayerTotals.AddAmount("ForeignTaxesPaidAmt", payee.ForeignTax);
			currentPayerTotals.AddAmount("TaxExemptInterestAmt", payee.TaxExemptInt);
			currentPayerTotals.AddAmount("SpcfdPrvtActyBondInterestAmt", payee.BondInt);
			currentPayerTotals.AddAmount("MarketDiscountAmt", payee.MarketDiscount);
			currentPayerTotals.AddAmount("BondPremiumAmt", payee.BondPremium);
			currentPayerTotals.AddAmount("TreasuryObligBondPremiumAmt", payee.BondTreasury);
			currentPayerTotals.AddAmount("TaxExemptBondPremiumAmt", payee.BondTaxExempt);

			return form1099INTDetailElement;
		}
	}
}
