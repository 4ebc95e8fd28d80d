/*
 * Builds the per-payee detail elements of an IRS A2A information-return XML submission for Forms
 * 1097-BTC, 1098, 1098-C, 1098-E, 1098-F, 1098-Q, 1098-T and 1099-A. Each method follows the same
 * sequence: create the form's detail element under the given submission-detail parent, write the
 * header fields, add the previous-submission group for corrected records, add the recipient
 * detail, then write the form's own fields through the shared Format and Convert helpers. Each
 * method then adds the payee's amount fields to the shared currentPayerTotals field, under keys
 * spelled like the element names, and returns the new element.
 */
using System.IO.Compression;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using QuaveNix.Data;
using QuaveNix.EFile;
using System.Security.Cryptography.X509Certificates;
using System.Web.SessionState;
using CsvHelper.Configuration.Attributes;
using System.Web;
using System.Diagnostics.CodeAnalysis;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2025 : EFileIrisA2A
    {
        // TY2023v4.1 - Form1097BTC
        protected XElement CreateForm1097BTCDetailElement(XElement irSubmissionDetailElement, Payee1097BTC payee)
        {
            // Builds one Form1097BTCDetail element for a single payee. The calls run in the order
            // the fields appear in the record, and the two group builders are called between
            // CorrectedInd and RecipientAccountNum, so their output lands at that point.
            var form1097BTCDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1097BTCDetail");
            // The tax year comes from eFileRequest.YearToFile, not from the payee, so every detail
            // record built in one request carries the same year.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            // RecordId is the payee's RecordNumber turned into a string as is. Whether it is
            // unique within the submission is up to whoever set RecordNumber.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            // IssuerOfficeCd is written as an empty string on every record, whatever the payee
            // holds.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "IssuerOfficeCd", "");
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "VoidInd", "0");                  // 2023v5.0 always zero, always required
            // CorrectedInd passes payee.Corrected to ConvertYesNoToDigitBool. The group that
            // follows is gated separately by an exact string comparison.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            // The previous-submission group is added only when Corrected is exactly "Y"; "y", "N",
            // blank or null skip it. It is built from payee.Parent rather than from the payee
            // itself.
            if (payee.Corrected == "Y")
            {
                // Create PrevSubmittedRecRecipientGrp element
                CreatePrevSubmittedRecRecipientGrpElement(form1097BTCDetailElement, payee.Parent);
            }

            // Create RecipientDetail element
            CreateRecipientDetailElement(form1097BTCDetailElement, payee);

            // The account number goes through FormatTextType with 30 as its numeric argument.
            // Other text fields pass their own numbers: 39 for the unique id and 100 for the
            // comments.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // The single Issuer code drives two indicators. "1" sends "Y" to BondIssuerInd and "N"
            // to EntityRcvdBondDistriCreditInd, while "2" does the reverse. Any other value, null
            // included, sends "N" to both.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "BondIssuerInd", ConvertYesNoToDigitBool(payee.Issuer == "1" ? "Y" : "N"));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "EntityRcvdBondDistriCreditInd", ConvertYesNoToDigitBool(payee.Issuer == "2" ? "Y" : "N"));
            // A null TotalAggregate is written as 0 through the ?? operator. The matching
            // AddAmount call below receives the raw nullable value instead, so AddAmount decides
            // how a null counts.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "TotalCreditsAmt", FormatUSDecimalAmountNNType(payee.TotalAggregate ?? 0));
            // Code and BondType are written exactly as stored, without a Format helper. Only
            // UniqueId is formatted, with 39 as its argument.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "IssuerAssignedUniqueIdCd", payee.Code);
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "IssuerAssignedUniqueId", FormatTextType(payee.UniqueId, 39));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "BondTypeCd", payee.BondType);
            // Amt1 through Amt12 map in order to January through December. For example, Amt3
            // becomes MarchAmt and Amt12 becomes DecemberAmt.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "JanuaryAmt", FormatUSDecimalAmountNNType(payee.Amt1));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "FebruaryAmt", FormatUSDecimalAmountNNType(payee.Amt2));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "MarchAmt", FormatUSDecimalAmountNNType(payee.Amt3));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "AprilAmt", FormatUSDecimalAmountNNType(payee.Amt4));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "MayAmt", FormatUSDecimalAmountNNType(payee.Amt5));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "JuneAmt", FormatUSDecimalAmountNNType(payee.Amt6));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "JulyAmt", FormatUSDecimalAmountNNType(payee.Amt7));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "AugustAmt", FormatUSDecimalAmountNNType(payee.Amt8));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "SeptemberAmt", FormatUSDecimalAmountNNType(payee.Amt9));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "OctoberAmt", FormatUSDecimalAmountNNType(payee.Amt10));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "NovemberAmt", FormatUSDecimalAmountNNType(payee.Amt11));
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "DecemberAmt", FormatUSDecimalAmountNNType(payee.Amt12));
            // Comments is the last field written, with 100 as its FormatTextType argument.
            Ext.SetChildElementValue(form1097BTCDetailElement, defaultNamespace + "AdditionalInformationTxt", FormatTextType(payee.Comments, 100));

            // Each amount field is handed to currentPayerTotals under a key spelled like its
            // element name. The codes, indicators and text are not passed on. Because the field is
            // shared, every payee built for the same payer calls AddAmount once per key listed
            // here.
            currentPayerTotals.AddAmount("TotalCreditsAmt", payee.TotalAggregate);
            currentPayerTotals.AddAmount("JanuaryAmt", payee.Amt1);
            currentPayerTotals.AddAmount("FebruaryAmt", payee.Amt2);
            currentPayerTotals.AddAmount("MarchAmt", payee.Amt3);
            currentPayerTotals.AddAmount("AprilAmt", payee.Amt4);
            currentPayerTotals.AddAmount("MayAmt", payee.Amt5);
            currentPayerTotals.AddAmount("JuneAmt", payee.Amt6);
            currentPayerTotals.AddAmount("JulyAmt", payee.Amt7);
            currentPayerTotals.AddAmount("AugustAmt", payee.Amt8);
            currentPayerTotals.AddAmount("SeptemberAmt", payee.Amt9);
            currentPayerTotals.AddAmount("OctoberAmt", payee.Amt10);
            currentPayerTotals.AddAmount("NovemberAmt", payee.Amt11);
            currentPayerTotals.AddAmount("DecemberAmt", payee.Amt12);

            return form1097BTCDetailElement;
        }

        // TY2023v4.1 - Form1098
        protected XElement CreateForm1098DetailElement(XElement irSubmissionDetailElement, Payee1098 payee)
        {
            // Builds one Form1098Detail element for a single payee. It uses the same header,
            // corrected-group and recipient sequence as the other builders.
            var form1098DetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098Detail");
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "IssuerOfficeCd", "");
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "VoidInd", "0");                  // 2023v5.0 always zero, always required
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                // Create PrevSubmittedRecRecipientGrp element
                CreatePrevSubmittedRecRecipientGrpElement(form1098DetailElement, payee.Parent);
            }

            // Create RecipientDetail element
            CreateRecipientDetailElement(form1098DetailElement, payee);

            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // MInt feeds MortgageInterestReceivedAmt and OutstandingMtg feeds
            // OutstandingMortgPrincipalAmt. Both are also totaled below.
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "MortgageInterestReceivedAmt", FormatUSDecimalAmountNNType(payee.MInt));
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "OutstandingMortgPrincipalAmt", FormatUSDecimalAmountNNType(payee.OutstandingMtg));

            // MtgDate goes through FormatDateNoTimeZoneType and is written between the principal
            // amount and the refund amount.
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "MortgageOriginationDt", FormatDateNoTimeZoneType(payee.MtgDate));
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "OverpaidInterestRefundAmt", FormatUSDecimalAmountNNType(payee.Refund));
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "MortgageInsurancePremiumsAmt", FormatUSDecimalAmountNNType(payee.InsPrem));
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "PrinResPurchasePointsPaidAmt", FormatUSDecimalAmountNNType(payee.Points));
            // BorrowerAddressSame becomes an indicator through ConvertYesNoToDigitBool.
            // PropAddress is written separately as text with 1000 as its argument.
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "PropAddrSameBorrowerAddrInd", ConvertYesNoToDigitBool(payee.BorrowerAddressSame));
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "PropertyDesc", FormatTextType(payee.PropAddress, 1000));
            // NumProp is turned into text with ?. before formatting. A NumProp of 2 arrives as
            // "2", and a null NumProp arrives as null, leaving FormatTotalNumberNonNegativeType to
            // handle it.
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "PropertiesSecuringMortgageCnt", FormatTotalNumberNonNegativeType(payee.NumProp?.ToString()));
            Ext.SetChildElementValue(form1098DetailElement, defaultNamespace + "OtherTxt", FormatTextType(payee.Other, 150));

            // Five amounts are totaled: interest, principal, refund, premiums and points. The
            // property count and text fields are not.
            currentPayerTotals.AddAmount("MortgageInterestReceivedAmt", payee.MInt);
            currentPayerTotals.AddAmount("OutstandingMortgPrincipalAmt", payee.OutstandingMtg);
            currentPayerTotals.AddAmount("OverpaidInterestRefundAmt", payee.Refund);
            currentPayerTotals.AddAmount("MortgageInsurancePremiumsAmt", payee.InsPrem);
            currentPayerTotals.AddAmount("PrinResPurchasePointsPaidAmt", payee.Points);

            return form1098DetailElement;
        }

        // TY2023v4.1 - Form1098CDetail
        protected XElement CreateForm1098CDetailElement(XElement irSubmissionDetailElement, Payee1098C payee)
        {
            // Builds one Form1098CDetail element for a vehicle-donation payee. It uses the shared
            // header sequence, then the vehicle fields, the certification indicators and the
            // goods-and-services block.
            var form1098CDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098CDetail");
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "IssuerOfficeCd", "");
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "VoidInd", "0");                  // 2023v5.0 always zero, always required
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                // Create PrevSubmittedRecRecipientGrp element
                CreatePrevSubmittedRecRecipientGrpElement(form1098CDetailElement, payee.Parent);
            }

            // Create RecipientDetail element
            CreateRecipientDetailElement(form1098CDetailElement, payee);

            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // ContributionDate uses the same date helper as the other forms. Odometer goes through
            // FormatIntegerNNType with 12, and VehicleYear goes through FormatYearType, the helper
            // also used for TaxYr.
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "ContributionDt", FormatDateNoTimeZoneType(payee.ContributionDate));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "OdometerMileageQty", FormatIntegerNNType(payee.Odometer, 12));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "VehicleModelYr", FormatYearType(payee.VehicleYear));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "VehicleMakeNameTxt", FormatTextType(payee.VehicleMake, 20));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "VehicleModelNameTxt", FormatTextType(payee.VehicleModel, 25));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "VINOrOtherIdNum", FormatTextType(payee.VIN, 25));
            // The payee property names differ from the element names: ArmsLength feeds
            // CertifiesVehSoldToUnrltPrtyInd, Improvements feeds CertifiesVehicleNotTrnsfrInd, and
            // BelowFMV feeds CertifiesVehTrnsfrToNeedyInd. A change to either side must keep these
            // pairs matched.
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "CertifiesVehSoldToUnrltPrtyInd", ConvertYesNoToDigitBool(payee.ArmsLength));

            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "SaleDt", FormatDateNoTimeZoneType(payee.SaleDate));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "GrossProceedsFromSaleOfVehAmt", FormatUSDecimalAmountNNType(payee.Proceeds));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "CertifiesVehicleNotTrnsfrInd", ConvertYesNoToDigitBool(payee.Improvements));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "CertifiesVehTrnsfrToNeedyInd", ConvertYesNoToDigitBool(payee.BelowFMV));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "CertifiesDetailedImprvDesc", FormatTextType(payee.Description, 1000));

            // GoodsAndServicesYesInd and GoodsAndServicesNoInd are both written from the one
            // ServExchange value. With "Y", Yes gets "Y" and No gets "N". With "N", null or any
            // other value, No gets "Y", because the inversion tests for exactly "Y".
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "GoodsAndServicesYesInd", ConvertYesNoToDigitBool(payee.ServExchange));
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "GoodsAndServicesNoInd", ConvertYesNoToDigitBool(payee.ServExchange == "Y" ? "N" : "Y"));

            // The value, description and religious-benefit fields are written only when
            // ServExchange is exactly "Y"; otherwise those three elements are not created at all.
            if (payee.ServExchange == "Y")
            {
                Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "ValueOfGoodsAndSrvcForVehAmt", FormatUSDecimalAmountNNType(payee.ServValue));
                Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "GoodsAndServicesDesc", FormatTextType(payee.ServDescription, 1000));
                Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "IntangibleReligiousBenefitsInd", ConvertYesNoToDigitBool(payee.ServReligious));
            }

            // VehClaimDedUnderSpcfdAmtInd is written after the conditional block, whatever
            // ServExchange holds.
            Ext.SetChildElementValue(form1098CDetailElement, defaultNamespace + "VehClaimDedUnderSpcfdAmtInd", ConvertYesNoToDigitBool(payee.Limit500));

            // The ValueOfGoodsAndSrvcForVehAmt total is added outside the ServExchange check, so
            // it receives ServValue even when the element itself was not written.
            currentPayerTotals.AddAmount("GrossProceedsFromSaleOfVehAmt", payee.Proceeds);
            currentPayerTotals.AddAmount("ValueOfGoodsAndSrvcForVehAmt", payee.ServValue);

            return form1098CDetailElement;
        }

        // TY2023v4.1 - Form1098EDetail
        protected XElement CreateForm1098EDetailElement(XElement irSubmissionDetailElement, Payee1098E payee)
        {
            // Builds one Form1098EDetail element. After the shared header, it writes only the
            // account, one amount and one indicator.
            var form1098EDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098EDetail");
            Ext.SetChildElementValue(form1098EDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098EDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098EDetailElement, defaultNamespace + "IssuerOfficeCd", "");
            Ext.SetChildElementValue(form1098EDetailElement, defaultNamespace + "VoidInd", "0");                  // 2023v5.0 always zero, always required
            Ext.SetChildElementValue(form1098EDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                // Create PrevSubmittedRecRecipientGrp element
                CreatePrevSubmittedRecRecipientGrpElement(form1098EDetailElement, payee.Parent);
            }

            // Create RecipientDetail element
            CreateRecipientDetailElement(form1098EDetailElement, payee);

            Ext.SetChildElementValue(form1098EDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            Ext.SetChildElementValue(form1098EDetailElement, defaultNamespace + "StudentLoanIntRcvdByLenderAmt", FormatUSDecimalAmountNNType(payee.StudentLoanInt));
            // LoanOrig feeds NotLoanOrigFeeOrCapInterestInd through ConvertYesNoToDigitBool, and
            // only StudentLoanInt is totaled.
            Ext.SetChildElementValue(form1098EDetailElement, defaultNamespace + "NotLoanOrigFeeOrCapInterestInd", ConvertYesNoToDigitBool(payee.LoanOrig));

            currentPayerTotals.AddAmount("StudentLoanIntRcvdByLenderAmt", payee.StudentLoanInt);

            return form1098EDetailElement;
        }

        // 2023v4.3a - Form1098FDetailElement
        protected XElement CreateForm1098FDetailElement(XElement irSubmissionDetailElement, Payee1098F payee)
        {
            // Builds one Form1098FDetail element for a payee, covering the amounts, the order
            // date, the court and case fields, and a code checked against
            // Payee1098F.CodesList.Default.
            var form1098FDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098FDetail");
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "IssuerOfficeCd", "");
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "VoidInd", "0");                  // 2023v5.0 always zero, always required
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                // Create PrevSubmittedRecRecipientGrp element
                CreatePrevSubmittedRecRecipientGrpElement(form1098FDetailElement, payee.Parent);
            }

            // Create RecipientDetail element
            CreateRecipientDetailElement(form1098FDetailElement, payee);

            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // RequiredAmt is written as TotalAmt, and the total below uses the same TotalAmt key.
            // The other three amounts keep names close to their properties.
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "TotalAmt", FormatUSDecimalAmountNNType(payee.RequiredAmt));
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "ViolationOrPotViolationAmt", FormatUSDecimalAmountNNType(payee.ViolationAmt));
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "RestitutionOrRemediationAmt", FormatUSDecimalAmountNNType(payee.RestitutionAmt));
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "ComplianceAmt", FormatUSDecimalAmountNNType(payee.ComplianceAmt));
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "SuitOrderOrAgreementDt", FormatDateNoTimeZoneType(payee.OrderDate));
            // The three text fields use different helpers: Jurisdiction uses FormatNameTextType,
            // CaseNum uses FormatTextType with 30, and MatterDesc uses FormatLineExplanationType.
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "CourtOrEntityNm", FormatNameTextType(payee.Jurisdiction));
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "CaseNum", FormatTextType(payee.CaseNum,30));
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "CaseNameOrPartiesNamesSOATxt", FormatLineExplanationType(payee.MatterDesc));
            // The code is copied into a local so the fallback replaces only what is written.
            // payee.Code itself is left unchanged.
            var f1098fCd = payee.Code;
            // A code missing from Payee1098F.CodesList.Default, including a null or blank one, is
            // written as "E" so the element always carries a listed value.
            if (f1098fCd == null || !Payee1098F.CodesList.Default.ContainsKey(f1098fCd))
                f1098fCd = "E";                // if not found just mark it 'E'
            // Form1098FCd is written after the case fields, as the last element of this record.
            Ext.SetChildElementValue(form1098FDetailElement, defaultNamespace + "Form1098FCd", f1098fCd);
            // All four amounts are totaled, keyed by their element names, including TotalAmt for
            // RequiredAmt.
            currentPayerTotals.AddAmount("TotalAmt", payee.RequiredAmt);
            currentPayerTotals.AddAmount("ViolationOrPotViolationAmt", payee.ViolationAmt);
            currentPayerTotals.AddAmount("RestitutionOrRemediationAmt", payee.RestitutionAmt);
            currentPayerTotals.AddAmount("ComplianceAmt", payee.ComplianceAmt);

            return form1098FDetailElement;
        }

        // TY2023v4.1 - Form1098QDetail
        protected XElement CreateForm1098QDetailElement(XElement irSubmissionDetailElement, Payee1098Q payee)
        {
            // Builds one Form1098QDetail element for an annuity payee. It writes the plan fields,
            // the start date and amount, premium and fair-value amounts, and twelve monthly
            // amounts.
            var form1098QDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098QDetail");
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "IssuerOfficeCd", "");
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "VoidInd", "0");                  // 2023v5.0 always zero, always required
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                // Create PrevSubmittedRecRecipientGrp element
                CreatePrevSubmittedRecRecipientGrpElement(form1098QDetailElement, payee.Parent);
            }

            // Create RecipientDetail element
            CreateRecipientDetailElement(form1098QDetailElement, payee);

            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // PlanNo uses FormatTextType with 30 and PlanName with 35. SponsorEIN goes through
            // FormatTINType rather than a text helper.
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "PlanNum", FormatTextType(payee.PlanNo, 30));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "PlanNameTxt", FormatTextType(payee.PlanName, 35));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "PlanSponsorEIN", FormatTINType(payee.SponsorEIN));
            // AnnuityAmount is written as AnnuityStartDtAmt and AnnuityDate as AnnuityStartDt.
            // DateAccelerated then becomes the AcceleratedStartDtInd indicator.
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AnnuityStartDtAmt", FormatUSDecimalAmountNNType(payee.AnnuityAmount));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AnnuityStartDt", FormatDateNoTimeZoneType( payee.AnnuityDate));

            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AcceleratedStartDtInd", ConvertYesNoToDigitBool(payee.DateAccelerated));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "TotalPremiumsAmt", FormatUSDecimalAmountNNType(payee.TotalPremium));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "QLACFMVAmt", FormatUSDecimalAmountNNType(payee.FMVQLAC));
            // JanAmt through DecAmt map to JanuaryAmt through DecemberAmt. These are the same
            // element names and total keys as the Form 1097-BTC monthly fields.
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "JanuaryAmt", FormatUSDecimalAmountNNType(payee.JanAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "FebruaryAmt", FormatUSDecimalAmountNNType(payee.FebAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "MarchAmt", FormatUSDecimalAmountNNType(payee.MarAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AprilAmt", FormatUSDecimalAmountNNType(payee.AprAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "MayAmt", FormatUSDecimalAmountNNType(payee.MayAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "JuneAmt", FormatUSDecimalAmountNNType(payee.JunAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "JulyAmt", FormatUSDecimalAmountNNType(payee.JulAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "AugustAmt", FormatUSDecimalAmountNNType(payee.AugAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "SeptemberAmt", FormatUSDecimalAmountNNType(payee.SepAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "OctoberAmt", FormatUSDecimalAmountNNType(payee.OctAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "NovemberAmt", FormatUSDecimalAmountNNType(payee.NovAmt));
            Ext.SetChildElementValue(form1098QDetailElement, defaultNamespace + "DecemberAmt", FormatUSDecimalAmountNNType(payee.DecAmt));

            // Fifteen amounts are totaled: the annuity amount, total premiums, fair value and all
            // twelve months. The plan text, dates and indicator are not.
            currentPayerTotals.AddAmount("AnnuityStartDtAmt", payee.AnnuityAmount);
            currentPayerTotals.AddAmount("TotalPremiumsAmt", payee.TotalPremium);
            currentPayerTotals.AddAmount("QLACFMVAmt", payee.FMVQLAC);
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

            return form1098QDetailElement;
        }

        // TY2023v4.1 - Form1098TDetail
        protected XElement CreateForm1098TDetailElement(XElement irSubmissionDetailElement, Payee1098T payee)
        {
            // Builds one Form1098TDetail element for a student payee, writing the TIN-solicitation
            // indicator, four amounts, three status indicators and the insurance refund amount.
            var form1098TDetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1098TDetail");
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "IssuerOfficeCd", "");
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "VoidInd", "0");                  // 2023v5.0 always zero, always required
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                // Create PrevSubmittedRecRecipientGrp element s
                CreatePrevSubmittedRecRecipientGrpElement(form1098TDetailElement, payee.Parent);
            }

            // Create RecipientDetail element
            CreateRecipientDetailElement(form1098TDetailElement, payee);

            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // TinCertification feeds StudentTINSolicitationInd through ConvertYesNoToDigitBool.
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "StudentTINSolicitationInd", ConvertYesNoToDigitBool(payee.TinCertification));

            // Box1 holds the payments received for qualified expenses, written as
            // PaymentsReceivedQlfyExpnssAmt.
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "PaymentsReceivedQlfyExpnssAmt", FormatUSDecimalAmountNNType(payee.Box1));

            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "PriorYearAdjustmentsAmt", FormatUSDecimalAmountNNType(payee.AdjPriorYear));

            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "GrantsOrScholarshipsAmt", FormatUSDecimalAmountNNType(payee.Scholarships));

            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "PYAdjGrantsOrScholarshipsAmt", FormatUSDecimalAmountNNType(payee.AdjScholarships));
            // JanMarch, HalfTime and Graduate each become a separate indicator element in this
            // order, placed between the scholarship adjustment and the insurance amount.
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "PymtRcvdIncldAmtSpcfdPeriodInd", ConvertYesNoToDigitBool(payee.JanMarch));
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "HalfTimeStudentInd", ConvertYesNoToDigitBool(payee.HalfTime));
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "GraduateStudentInd", ConvertYesNoToDigitBool(payee.Graduate));
            Ext.SetChildElementValue(form1098TDetailElement, defaultNamespace + "InsReimbursementOrRefundAmt", FormatUSDecimalAmountNNType(payee.InsContract));

            // The this. prefix reaches the same currentPayerTotals field the other builders use.
            // Five amounts are totaled, and the indicators are not.
            this.currentPayerTotals.AddAmount("PaymentsReceivedQlfyExpnssAmt", payee.Box1);
            this.currentPayerTotals.AddAmount("PriorYearAdjustmentsAmt", payee.AdjPriorYear);
            this.currentPayerTotals.AddAmount("GrantsOrScholarshipsAmt", payee.Scholarships);
            this.currentPayerTotals.AddAmount("PYAdjGrantsOrScholarshipsAmt", payee.AdjScholarships);
            this.currentPayerTotals.AddAmount("InsReimbursementOrRefundAmt", payee.InsContract);

            return form1098TDetailElement;
        }

        // TY2023v4.1 - Form1099ADetail
        protected XElement CreateForm1099ADetailElement(XElement irSubmissionDetailElement, Payee1099A payee)
        {
            // Builds one Form1099ADetail element for a payee, writing the acquisition date,
            // balance due, fair market value, liability indicator and property description.
            var form1099ADetailElement = Ext.CreateChildElement(irSubmissionDetailElement, defaultNamespace + "Form1099ADetail");
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "RecordId", payee.RecordNumber.ToString());
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "IssuerOfficeCd", "");
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "VoidInd", "0");                  // 2023v5.0 always zero, always required
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "CorrectedInd", ConvertYesNoToDigitBool(payee.Corrected));

            if (payee.Corrected == "Y")
            {
                // Create PrevSubmittedRecRecipientGrp element
                CreatePrevSubmittedRecRecipientGrpElement(form1099ADetailElement, payee.Parent);
            }

            // Create RecipientDetail element
            CreateRecipientDetailElement(form1099ADetailElement, payee);

            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
            // ADate feeds AbandonmentOrAcquisitionDt through the shared date helper. DOut feeds
            // PrincipalBalanceDueAmt and FMV feeds FairMarketValueAmt.
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "AbandonmentOrAcquisitionDt", FormatDateNoTimeZoneType(payee.ADate));
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "PrincipalBalanceDueAmt", FormatUSDecimalAmountNNType(payee.DOut));
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "FairMarketValueAmt", FormatUSDecimalAmountNNType(payee.FMV));
            // Liab becomes PersonallyLiableInd through ConvertYesNoToDigitBool.
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "PersonallyLiableInd", ConvertYesNoToDigitBool(payee.Liab));
            Ext.SetChildElementValue(form1099ADetailElement, defaultNamespace + "PropertyDesc", FormatLineExplanationType(payee.Description));             // 2023v4.3f

            // Only the two amounts are totaled. The date, indicator and description add nothing to
            // currentPayerTotals.
            currentPayerTotals.AddAmount("PrincipalBalanceDueAmt", payee.DOut);
            currentPayerTotals.AddAmount("FairMarketValueAmt", payee.FMV);

            return form1099ADetailElement;
        }
    }
}
