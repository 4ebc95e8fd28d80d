/*
 * Builds the per-recipient XML detail elements for Forms 1098-Q, 1098-T, 1099-A, 1099-B, 1099-C
 * and 1099-CAP, as part of the 2024 class that derives from EFileIrisA2A_2025. Each method creates
 * a form-specific child of the submission detail element under defaultNamespace. It then writes a
 * common header: the tax year from eFileRequest.YearToFile, the record id, the issuer office code,
 * and the void and corrected indicators. After the header come an optional previous-submission
 * group for corrected records, the recipient details and the form's own fields, with amounts,
 * dates and text passing through shared formatting helpers. Once the element is filled, each
 * method feeds the form's amounts into currentPayerTotals, the running totals shared by every
 * payee of the current payer, and returns the new element.
 */
using System.Xml.Linq;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
	public partial class EFileIrisA2A_2024 : EFileIrisA2A_2025
	{
		/// <summary>
		/// Create 1098-Q return in XML format.
		/// </summary>
		protected XElement CreateForm1098QDetailElement(XElement irSubmissionDetailElement, Payee1098Q payee)
		{

			// Created through Ext.CreateChildElement under irSubmissionDetailElement. Every value
			// below is set on this element, and the same element is what the method returns to its
			// caller.
			XElement form1098QDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098QDetail", false, true);
			// The tax year comes from the shared request rather than from the payee, so every
			// record built in one run carries the same year whatever the payee data holds.
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), allowEmptyString: false);
			// The issuer office code is given an empty string with allowEmptyString set to false.
			// What, if anything, appears in the XML for it is left to Ext.SetChildElementValue.
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "IssuerOfficeCd", "", allowEmptyString: false);
			// The void indicator is the constant "0". No payee field feeds it, so a record built
			// here is never marked void.
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "VoidInd", "0", allowEmptyString: false);
			// The indicator value comes from ConvertYesNoToDigitBool. The group below is decided
			// separately by an exact, case-sensitive test, so "y" or "Yes" never add the
			// previous-submission group, whatever the converter makes of them.
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), allowEmptyString: false);
			if (payee.Corrected == "Y")
			{
				// The previous-submission group is built from payee.Parent rather than from the
				// payee itself. It comes between the corrected indicator and the recipient
				// details.
				CreatePrevSubmittedRecRecipientGrpElement(form1098QDetailElement, payee.Parent);
			}
			// Recipient details are written after the header and the optional correction group and
			// before any form-specific field; the same helper takes the payee for all six forms in
			// this class.
			CreateRecipientDetailElement(form1098QDetailElement, payee);

			// The account number passes through FormatTextType with a limit argument of 30, the
			// same limit every form here uses for RecipientAccountNum.
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "PlanNum", FormatTextType(payee.PlanNo, 30), allowEmptyString: false);
			// The plan name gets a limit of 35, while the account and plan number above use 30.
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "PlanNameTxt", FormatTextType(payee.PlanName, 35), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "PlanSponsorEIN", FormatTINType(payee.SponsorEIN), allowEmptyString: false);
			// The annuity amount and its start date are written as a pair. Only the amount is
			// totalled below; the date and the accelerated indicator are not.
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AnnuityStartDtAmt", FormatUSDecimalAmountNNType(payee.AnnuityAmount), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AnnuityStartDt", FormatDateNoTimeZoneType(payee.AnnuityDate), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AcceleratedStartDtInd", ConvertYesNoToDigitBool(payee.DateAccelerated), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "TotalPremiumsAmt", FormatUSDecimalAmountNNType(payee.TotalPremium), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "QLACFMVAmt", FormatUSDecimalAmountNNType(payee.FMVQLAC), allowEmptyString: false);
			// The twelve monthly amounts run January to December. Each is both written here and
			// added to the totals below under the same element name.
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "JanuaryAmt", FormatUSDecimalAmountNNType(payee.JanAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "FebruaryAmt", FormatUSDecimalAmountNNType(payee.FebAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "MarchAmt", FormatUSDecimalAmountNNType(payee.MarAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AprilAmt", FormatUSDecimalAmountNNType(payee.AprAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "MayAmt", FormatUSDecimalAmountNNType(payee.MayAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "JuneAmt", FormatUSDecimalAmountNNType(payee.JunAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "JulyAmt", FormatUSDecimalAmountNNType(payee.JulAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AugustAmt", FormatUSDecimalAmountNNType(payee.AugAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "SeptemberAmt", FormatUSDecimalAmountNNType(payee.SepAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "OctoberAmt", FormatUSDecimalAmountNNType(payee.OctAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "NovemberAmt", FormatUSDecimalAmountNNType(payee.NovAmt), allowEmptyString: false);
			Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "DecemberAmt", FormatUSDecimalAmountNNType(payee.DecAmt), allowEmptyString: false);

			// TotalReportedAmt is registered with a null value and false. This is the first totals
			// call in 1098-Q, 1098-T, 1099-C and 1099-CAP; 1099-B makes it after its withholding
			// total, and 1099-A does not make it at all.
			currentPayerTotals.AddAmount("TotalReportedAmt", null, false);
			// Each totals key matches the element name written above, so a total lines up with its
			// element. Every amount in this form passes true as the third argument.
			currentPayerTotals.AddAmount("AnnuityStartDtAmt", payee.AnnuityAmount, true);
			currentPayerTotals.AddAmount("TotalPremiumsAmt", payee.TotalPremium, true);
			currentPayerTotals.AddAmount("QLACFMVAmt", payee.FMVQLAC, true);
			currentPayerTotals.AddAmount("JanuaryAmt", payee.JanAmt, true);
			currentPayerTotals.AddAmount("FebruaryAmt", payee.FebAmt, true);
			currentPayerTotals.AddAmount("MarchAmt", payee.MarAmt, true);
			currentPayerTotals.AddAmount("AprilAmt", payee.AprAmt, true);
			currentPayerTotals.AddAmount("MayAmt", payee.MayAmt, true);
			currentPayerTotals.AddAmount("JuneAmt", payee.JunAmt, true);
			currentPayerTotals.AddAmount("JulyAmt", payee.JulAmt, true);
			currentPayerTotals.AddAmount("AugustAmt", payee.AugAmt, true);
			currentPayerTotals.AddAmount("SeptemberAmt", payee.SepAmt, true);
			currentPayerTotals.AddAmount("OctoberAmt", payee.OctAmt, true);
			currentPayerTotals.AddAmount("NovemberAmt", payee.NovAmt, true);
			currentPayerTotals.AddAmount("DecemberAmt", payee.DecAmt, true);

			return form1098QDetailElement;
		}

		/// <summary>
		/// Follows the same header, correction and recipient sequence as 1098-Q. It writes five
		/// amounts and four indicators, and only the amounts go into the payer totals.
		/// </summary>
		protected XElement CreateForm1098TDetailElement(XElement irSubmissionDetailElement, Payee1098T payee)
		{
			XElement form1098TDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098TDetail", false, true);

			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "IssuerOfficeCd", "", allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "VoidInd", "0", allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), allowEmptyString: false);
			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1098TDetailElement, payee.Parent);
			}
			CreateRecipientDetailElement(form1098TDetailElement, payee);
			
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), allowEmptyString: false);
			// The payee's TinCertification flag supplies StudentTINSolicitationInd, converted by
			// the same yes/no helper as the other indicators.
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "StudentTINSolicitationInd", ConvertYesNoToDigitBool(payee.TinCertification), allowEmptyString: false);
			// Box1 supplies PaymentsReceivedQlfyExpnssAmt. It is also the first amount fed to the
			// totals below.
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "PaymentsReceivedQlfyExpnssAmt", FormatUSDecimalAmountNNType(payee.Box1), allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "PriorYearAdjustmentsAmt", FormatUSDecimalAmountNNType(payee.AdjPriorYear), allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "GrantsOrScholarshipsAmt", FormatUSDecimalAmountNNType(payee.Scholarships), allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "PYAdjGrantsOrScholarshipsAmt", FormatUSDecimalAmountNNType(payee.AdjScholarships), allowEmptyString: false);
			// The JanMarch flag supplies PymtRcvdIncldAmtSpcfdPeriodInd. The three flags from here
			// through GraduateStudentInd are written but never totalled.
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "PymtRcvdIncldAmtSpcfdPeriodInd", ConvertYesNoToDigitBool(payee.JanMarch), allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "HalfTimeStudentInd", ConvertYesNoToDigitBool(payee.HalfTime), allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "GraduateStudentInd", ConvertYesNoToDigitBool(payee.Graduate), allowEmptyString: false);
			Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "InsReimbursementOrRefundAmt", FormatUSDecimalAmountNNType(payee.InsContract), allowEmptyString: false);

			// All five amounts pass true as the third argument; none of the indicator fields is
			// added to the totals.
			currentPayerTotals.AddAmount("TotalReportedAmt", null, false);
			currentPayerTotals.AddAmount("PaymentsReceivedQlfyExpnssAmt", payee.Box1, true);
			currentPayerTotals.AddAmount("PriorYearAdjustmentsAmt", payee.AdjPriorYear, true);
			currentPayerTotals.AddAmount("GrantsOrScholarshipsAmt", payee.Scholarships, true);
			currentPayerTotals.AddAmount("PYAdjGrantsOrScholarshipsAmt", payee.AdjScholarships, true);
			currentPayerTotals.AddAmount("InsReimbursementOrRefundAmt", payee.InsContract, true);

			return form1098TDetailElement;
		}

		/// <summary>
		/// Writes the header, the correction group and the recipient details like the other forms,
		/// then the acquisition date, two amounts, a liability indicator and a property
		/// description.
		/// </summary>
		protected XElement CreateForm1099ADetailElement(XElement irSubmissionDetailElement, Payee1099A payee)
		{
			XElement form1099ADetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099ADetail", false, true);

			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), allowEmptyString: false);
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), allowEmptyString: false);
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "IssuerOfficeCd", "", allowEmptyString: false);
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "VoidInd", "0", allowEmptyString: false);
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), allowEmptyString: false);
			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1099ADetailElement, payee.Parent);
			}
			CreateRecipientDetailElement(form1099ADetailElement, payee);
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), allowEmptyString: false);
			// ADate supplies the abandonment or acquisition date, formatted by
			// FormatDateNoTimeZoneType like every date in this class.
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "AbandonmentOrAcquisitionDt", FormatDateNoTimeZoneType(payee.ADate), allowEmptyString: false);
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "PrincipalBalanceDueAmt", FormatUSDecimalAmountNNType(payee.DOut), allowEmptyString: false);
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "FairMarketValueAmt", FormatUSDecimalAmountNNType(payee.FMV), allowEmptyString: false);
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "PersonallyLiableInd", ConvertYesNoToDigitBool(payee.Liab), allowEmptyString: false);
			// The property description uses FormatLineExplanationType, the same helper used for
			// 1099-B and for the 1099-C debt description.
			Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "PropertyDesc", FormatLineExplanationType(payee.Description), allowEmptyString: false);

			// Only two amounts are totalled here, both with false. Unlike the other five forms in
			// this class, no TotalReportedAmt entry is made.
			currentPayerTotals.AddAmount("PrincipalBalanceDueAmt", payee.DOut, false);
			currentPayerTotals.AddAmount("FairMarketValueAmt", payee.FMV, false);

			return form1099ADetailElement;
		}
		#region FormDetailElement Creators

		/// <summary>
		/// Create 1099-B return in XML format.
		/// </summary>
		protected XElement CreateForm1099BDetailElement(XElement irSubmissionDetailElement, Payee1099B payee)
		{
			// Unlike the other methods, the variable here is named formDetailElement. It is still
			// the Form1099BDetail element, and it is what the method returns.
			XElement formDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099BDetail", false, true);

			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "IssuerOfficeCd", "", allowEmptyString: false);
			// FedStateFiling is read from the payer rather than the payee, and the test is an
			// exact "Y". When it passes, election elements for St1 and then St2 are written before
			// VoidInd. This is the only form here that adds anything between IssuerOfficeCd and
			// VoidInd.
			if (payee.Payer.FedStateFiling == "Y")
			{
				// Both state codes are passed even if one is empty; how an empty state is handled
				// is left to CreateCFSFElectionStateElement.
				CreateCFSFElectionStateElement(formDetailElement, payee.St1);
				CreateCFSFElectionStateElement(formDetailElement, payee.St2);

			}
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "VoidInd", "0", allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), allowEmptyString: false);
			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
			}
			CreateRecipientDetailElement(formDetailElement, payee);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), allowEmptyString: false);
			// TinNot supplies SecondTINNoticeInd through the yes/no converter.
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SecondTINNoticeInd", ConvertYesNoToDigitBool(payee.TinNot), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CUSIPNum", FormatCUSIPNumberType(payee.Cusip), allowEmptyString: false);
			// The FATCA indicator comes from payee.Payer, so every payee of one payer gets the
			// same value.
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FATCAFilingRequirementInd", ConvertYesNoToDigitBool(payee.Payer.Fatca), allowEmptyString: false);
			// Form8949Code is written exactly as stored, with no formatting helper, unlike the
			// surrounding fields.
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "Form8949ApplicableCheckboxCd", payee.Form8949Code, allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PropertyDesc", FormatLineExplanationType(payee.Description), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "AcquiredDt", FormatDateNoTimeZoneType(payee.AcqDate), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "SoldOrDisposedDt", FormatDateNoTimeZoneType(payee.SDate), allowEmptyString: false);
			// Proceeds uses FormatUSDecimalAmountType, not the NN variant used for most amounts.
			// The four contract profit/loss amounts below use it as well.
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ProceedsAmt", FormatUSDecimalAmountType(payee.Proceeds), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CostOrOtherBasisAmt", FormatUSDecimalAmountNNType(payee.CostBasis), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "AccruedMarketDiscountAmt", FormatUSDecimalAmountNNType(payee.MarketDiscount), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "NondeductibleWashSaleLossAmt", FormatUSDecimalAmountNNType(payee.LossDisallowed), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "ShortTermGainLossInd", ConvertYesNoToDigitBool(payee.ShortTerm), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "LongTermGainLossInd", ConvertYesNoToDigitBool(payee.LongTerm), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "OrdinaryInd", ConvertYesNoToDigitBool(payee.Ordinary), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CollectiblesInd", ConvertYesNoToDigitBool(payee.Collectibles), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "QOFInd", ConvertYesNoToDigitBool(payee.QOF), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSDecimalAmountNNType(payee.FedTax), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "NoncoveredSecurityInd", ConvertYesNoToDigitBool(payee.NonCovered), allowEmptyString: false);

			// GpInd drives two indicators from one field. For example, GpInd "1" gives
			// GrossProceedsInd from "Y" and NetProceedsInd from "N", and "2" gives the reverse.
			// Any other value, including null, gives "N" to both.
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "GrossProceedsInd", ConvertYesNoToDigitBool(payee.GpInd == "1" ? "Y" : "N"), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "NetProceedsInd", ConvertYesNoToDigitBool(payee.GpInd == "2" ? "Y" : "N"), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "LossNotAllowedInd", ConvertYesNoToDigitBool(payee.NoLoss), allowEmptyString: false);
			// The four contract profit/loss amounts come from Prof, LastUnProf, ThisUnProf and
			// AggProf, in that order. Each is totalled below with false.
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "TYClosedContractProfitLossAmt", FormatUSDecimalAmountType(payee.Prof), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "PriorYrOpenCntrctProfitLossAmt", FormatUSDecimalAmountType(payee.LastUnProf), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CYOpenCntrctProfitLossAmt", FormatUSDecimalAmountType(payee.ThisUnProf), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "CntrctAggregateProfitLossAmt", FormatUSDecimalAmountType(payee.AggProf), allowEmptyString: false);

			// BasisToIRS supplies BasisReportedInd. BarterAmt follows it and is the last federal
			// value before the state elements.
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "BasisReportedInd", ConvertYesNoToDigitBool(payee.BasisToIRS), allowEmptyString: false);
			Ext.SetChildElementValue(formDetailElement, defaultNamespace + "BarterAmt", FormatUSDecimalAmountNNType(payee.Barter), allowEmptyString: false);

			//	add state elements to this element
			SetStateElements(payee.St1, payee.StTax1, formDetailElement);
			// The second state pair follows the first, and each state code goes with its own tax
			// amount, so St2 is paired with StTax2.
			SetStateElements(payee.St2, payee.StTax2, formDetailElement);

			// Totals
			currentPayerTotals.AddAmount("FederalIncomeTaxWithheldAmt", payee.FedTax, false);
			// Here the withholding total is added before TotalReportedAmt. Of the amounts that
			// follow, only ProceedsAmt and BarterAmt pass true.
			currentPayerTotals.AddAmount("TotalReportedAmt", null, false);
			currentPayerTotals.AddAmount("ProceedsAmt", payee.Proceeds, true);
			currentPayerTotals.AddAmount("CostOrOtherBasisAmt", payee.CostBasis, false);
			currentPayerTotals.AddAmount("AccruedMarketDiscountAmt", payee.MarketDiscount, false);
			currentPayerTotals.AddAmount("NondeductibleWashSaleLossAmt", payee.LossDisallowed, false);
			currentPayerTotals.AddAmount("TYClosedContractProfitLossAmt", payee.Prof, false);
			currentPayerTotals.AddAmount("PriorYrOpenCntrctProfitLossAmt", payee.LastUnProf, false);
			currentPayerTotals.AddAmount("CYOpenCntrctProfitLossAmt", payee.ThisUnProf, false);
			currentPayerTotals.AddAmount("CntrctAggregateProfitLossAmt", payee.AggProf, false);
			currentPayerTotals.AddAmount("BarterAmt", payee.Barter, true);

			return formDetailElement;
		}
		#endregion FormDetailElement Creators

		/// <summary>
		/// Create 1099-C return in XML format.
		/// </summary>
		protected XElement CreateForm1099CDetailElement(XElement irSubmissionDetailElement, Payee1099C payee)
		{
			// Writes the shared header, the correction group and the recipient details, then the
			// event date, the debt amounts, the description, the liability indicator, the event
			// code and the fair market value.
			XElement form1099CDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099CDetail", false, true);

			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "IssuerOfficeCd", "", allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "VoidInd", "0", allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), allowEmptyString: false);
			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1099CDetailElement, payee.Parent);
			}
			CreateRecipientDetailElement(form1099CDetailElement, payee);

			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), allowEmptyString: false);
			// DateIdEvent supplies the identifiable event date, and IdEventCode supplies its code
			// further down. The two are not written next to each other.
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "IdentifiableEventDt", FormatDateNoTimeZoneType(payee.DateIdEvent), allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "DebtDischargeAmt", FormatUSDecimalAmountNNType(payee.AmtDebt), allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "InterestAmt", FormatUSDecimalAmountNNType(payee.Interest), allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "DebtDesc", FormatLineExplanationType(payee.Description), allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "DebtorLiableDebtRepaymentInd", ConvertYesNoToDigitBool(payee.Liab), allowEmptyString: false);
			// IdEventCode is written as stored, without any formatting helper.
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "IdentifiableEventCd", payee.IdEventCode, allowEmptyString: false);
			Ext.SetChildElementValue(form1099CDetailElement, defaultNamespace + "FairMarketValueAmt", FormatUSDecimalAmountNNType(payee.FMV), allowEmptyString: false);

			// Of the three amounts, only DebtDischargeAmt passes true; InterestAmt and
			// FairMarketValueAmt pass false.
			currentPayerTotals.AddAmount("TotalReportedAmt", null, false);
			currentPayerTotals.AddAmount("DebtDischargeAmt", payee.AmtDebt, true);
			currentPayerTotals.AddAmount("InterestAmt", payee.Interest, false);
			currentPayerTotals.AddAmount("FairMarketValueAmt", payee.FMV, false);

			return form1099CDetailElement;
		}


		/// <summary>
		/// Create 1099-CAP return in XML format.
		/// </summary>
		protected XElement CreateForm1099CAPDetailElement(XElement irSubmissionDetailElement, Payee1099CAP payee)
		{
			XElement form1099CAPDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099CAPDetail", false, true);

			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile), allowEmptyString: false);
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString(), allowEmptyString: false);
			// This form passes null for the issuer office code where the other five pass an empty
			// string. The outcome for each case is decided by Ext.SetChildElementValue.
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "IssuerOfficeCd", null, allowEmptyString: false);
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "VoidInd", "0", allowEmptyString: false);
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected), allowEmptyString: false);
			if (payee.Corrected == "Y")
			{
				CreatePrevSubmittedRecRecipientGrpElement(form1099CAPDetailElement, payee.Parent);
			}
			CreateRecipientDetailElement(form1099CAPDetailElement, payee);

			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30), allowEmptyString: false);
			// SDate supplies the sale or exchange date, formatted the same way as the dates in the
			// other forms.
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "SaleOrExchangeDt", FormatDateNoTimeZoneType(payee.SDate), allowEmptyString: false);
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "AggregateReceivedAmt", FormatUSDecimalAmountNNType(payee.AggRecd), allowEmptyString: false);
			// Shares is cast to int? before FormatTotalNumberNonNegativeType receives it, so the
			// helper always works on a nullable integer.
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "SharesExchangedCnt", FormatTotalNumberNonNegativeType((int?)payee.Shares), allowEmptyString: false);
			// The class of stock text gets a limit argument of 10, the smallest limit passed to
			// FormatTextType in this class.
			Ext.SetChildElementValue(form1099CAPDetailElement, defaultNamespace + "StockClassDesc", FormatTextType(payee.ClassesStock, 10), allowEmptyString: false);

			// AggregateReceivedAmt is the only value totalled for this form, with true. The share
			// count and the stock class are written but not added to the totals.
			currentPayerTotals.AddAmount("TotalReportedAmt", null, false);
			currentPayerTotals.AddAmount("AggregateReceivedAmt", payee.AggRecd, true);

			return form1099CAPDetailElement;
		}
	}
}
