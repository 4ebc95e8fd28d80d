/*
 * Builds the per-payee detail elements of an information-return XML submission.
 * CreateFormDetailElement checks the payee's runtime type and hands it to the matching form
 * builder. Each builder appends one detail element under the submission detail element and writes,
 * in a fixed sequence, the same header fields (tax year, record id, office code, void and
 * corrected flags), an optional previous-submission group, the recipient detail and account
 * number, and then the form's own fields. Each builder ends by adding its money amounts to
 * currentPayerTotals, which is shared state summed across every payee of the current payer, so it
 * must already exist before any builder runs. CreateStateLocalTaxGrpElement is a helper that adds
 * a state and local withholding group under a given form detail element, or nothing when the state
 * is not recognised.
 */
using QuaveNix.Data;
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Web;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2024 : EFileIrisA2A_2025
    {
        /// <summary>
        /// Produces the state and local tax group under the form detail element and returns it, or
        /// returns null and writes nothing when the state is blank or not a key in
        /// StatesList.Default. In that case all local values and the special-entries text are
        /// dropped as well, because everything below is nested inside the state check. Callers
        /// therefore have to accept a null result. The state fields are always written together
        /// once the state is accepted, while the local group is conditional.
        /// </summary>
        private XElement CreateStateLocalTaxGrpElement(XElement formDetailElement, string state, string stateIdNum, decimal? stateIncome,
            decimal? stateTax, decimal? stateDist, string local, decimal? localIncome, decimal? localTax, decimal? localDist, string special)
        {
            XElement result = null;
            // The whitespace test runs first so a null state never reaches ContainsKey. For
            // example, a state of "  " is rejected there, before the dictionary is consulted.
            if (!string.IsNullOrWhiteSpace(state) && StatesList.Default.ContainsKey(state))
            {
                result = Ext.CreateChildElement(formDetailElement, defaultNamespace + "StateLocalTaxGrp", true, true);
                // The abbreviation sits directly on the group element, while the id and the
                // amounts go into the nested StateTaxGrp created next.
                Ext.SetChildElementValue(result, defaultNamespace + "StateAbbreviationCd", FormatStateType(state));
                XElement stateTaxGrp = Ext.CreateChildElement(result, defaultNamespace + "StateTaxGrp", true, true);
                // stateIdNum is written as passed, with no formatting or length limit, unlike the
                // amounts around it.
                Ext.SetChildElementValue(stateTaxGrp, defaultNamespace + "StateIdNum", stateIdNum);
                Ext.SetChildElementValue(stateTaxGrp, defaultNamespace + "StateTaxWithheldAmt", FormatUSDecimalAmountNNType(stateTax));
                Ext.SetChildElementValue(stateTaxGrp, defaultNamespace + "StateIncomeAmt", FormatUSDecimalAmountNNType( stateIncome));
                Ext.SetChildElementValue(stateTaxGrp, defaultNamespace + "StateDistributionAmt", FormatUSDecimalAmountNNType(stateDist));
                // Any one local input is enough to create the local group. For example, with local
                // null and only localTax = 12.50, a LocalTaxGrp is still written, and its name,
                // income and distribution values come from formatting null inputs.
                if (!string.IsNullOrWhiteSpace(local) || localIncome.HasValue || localTax.HasValue || localDist.HasValue)
                {
                    XElement localTaxGrp = Ext.CreateChildElement(result, defaultNamespace + "LocalTaxGrp", true, true);
                    Ext.SetChildElementValue(localTaxGrp, defaultNamespace + "LocalTaxWithheldAmt", FormatUSDecimalAmountNNType(localTax));
                    Ext.SetChildElementValue(localTaxGrp, defaultNamespace + "LocalIncomeAmt", FormatUSDecimalAmountNNType(localIncome));
                    // The locality name goes through FormatTextType with 20 as its length
                    // argument, the same helper and pattern used for the other free-text fields in
                    // this file.
                    Ext.SetChildElementValue(localTaxGrp, defaultNamespace + "LocalityNm", FormatTextType(local, 20));
                    Ext.SetChildElementValue(localTaxGrp, defaultNamespace + "LocalDistributionAmt", FormatUSDecimalAmountNNType(localDist));
                }
                // The special-entries text is written on the outer group after the optional local
                // group, whether or not the local group was created.
                Ext.SetChildElementValue(result, defaultNamespace + "SpecialDataEntriesTxt", FormatTextType(special, 60));
            }
            return result;
        }

        /// <summary>
        /// Picks the form builder by trying each payee subtype in turn with an `as` cast and
        /// returns the element built by the first one that matches. Because the checks run in this
        /// fixed order, a type that derived from another listed type would be caught by whichever
        /// check comes first. A null payee fails every cast and falls through to the exception at
        /// the end.
        /// </summary>
        protected XElement CreateFormDetailElement(XElement irSubmissionDetailElement, Payee payee)
        {
            Payee1097BTC payee1097BTC = payee as Payee1097BTC;
            if (payee1097BTC != null) return CreateForm1097BTCDetailElement(irSubmissionDetailElement, payee1097BTC);
            Payee1098 payee1098 = payee as Payee1098;
            if (payee1098 != null) return CreateForm1098DetailElement(irSubmissionDetailElement, payee1098);
            Payee1098C payee1098C = payee as Payee1098C;
            if (payee1098C != null) return CreateForm1098CDetailElement(irSubmissionDetailElement, payee1098C);
            Payee1098E payee1098E = payee as Payee1098E;
            if (payee1098E != null) return CreateForm1098EDetailElement(irSubmissionDetailElement, payee1098E);
            Payee1098F payee1098F = payee as Payee1098F;
            if (payee1098F != null) return CreateForm1098FDetailElement(irSubmissionDetailElement, payee1098F);
            Payee1098Q payee1098Q = payee as Payee1098Q;
            if (payee1098Q != null) return CreateForm1098QDetailElement(irSubmissionDetailElement, payee1098Q);
            Payee1098T payee1098T = payee as Payee1098T;
            if (payee1098T != null) return CreateForm1098TDetailElement(irSubmissionDetailElement, payee1098T);
            Payee1099A payee1099A = payee as Payee1099A;
            if (payee1099A != null) return CreateForm1099ADetailElement(irSubmissionDetailElement, payee1099A);
            Payee1099B payee1099B = payee as Payee1099B;
            if (payee1099B != null) return CreateForm1099BDetailElement(irSubmissionDetailElement, payee1099B);
            Payee1099C payee1099C = payee as Payee1099C;
            if (payee1099C != null) return CreateForm1099CDetailElement(irSubmissionDetailElement, payee1099C);
            Payee1099CAP payee1099CAP = payee as Payee1099CAP;
            if (payee1099CAP != null) return CreateForm1099CAPDetailElement(irSubmissionDetailElement, payee1099CAP);
            Payee1099DIV payee1099DIV = payee as Payee1099DIV;
            if (payee1099DIV != null) return CreateForm1099DIVDetailElement(irSubmissionDetailElement, payee1099DIV);
            Payee1099G payee1099G = payee as Payee1099G;
            if (payee1099G != null) return CreateForm1099GDetailElement(irSubmissionDetailElement, payee1099G);
            Payee1099INT payee1099INT = payee as Payee1099INT;
            if (payee1099INT != null) return CreateForm1099INTDetailElement(irSubmissionDetailElement, payee1099INT);
            Payee1099K payee1099K = payee as Payee1099K;
            if (payee1099K != null) return CreateForm1099KDetailElement(irSubmissionDetailElement, payee1099K);
            Payee1099LS payee1099LS = payee as Payee1099LS;
            if (payee1099LS != null) return CreateForm1099LSDetailElement(irSubmissionDetailElement, payee1099LS);
            Payee1099LTC payee1099LTC = payee as Payee1099LTC;
            if (payee1099LTC != null) return CreateForm1099LTCDetailElement(irSubmissionDetailElement, payee1099LTC);
            Payee1099MISC payee1099MISC = payee as Payee1099MISC;
            if (payee1099MISC != null) return CreateForm1099MISCDetailElement(irSubmissionDetailElement, payee1099MISC);
            Payee1099NEC payee1099NEC = payee as Payee1099NEC;
            if (payee1099NEC != null) return CreateForm1099NECDetailElement(irSubmissionDetailElement, payee1099NEC);
            Payee1099OID payee1099OID = payee as Payee1099OID;
            if (payee1099OID != null) return CreateForm1099OIDDetailElement(irSubmissionDetailElement, payee1099OID);
            Payee1099PATR payee1099PATR = payee as Payee1099PATR;
            if (payee1099PATR != null) return CreateForm1099PATRDetailElement(irSubmissionDetailElement, payee1099PATR);
            Payee1099Q payee1099Q = payee as Payee1099Q;
            if (payee1099Q != null) return CreateForm1099QDetailElement(irSubmissionDetailElement, payee1099Q);
            Payee1099R payee1099R = payee as Payee1099R;
            if (payee1099R != null) return CreateForm1099RDetailElement(irSubmissionDetailElement, payee1099R);
            Payee1099S payee1099S = payee as Payee1099S;
            if (payee1099S != null) return CreateForm1099SDetailElement(irSubmissionDetailElement, payee1099S);
            Payee1099SA payee1099SA = payee as Payee1099SA;
            if (payee1099SA != null) return CreateForm1099SADetailElement(irSubmissionDetailElement, payee1099SA);
            Payee1099SB payee1099SB = payee as Payee1099SB;
            if (payee1099SB != null) return CreateForm1099SBDetailElement(irSubmissionDetailElement, payee1099SB);
            Payee3921 payee3921 = payee as Payee3921;
            if (payee3921 != null) return CreateForm3921DetailElement(irSubmissionDetailElement, payee3921);
            Payee3922 payee3922 = payee as Payee3922;
            if (payee3922 != null) return CreateForm3922DetailElement(irSubmissionDetailElement, payee3922);
            Payee5498 payee5498 = payee as Payee5498;
            if (payee5498 != null) return CreateForm5498DetailElement(irSubmissionDetailElement, payee5498);
            Payee5498ESA payee5498ESA = payee as Payee5498ESA;
            if (payee5498ESA != null) return CreateForm5498ESADetailElement(irSubmissionDetailElement, payee5498ESA);
            Payee5498SA payee5498SA = payee as Payee5498SA;
            if (payee5498SA != null) return CreateForm5498SADetailElement(irSubmissionDetailElement, payee5498SA);
            PayeeW2G payeeW2G = payee as PayeeW2G;
            if (payeeW2G != null) return CreateFormW2GDetailElement(irSubmissionDetailElement, payeeW2G);
            // Reached for null payees and for any Payee type not listed above. Nothing is appended
            // to the submission in that case, because no builder has run yet.
            throw new Exception("Unsupported Form type");
        }

        /// <summary>
        /// Writes one 1097-BTC detail element, with its header, recipient data, bond fields and
        /// twelve monthly credit amounts, and then adds the credit totals to currentPayerTotals.
        /// </summary>
        protected XElement CreateForm1097BTCDetailElement(XElement irSubmissionDetailElement, Payee1097BTC payee)
        {
            XElement form1097BTCDetail = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1097BTCDetail");
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "IssuerOfficeCd", ""); // Optional
            // VoidInd is hard-coded to "0", so no builder in this file produces a voided record.
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "VoidInd", "0");
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            // Only the exact string "Y" adds the previous-submission group. A value such as "y" or
            // null skips it, even though CorrectedInd above is derived from the same field by
            // ConvertYesNoToDigitBool. The group is built from payee.Parent, not from the payee
            // itself.
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1097BTCDetail, payee.Parent);
            }
            // The recipient detail is written after the corrected flags and before the account
            // number, keeping the same sequence every builder in this file uses.
            CreateRecipientDetailElement(form1097BTCDetail, payee);
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // A single Issuer value sets two indicators. "1" marks BondIssuerInd, "2" marks
            // EntityRcvdBondDistriCreditInd, and any other value, null included, passes "N" to
            // both. For example, Issuer "2" gives BondIssuerInd from "N" and
            // EntityRcvdBondDistriCreditInd from "Y".
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "BondIssuerInd", ConvertYesNoToDigitBool(payee.Issuer == "1" ? "Y" : "N"));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "EntityRcvdBondDistriCreditInd", ConvertYesNoToDigitBool(payee.Issuer == "2" ? "Y" : "N"));
            // A null TotalAggregate is written as 0 here. The monthly amounts below are passed
            // through unchanged, nulls included.
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "TotalCreditsAmt", FormatUSDecimalAmountNNType(payee.TotalAggregate ?? 0));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "IssuerAssignedUniqueIdCd", payee.Code);
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "IssuerAssignedUniqueId", FormatTextType(payee.UniqueId, 39));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "BondTypeCd", payee.BondType);
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "JanuaryAmt", FormatUSDecimalAmountNNType(payee.Amt1));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "FebruaryAmt", FormatUSDecimalAmountNNType(payee.Amt2));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "MarchAmt", FormatUSDecimalAmountNNType(payee.Amt3));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "AprilAmt", FormatUSDecimalAmountNNType(payee.Amt4));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "MayAmt", FormatUSDecimalAmountNNType(payee.Amt5));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "JuneAmt", FormatUSDecimalAmountNNType(payee.Amt6));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "JulyAmt", FormatUSDecimalAmountNNType(payee.Amt7));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "AugustAmt", FormatUSDecimalAmountNNType(payee.Amt8));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "SeptemberAmt", FormatUSDecimalAmountNNType(payee.Amt9));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "OctoberAmt", FormatUSDecimalAmountNNType(payee.Amt10));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "NovemberAmt", FormatUSDecimalAmountNNType(payee.Amt11));
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "DecemberAmt", FormatUSDecimalAmountNNType(payee.Amt12));
            // Free-text comments are passed to FormatTextType with a length argument of 100.
            Ext.SetChildElementValue(form1097BTCDetail, defaultNamespace + "AdditionalInformationTxt", FormatTextType(payee.Comments, 100));
            
            currentPayerTotals.AddAmount("TotalReportedAmt", null); // not part of this form
            // The keys passed to AddAmount match the element names written above, so each
            // per-payer total is tied to its element by name. TotalAggregate is passed here
            // without the ?? 0 that the element uses.
            currentPayerTotals.AddAmount("TotalCreditsAmt", payee.TotalAggregate, true);
            // The twelve monthly amounts add to twelve separate running totals, which build up
            // across all payees of the same payer.
            currentPayerTotals.AddAmount("JanuaryAmt", payee.Amt1, true);
            currentPayerTotals.AddAmount("FebruaryAmt", payee.Amt2, true);
            currentPayerTotals.AddAmount("MarchAmt", payee.Amt3, true);
            currentPayerTotals.AddAmount("AprilAmt", payee.Amt4, true);
            currentPayerTotals.AddAmount("MayAmt", payee.Amt5, true);
            currentPayerTotals.AddAmount("JuneAmt", payee.Amt6, true);
            currentPayerTotals.AddAmount("JulyAmt", payee.Amt7, true);
            currentPayerTotals.AddAmount("AugustAmt", payee.Amt8, true);
            currentPayerTotals.AddAmount("SeptemberAmt", payee.Amt9, true);
            currentPayerTotals.AddAmount("OctoberAmt", payee.Amt10, true);
            currentPayerTotals.AddAmount("NovemberAmt", payee.Amt11, true);
            currentPayerTotals.AddAmount("DecemberAmt", payee.Amt12, true);

            return form1097BTCDetail;
        }

        /// <summary>
        /// Writes one 1098 detail element with the mortgage amounts, dates, property details and
        /// free text, and then totals the five money amounts.
        /// </summary>
        protected XElement CreateForm1098DetailElement(XElement irSubmissionDetailElement, Payee1098 payee)
        {
            XElement form1098Detail = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098Detail");
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "IssuerOfficeCd", ""); // Optional
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "VoidInd", "0");
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1098Detail, payee.Parent);
            }
            CreateRecipientDetailElement(form1098Detail, payee);
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "MortgageInterestReceivedAmt", FormatUSDecimalAmountNNType(payee.MInt));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "OutstandingMortgPrincipalAmt", FormatUSDecimalAmountNNType(payee.OutstandingMtg));
            // The origination date goes through FormatDateNoTimeZoneType, the same helper the
            // other builders in this file use for their date fields.
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "MortgageOriginationDt", FormatDateNoTimeZoneType(payee.MtgDate));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "OverpaidInterestRefundAmt", FormatUSDecimalAmountNNType(payee.Refund));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "MortgageInsurancePremiumsAmt", FormatUSDecimalAmountNNType(payee.InsPrem));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "PrinResPurchasePointsPaidAmt", FormatUSDecimalAmountNNType(payee.Points));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "PropAddrSameBorrowerAddrInd", ConvertYesNoToDigitBool(payee.BorrowerAddressSame));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "PropertyDesc", FormatTextType(payee.PropAddress, 1000));
            // The null-conditional keeps a missing property count as a null string instead of
            // throwing. For example, NumProp = 2 passes "2" and NumProp = null passes null to
            // FormatTotalNumberNonNegativeType.
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "PropertiesSecuringMortgageCnt", FormatTotalNumberNonNegativeType(payee.NumProp?.ToString()));
            Ext.SetChildElementValue(form1098Detail, defaultNamespace + "OtherTxt", FormatTextType(payee.Other, 150));

            // Only money amounts are totaled. The origination date, the property count and the
            // indicator are written to the element but never reach currentPayerTotals.
            currentPayerTotals.AddAmount("TotalReportedAmt", null); // not part of this form
            currentPayerTotals.AddAmount("MortgageInterestReceivedAmt", payee.MInt, true);
            currentPayerTotals.AddAmount("OutstandingMortgPrincipalAmt", payee.OutstandingMtg, true);
            currentPayerTotals.AddAmount("OverpaidInterestRefundAmt", payee.Refund, true);
            currentPayerTotals.AddAmount("MortgageInsurancePremiumsAmt", payee.InsPrem, true);
            currentPayerTotals.AddAmount("PrinResPurchasePointsPaidAmt", payee.Points, true);

            return form1098Detail;
        }

        /// <summary>
        /// Writes one 1098-C detail element for a vehicle donation, with its vehicle details, sale
        /// data, certification flags and an optional goods-and-services group, and then totals the
        /// proceeds and the value of goods and services.
        /// </summary>
        protected XElement CreateForm1098CDetailElement(XElement irSubmissionDetailElement, Payee1098C payee)
        {
            XElement form1098CDetail = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098CDetail");
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "IssuerOfficeCd", ""); // Optional
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "VoidInd", "0");
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1098CDetail, payee.Parent);
            }
            CreateRecipientDetailElement(form1098CDetail, payee);
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "ContributionDt", FormatDateNoTimeZoneType(payee.ContributionDate));
            // The odometer reading is formatted as a non-negative integer, with 12 passed as the
            // helper's length argument.
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "OdometerMileageQty", FormatIntegerNNType(payee.Odometer, 12));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "VehicleModelYr", FormatYearType(payee.VehicleYear));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "VehicleMakeNameTxt", FormatTextType(payee.VehicleMake, 20));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "VehicleModelNameTxt", FormatTextType(payee.VehicleModel, 25));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "VINOrOtherIdNum", FormatTextType(payee.VIN, 25));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "CertifiesVehSoldToUnrltPrtyInd", ConvertYesNoToDigitBool(payee.ArmsLength));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "SaleDt", FormatDateNoTimeZoneType(payee.SaleDate));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "GrossProceedsFromSaleOfVehAmt", FormatUSDecimalAmountNNType(payee.Proceeds));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "CertifiesVehicleNotTrnsfrInd", ConvertYesNoToDigitBool(payee.Improvements));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "CertifiesVehTrnsfrToNeedyInd", ConvertYesNoToDigitBool(payee.BelowFMV));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "CertifiesDetailedImprvDesc", FormatTextType(payee.Description, 1000));
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "GoodsAndServicesYesInd", ConvertYesNoToDigitBool(payee.ServExchange));
            // The No indicator is the opposite of the raw field. ServExchange "Y" gives the No
            // indicator "N", and any other value, null included, gives it "Y". The Yes indicator
            // above converts ServExchange directly, so for ServExchange = null the No indicator is
            // built from "Y".
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "GoodsAndServicesNoInd", ConvertYesNoToDigitBool(payee.ServExchange == "Y" ? "N" : "Y"));
            // The goods-and-services group is added only for the exact value "Y", so its value,
            // description and religious-benefit flag are left out for every other value.
            if (payee.ServExchange == "Y")
            {
                XElement goodsAndServicesGrp = Ext.CreateChildElement(form1098CDetail, defaultNamespace + "GoodsAndServicesGrp");
                Ext.SetChildElementValue(goodsAndServicesGrp, defaultNamespace + "ValueOfGoodsAndSrvcForVehAmt", FormatUSDecimalAmountNNType(payee.ServValue));
                Ext.SetChildElementValue(goodsAndServicesGrp, defaultNamespace + "GoodsAndServicesDesc", FormatTextType(payee.ServDescription, 1000));
                Ext.SetChildElementValue(goodsAndServicesGrp, defaultNamespace + "IntangibleReligiousBenefitsInd", ConvertYesNoToDigitBool(payee.ServReligious));
            }
            Ext.SetChildElementValue(form1098CDetail, defaultNamespace + "VehClaimDedUnderSpcfdAmtInd", ConvertYesNoToDigitBool(payee.Limit500));

            currentPayerTotals.AddAmount("TotalReportedAmt", null); // not part of this form
            currentPayerTotals.AddAmount("GrossProceedsFromSaleOfVehAmt", payee.Proceeds, true);
            // ServValue is added to the totals whether or not the goods-and-services group above
            // was written.
            currentPayerTotals.AddAmount("ValueOfGoodsAndSrvcForVehAmt", payee.ServValue, true);

            return form1098CDetail;
        }

        /// <summary>
        /// Writes one 1098-E detail element with the student loan interest amount and the
        /// origination-fee indicator, and then totals that interest amount.
        /// </summary>
        protected XElement CreateForm1098EDetailElement(XElement irSubmissionDetailElement, Payee1098E payee)
        {
            XElement form1098EDetail = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098EDetail");
            Ext.SetChildElementValue(form1098EDetail, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098EDetail, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098EDetail, defaultNamespace + "IssuerOfficeCd", ""); // Optional
            Ext.SetChildElementValue(form1098EDetail, defaultNamespace + "VoidInd", "0");
            Ext.SetChildElementValue(form1098EDetail, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1098EDetail, payee.Parent);
            }
            CreateRecipientDetailElement(form1098EDetail, payee);
            Ext.SetChildElementValue(form1098EDetail, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(form1098EDetail, defaultNamespace + "StudentLoanIntRcvdByLenderAmt", FormatUSDecimalAmountNNType(payee.StudentLoanInt));
            // This indicator is the only form-specific field besides the interest amount, and it
            // is not totaled.
            Ext.SetChildElementValue(form1098EDetail, defaultNamespace + "NotLoanOrigFeeOrCapInterestInd", ConvertYesNoToDigitBool(payee.LoanOrig));

            currentPayerTotals.AddAmount("TotalReportedAmt", null); // not part of this form
            currentPayerTotals.AddAmount("StudentLoanIntRcvdByLenderAmt", payee.StudentLoanInt, true);

            return form1098EDetail;
        }

        /// <summary>
        /// Writes one 1098-F detail element with the settlement amounts, the order date, the court
        /// and case data, and a form code, and then totals the four amounts.
        /// </summary>
        protected XElement CreateForm1098FDetailElement(XElement irSubmissionDetailElement, Payee1098F payee)
        {
            XElement form1098FDetail = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098FDetail");
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "IssuerOfficeCd", ""); // Optional
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "VoidInd", "0");
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));
            if (payee.Corrected == "Y")
            {
                CreatePrevSubmittedRecRecipientGrpElement(form1098FDetail, payee.Parent);
            }
            CreateRecipientDetailElement(form1098FDetail, payee);
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "TotalAmt", FormatUSDecimalAmountNNType(payee.RequiredAmt));
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "ViolationOrPotViolationAmt", FormatUSDecimalAmountNNType(payee.ViolationAmt));
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "RestitutionOrRemediationAmt", FormatUSDecimalAmountNNType(payee.RestitutionAmt));
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "ComplianceAmt", FormatUSDecimalAmountNNType(payee.ComplianceAmt));
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "SuitOrderOrAgreementDt", FormatDateNoTimeZoneType(payee.OrderDate));
            // Court or entity name and case description use their own formatters,
            // FormatNameTextType and FormatLineExplanationType, instead of FormatTextType with a
            // length.
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "CourtOrEntityNm", FormatNameTextType(payee.Jurisdiction));
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "CaseNum", FormatTextType(payee.CaseNum, 30));
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "CaseNameOrPartiesNamesSOATxt", FormatLineExplanationType(payee.MatterDesc));
            // The code is copied to a local so it can be replaced before it is written.
            string cd = payee.Code;
            // A null cd is checked first because a null key would make the dictionary throw.
            if (cd == null || !Payee1098F.CodesList.Default.ContainsKey(cd))
            {
                // Any code that is null or not a key of Payee1098F.CodesList.Default is written as
                // "E" instead. For example, a code missing from that list, or a null code, both
                // produce "E".
                cd = "E";
            }
            Ext.SetChildElementValue(form1098FDetail, defaultNamespace + "Form1098FCd", cd);

            // The four totals below use the same names as the amount elements written above. The
            // order date, the case fields and the code are not totaled.
            currentPayerTotals.AddAmount("TotalReportedAmt", null); // not part of this form
            currentPayerTotals.AddAmount("TotalAmt", payee.RequiredAmt, true);
            currentPayerTotals.AddAmount("ViolationOrPotViolationAmt", payee.ViolationAmt, true);
            currentPayerTotals.AddAmount("RestitutionOrRemediationAmt", payee.RestitutionAmt, true);
            currentPayerTotals.AddAmount("ComplianceAmt", payee.ComplianceAmt, true);

            return form1098FDetail;
        }
    }
}
