/*
 * Defines the stored payee record for the 1042S file type, together with the code tables its
 * fields draw on. Nested static classes hold the code strings, and nested Dictionary subclasses
 * map those codes to upper-case labels; each table except LOBCodesList has a shared Default
 * instance, and Validate2 checks values against some of them. Most coded fields come in pairs: a
 * private property carrying a Column attribute holds "code-description" text, and a public
 * NotMapped property reads back only the code and expands it on write. Each hand-written setter
 * skips equal values and raises change notices. BeforeSave normalises text and recomputes
 * TotalWithholding, AfterSave builds UniqueFormId, and Validate2 cross-checks amendment, location
 * and code fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows;
using System.Linq;
using Ver = QuaveNix.Data.Payee1042S.AmendmentNumbers;
namespace QuaveNix.Data
{
    /// <summary>
    /// Entity for one payee row, mapped to the table named by TableName and derived from Payee.
    /// Besides its own fields it nests the code constants and lookup tables used to fill and
    /// validate those fields, so callers reach them as Payee1042S.IncomeCodes,
    /// Payee1042S.IncomeCodesList.Default and so on.
    /// </summary>
    [Serializable]
    [Table(TableName)]
    public class Payee1042S : Payee
    {
        /// <summary>
        /// Maps each income code to a short upper-case label for pick lists. Its Default instance
        /// is also the set of codes Validate2 accepts for IncomeCode. These labels are separate
        /// from the descriptions the IncomeCode setter writes into storage, and several differ in
        /// spacing or wording, so changing a label here never changes what a stored row contains.
        /// </summary>
        public class IncomeCodesList : Dictionary<string, string>
        {
            /// <summary>
            /// Built once, without the blank row, when the type is first used, and then shared by
            /// every caller. Validate2 tests IncomeCode against it, so adding or removing a key
            /// changes which codes pass. It is an ordinary mutable Dictionary, so anything added to
            /// it at run time is seen by every later lookup.
            /// </summary>
            static public IncomeCodesList Default { get; } = new IncomeCodesList();
            /// <summary>
            /// The parameterless form leaves out the blank row; it is the one Default uses.
            /// </summary>
            public IncomeCodesList() : this(false) { }
            public IncomeCodesList(bool includeBlank)
            {
                // With includeBlank, an empty key with an empty label comes first, so a picker can
                // offer "no selection". Dictionary.Add throws on a repeated key, so every key
                // added after it has to differ from the others and from the empty one.
                if (includeBlank) Add(string.Empty, string.Empty);
                // The literal "00" has no constant in IncomeCodes but is listed here, so Validate2
                // accepts it. The IncomeCode setter has no branch for "00" and stores it bare,
                // without a description.
                Add("00", "TAX RATE OVER 0%-DOES NOT APPLY TO W/H");
                Add(IncomeCodes.InterestPaidByUSObligors, "INT PAID BY US OBLIG.");
                Add(IncomeCodes.InterestPaidOnRealPropertyMortgages, "INT ON REAL PROP.MTGS");
                Add(IncomeCodes.InterestPaidToControllingForeignCorporations, "INT PAID TO CONTROLLING FOREIGN CORPS.");
                Add(IncomeCodes.InterestPaidByForeignCorporations, "INT PAID BY FOREIGN CORPS.");
                Add(IncomeCodes.InterestOnTaxFreeCovenantBonds, "INT ON TAX-FREE COVENANT BONDS");
                Add(IncomeCodes.DividendsPaidByUSCorporations, "DIV PAID BY US CORPS.");
                Add(IncomeCodes.DividendsQualifyingForDirectDividendRate, "DIV QUALIFY FOR DIRECT DIV. RATE");
                Add(IncomeCodes.DividendsPaidByForeignCorporations, "DIV PAID BY FOREIGN CORPS.");
                Add(IncomeCodes.CapitalGains, "CAPITAL GAINS");
                Add(IncomeCodes.IndustrialRoyalties, "INDUSTRIAL ROYALTIES");
                Add(IncomeCodes.MotionPictureOrTelevisionCopyrightRoyalties, "MOTION PICTURE/TV ROYALTIES");
                Add(IncomeCodes.OtherRoyalties, "OTHER ROYALTIES");
                Add(IncomeCodes.RoyaltiesPaidOnCertainPubliclyOfferedSecurities, "ROYALTIES PD PUBL SECURITIES");
                Add(IncomeCodes.RealPropertyIncomeAndNaturalResourcesRoyalties, "REAL PROP. INCOME ROYALTIES");
                Add(IncomeCodes.PensionsAnnuitiesAlimonyInsurancePremiums, "PENSION ANNUITIES ALIMONY INS. PREM.");
                Add(IncomeCodes.ScholarshiOrFellowshipGrants, "SCHOLARSHIP/FELLOWSHIP GRANTS");
                Add(IncomeCodes.CompensationForIndependentPersonalServices, "COMP. FOR INDEPENDENT PERSONAL SERV.");
                Add(IncomeCodes.CompensationForDependentPersonalServices, "COMP. FOR DEPENDENT PERSONAL SERV.");
                Add(IncomeCodes.CompensationForTeaching, "COMP. FOR TEACHING");
                Add(IncomeCodes.CompensationDuringStudyingAndTraining, "COMP. DURING STUDY/TRAINING");
                Add(IncomeCodes.InterestPaidOnDepositWithForeignBranchOfDomesticCorporation, "INT PD ON DEP FOREIGN DOM CORP OR PRTNSHP");
                Add(IncomeCodes.OtherIncome, "OTHER INCOME");
                Add(IncomeCodes.QIEDistributionsOfCapitalGains, "QIE DISTRIBUTIONS OF CAPITAL GAINS");
                Add(IncomeCodes.TrustDistributionsSubjectToIRCSection1445, "TRUST DISTR. SUBJECT TO IRC SEC. 1445");
                Add(IncomeCodes.UnseveredGrowingCropsAndTimberDistributionsByTrustSubjectToIRCSection1445, "UNSEVERED GROWING CROPS/TIMBER DISTR.");
                Add(IncomeCodes.PubliclyTradedPartnershipDistributionsSubjectToIRCSection1446, "PUBLIC TRADED PRTNRSHIP DISTR. IRC 1445");
                Add(IncomeCodes.GamblingWinnings, "GAMBLING WINNINGS");
                Add(IncomeCodes.DepositInterest, "DEPOSIT INTEREST");
                Add(IncomeCodes.OriginalIssueDiscount, "ORIGINAL ISSUE DISCOUNT (OID)");
                Add(IncomeCodes.ShortTermOriginalIssueDiscount, "SHORT-TERM OID");
                Add(IncomeCodes.NotionalPrincipalContractIncome, "NOTIONAL PRINCIPAL CONTRACT INCOME");
                Add(IncomeCodes.SubstitutePaymentInterest, "SUBSTITUTE PMT-INT");
                Add(IncomeCodes.SubstitutePaymentDividends, "SUBSTITUTE PMT-DIV ");
                Add(IncomeCodes.SubstitutePaymentOther, "SUBSTITUTE PMT-OTHER");
                Add(IncomeCodes.CapitalGainsDistributions, "CAPITAL GAINS DISTR");
                Add(IncomeCodes.ReturnOfCapital, "RETURN OF CAPITAL");
                Add(IncomeCodes.EligibleDeferredCompensationItemsSubjectToIRCSection877A, "ELIG DEF COMP IRC SEC 877A(D)(1)");
                Add(IncomeCodes.DistributionsFromNongrantorTrustSubjectToIRCSection877A, "DIST NONGRANT TR IRC SEC 877A(F)(1)");
                Add(IncomeCodes.OtherDividendEquivalentsUnderIRCSection871, "OTHER DIV EQUIVALENTS UNDER IRC SEC. 871(M)");
                Add(IncomeCodes.GuaranteeOfIndebtedness, "GUARANTEE OF INDEBTEDNESS");
                Add(IncomeCodes.EarningsAsAnArtistOrAthleteNoCentralWithholdingAgreement, "EARNINGS AS ARTIST/ATHLETE - NO CENTRAL W/H AGREE");
                Add(IncomeCodes.EarningsAsAnArtistOrAthleteCentralWithholdingAgreement, "EARNINGS AS ARTIST/ATHLETE - CENTRAL WH AGREE");
                Add(IncomeCodes.SpecifiedFederalProcurementPayments, "SPEC FED PROCUREMENT PMTS");
                Add(IncomeCodes.IncomePreviouslyReportedUnderEscrowProcedure, "INCOME PREV REPORTED UNDER ESCROW PROC");
                Add(IncomeCodes.InterestPaidOnCertainActivelyTradedOrPubliclyOfferedSecurities, "INT PD TRADED OR PUBL OFFERED SECURITIES");
                Add(IncomeCodes.DividendsPaidOnCertainActivelyTradedOrPubliclyOfferedSecurities, "DIV PD TRADED OR PUBL OFFERED SECURITIES");
                Add(IncomeCodes.SubstitutePaymentsDividendsFromCertainActivelyTradedOrPubliclyOfferedSecurities, "SUBS PMTS DIV TRADED OR PUBL OFFERED SECURITIES");
                Add(IncomeCodes.SubstitutePaymentsInterestFromCertainActivelyTradedOrPubliclyOfferedSecurities, "SUBS PMTS INT TRADED OR PUBL OFFERED SECURITIES");
                Add(IncomeCodes.TaxableDeathBenefitsOnLifeInsuranceContracts, "TAXABLE DEATH BENEFITS ON LIFE INSURANCE CONTRACTS");
            }
        }
        /// <summary>
        /// Labels for the chapter 3 exemption codes in ExemptionCodes3, built the same way as
        /// IncomeCodesList, with an optional blank row first. The ExceptionCode3 setter writes its
        /// own shorter descriptions, such as "03-INCOME IS NON-US", so labels here do not reach
        /// stored values through that setter.
        /// </summary>
        public class ExemptionCodes3List : Dictionary<string, string>
        {
            /// <summary>
            /// Shared instance without the blank row. Nothing in this class validates
            /// ExceptionCode3 against it.
            /// </summary>
            static public ExemptionCodes3List Default { get; } = new ExemptionCodes3List();
            public ExemptionCodes3List() : this(false) { }
            public ExemptionCodes3List(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                // DoesNotApply ("00") is listed here, but the ExceptionCode3 setter has no branch
                // for it, so an entry of "00" is stored as "00" with no description.
                Add(ExemptionCodes3.DoesNotApply, "TAX RATE OVER 0%-DOES NOT APPLY TO W/H");
                Add(ExemptionCodes3.EffectivelyConnectedIncome, "EFFECTIVELY CONNECTED INCOME");
                Add(ExemptionCodes3.ExemptUnderIRC, "EXEMPT UNDER IRC");
                Add(ExemptionCodes3.IncomeIsNotFromUSSources, "INCOME IS NOT FROM U.S. SOURCES");
                Add(ExemptionCodes3.ExemptUnderTaxTreaty, "EXEMPT UNDER TAX TREATY");
                Add(ExemptionCodes3.PortfolioInterestExemptUnderIRC, "PORTFOLIO INTEREST EXEMPT UNDER IRC");
                Add(ExemptionCodes3.QIThatAssumesPrimaryWithholdingResponsibility, "QI THAT ASSUMES PRIMARY WITHHOLDING RESPONSIBILITY");
                Add(ExemptionCodes3.WithholdingForeignPartnershipOrTrust, "WFP OR WFT");
                Add(ExemptionCodes3.USBranchTreatedAsUSPerson, "U.S. BRANCH TREATED AS U.S. PERSON");
                Add(ExemptionCodes3.TerritoryFITreatedAsUSPerson, "TERRITORY FI TREATED AS U.S. PERSON");
                Add(ExemptionCodes3.QIRepresentsThatIncomeIsExempt, "QI REPRESENTS THAT INCOME IS EXEMPT");
                Add(ExemptionCodes3.QSLThatAssumesPrimaryWithholdingResponsibility, "QSL THAT ASSUMES PRIMARY WITHHOLDING RESPONSIBILITY");
                Add(ExemptionCodes3.PayeeSubjectedToChapter4Withholding, "PAYEE SUBJECTED TO CHAPTER 4 WITHHOLDING");
                Add(ExemptionCodes3.QDDThatAssumesPrimaryWithholdingResponsibility, "QDD THAT ASSUMES PRIMARY WITHHOLDING RESPONSIBILITY");
                Add(ExemptionCodes3.ExemptUnderSection897, "EXEMPT UNDER SECTION 897");
            }
        }
        /// <summary>
        /// Labels for the chapter 4 exemption codes. Chapter 4 uses "00" and "13" to "21", while
        /// chapter 3 uses "00" to "12", "22" and "23". Apart from "00" the two sets of keys never
        /// overlap, so a two-digit exemption code alone tells which chapter it belongs to.
        /// </summary>
        public class ExemptionCodes4List : Dictionary<string, string>
        {
            static public ExemptionCodes4List Default { get; } = new ExemptionCodes4List();
            public ExemptionCodes4List() : this(false) { }
            public ExemptionCodes4List(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                // Same label text as the chapter 3 "00" entry; both tables key it as "00".
                Add(ExemptionCodes4.DoesNotApply, "TAX RATE OVER 0%-DOES NOT APPLY TO W/H");
                Add(ExemptionCodes4.GrandfatheredPayment, "GRANDFATHERED PAYMENT");
                Add(ExemptionCodes4.EffectivelyConnectedIncome, "EFFECTIVELY CONNECTED INCOME");
                Add(ExemptionCodes4.PayeeNotSubjectToChapter4Withholding, "PAYEE NOT SUBJECT TO CHAPTER 4 WITHHOLDING");
                Add(ExemptionCodes4.ExcludedPonfinancialPayment, "EXCLUDED NONFINANCIAL PAYMENT");
                Add(ExemptionCodes4.ForeignEntityThatAssumesPrimaryWithholdingResponsibility, "FOREIGN ENTITY THAT ASSUMES PRIMARY WITHHOLDING RESPONSIBILITY");
                Add(ExemptionCodes4.USPayeesOfParticipatingFFIOrRegisteredDeemedCompliantFFI, "U.S. PAYEES—OF PARTICIPATING FFI OR REGISTERED DEEMED-COMPLIANT FFI");
                Add(ExemptionCodes4.ExemptFromWithholdingUnderIGA, "EXEMPT FROM WITHHOLDING UNDER IGA");
                Add(ExemptionCodes4.DormantAccount, "DORMANT ACCOUNT");
                Add(ExemptionCodes4.OtherPaymentNotSubjectToChapter4Withholding, "OTHER—PAYMENT NOT SUBJECT TO CHAPTER 4 WITHHOLDING");
            }
        }
        /// <summary>
        /// Labels for recipient chapter 3 status codes. Keys start at "03" and skip "33", because
        /// RecipientStatusCodes3 has no constants for "01", "02" or "33"; those codes are therefore
        /// not offered by this table.
        /// </summary>
        public class RecipientStatusCodes3List : Dictionary<string, string>
        {
            /// <summary>
            /// Shared instance without the blank row, built once like the other Default tables.
            /// </summary>
            static public RecipientStatusCodes3List Default { get; } = new RecipientStatusCodes3List();
            public RecipientStatusCodes3List() : this(false) { }
            public RecipientStatusCodes3List(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                Add(RecipientStatusCodes3.TerritoryFITreatedAsUSPerson, "TERRITORY FI-TREATED AS U.S. PERSON");
                Add(RecipientStatusCodes3.TerritoryFINotTreatedAsUSPerson, "TERRITORY FI-NOT TREATED AS U.S. PERSON");
                Add(RecipientStatusCodes3.USBranchTreatedAsUSPerson, "U.S. BRANCH-TREATED AS U.S. PERSON");
                Add(RecipientStatusCodes3.USBranchNotTreatedAsUSPerson, "U.S. BRANCH-NOT TREATED AS U.S. PERSON");
                Add(RecipientStatusCodes3.USBranchECIPresumptionApplied, "U.S. BRANCH-ECI PRESUMPTION APPLIED");
                Add(RecipientStatusCodes3.PartnershipOtherThanWithholdingForeignPartnership, "PARTNERSHIP OTHER THAN WITHHOLDING FOREIGN PARTNERSHIP");
                Add(RecipientStatusCodes3.WithholdingForeignPartnership, "WITHHOLDING FOREIGN PARTNERSHIP");
                Add(RecipientStatusCodes3.TrustOtherThanWithholdingForeignTrust, "TRUST OTHER THAN WITHHOLDING FOREIGN TRUST");
                Add(RecipientStatusCodes3.WithholdingForeignTrust, "WITHHOLDING FOREIGN TRUST");
                Add(RecipientStatusCodes3.QualifiedIntermediary, "QUALIFIED INTERMEDIARY");
                Add(RecipientStatusCodes3.QualifiedSecuritiesLenderQualifiedIntermediary, "QUALIFIED SECURITIES LENDER-QUALIFIED INTERMEDIARY");
                Add(RecipientStatusCodes3.QualifiedSecuritiesLenderOther, "QUALIFIED SECURITIES LENDER-OTHER");
                Add(RecipientStatusCodes3.Corporation, "CORPORATION");
                Add(RecipientStatusCodes3.Individual, "INDIVIDUAL");
                Add(RecipientStatusCodes3.Estate, "ESTATE");
                Add(RecipientStatusCodes3.PrivateFoundation, "PRIVATE FOUNDATION");
                Add(RecipientStatusCodes3.InternationalOrganization, "INTERNATIONAL ORGANIZATION");
                Add(RecipientStatusCodes3.TaxExemptOrganization, "TAX EXEMPT ORGANIZATION");
                Add(RecipientStatusCodes3.UnknownRecipient, "UNKNOWN RECIPIENT");
                Add(RecipientStatusCodes3.ArtistOrAthlete, "ARTIST OR ATHLETE");
                Add(RecipientStatusCodes3.Pension, "PENSION");
                Add(RecipientStatusCodes3.ForeignCentralBankOfIssue, "FOREIGN CENTRAL BANK OF ISSUE");
                Add(RecipientStatusCodes3.NonqualifiedIntermediary, "NONQUALIFIED INTERMEDIARY");
                Add(RecipientStatusCodes3.HybridEntityMakingTreatyClaim, "HYBRID ENTITY MAKING TREATY CLAIM");
                Add(RecipientStatusCodes3.WithholdingRatePoolGeneral, "WITHHOLDING RATE POOL-GENERAL");
                Add(RecipientStatusCodes3.WithholdingRatePoolExemptOrganization, "WITHHOLDING RATE POOL-EXEMPT ORGANIZATION");
                Add(RecipientStatusCodes3.PAIWithholdingRatePoolGeneral, "PAI WITHHOLDING RATE POOL-GENERAL");
                Add(RecipientStatusCodes3.PAIWithholdingRatePoolExemptOrganization, "PAI WITHHOLDING RATE POOL-EXEMPT ORGANIZATION");
                Add(RecipientStatusCodes3.AgencyWithholdingRatePoolGeneral, "AGENCY WITHHOLDING RATE POOL-GENERAL");
                Add(RecipientStatusCodes3.AgencyWithholdingRatePoolExemptOrganization, "AGENCY WITHHOLDING RATE POOL-EXEMPT ORGANIZATION");
                Add(RecipientStatusCodes3.USWithholdingAgentForeignBranchOfFI, "U.S. WITHHOLDING AGENT-FOREIGN BRANCH OF FI");
                Add(RecipientStatusCodes3.QualifiedDerivativesDealer, "QUALIFIED DERIVATIVES DEALER");
                Add(RecipientStatusCodes3.ForeignGovernmentIntegralPart, "FOREIGN GOV-INTEGRAL PART");
                Add(RecipientStatusCodes3.ForeignGovernmentControlledEntity, "FOREIGN GOV-CONTROLLED ENTITY");
            }
        }
        /// <summary>
        /// Labels for recipient chapter 4 status codes "01" to "50", added in numeric order. Some
        /// names exist in both chapter tables under different codes, for example Individual ("16"
        /// in chapter 3, "23" in chapter 4) and UnknownRecipient ("21" and "29"), so a code has
        /// meaning only together with its chapter.
        /// </summary>
        public class RecipientStatusCodes4List : Dictionary<string, string>
        {
            /// <summary>
            /// Shared instance without the blank row. Nothing in this class validates
            /// RecipientCode4 against it.
            /// </summary>
            static public RecipientStatusCodes4List Default { get; } = new RecipientStatusCodes4List();
            public RecipientStatusCodes4List() : this(false) { }
            public RecipientStatusCodes4List(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                Add(RecipientStatusCodes4.USWithholdingAgentFI, "U.S. WITHHOLDING AGENT-FI");
                Add(RecipientStatusCodes4.USWithholdingAgentOther, "U.S. WITHHOLDING AGENT-OTHER");
                Add(RecipientStatusCodes4.TerritoryFINotTreatedAsUSPerson, "TERRITORY FI-NOT TREATED AS U.S. PERSON");
                Add(RecipientStatusCodes4.TerritoryFITreatedAsUSPerson, "TERRITORY FI-TREATED AS U.S. PERSON");
                Add(RecipientStatusCodes4.ParticipatingFFIOther, "PARTICIPATING FFI-OTHER");
                Add(RecipientStatusCodes4.ParticipatingFFIReportingModel2FFI, "PARTICIPATING FFI-REPORTING MODEL 2 FFI");
                Add(RecipientStatusCodes4.RegisteredDeemedCompliantFFIReportingModel1FFI, "REGISTERED DEEMED-COMPLIANT FFI-REPORTING MODEL 1 FFI");
                Add(RecipientStatusCodes4.RegisteredDeemedCompliantFFISponsoredEntity, "REGISTERED DEEMED-COMPLIANT FFI-SPONSORED ENTITY");
                Add(RecipientStatusCodes4.RegisteredDeemedCompliantFFIOther, "REGISTERED DEEMED-COMPLIANT FFI-OTHER");
                Add(RecipientStatusCodes4.CertifiedDeemedCompliantFFIOther, "CERTIFIED DEEMED-COMPLIANT FFI-OTHER");
                Add(RecipientStatusCodes4.CertifiedDeemedCompliantFFIWithLowValueAccounts, "CERTIFIED DEEMED-COMPLIANT FFI-FFI WITH LOW VALUE ACCOUNTS");
                Add(RecipientStatusCodes4.CertifiedDeemedCompliantFFINonregisteringLocalBank, "CERTIFIED DEEMED-COMPLIANT FFI-NONREGISTERING LOCAL BANK");
                Add(RecipientStatusCodes4.CertifiedDeemedCompliantFFISponsoredEntity, "CERTIFIED DEEMED-COMPLIANT FFI-SPONSORED ENTITY");
                Add(RecipientStatusCodes4.CertifiedDeemedCompliantFFIInvestmentEntityThatDoesNotMaintainFinancialAccounts, "CERTIFIED DEEMED-COMPLIANT FFI-INVESTMENT ENTITY THAT DOES NOT MAINTAIN FINANCIAL ACCOUNTS");
                Add(RecipientStatusCodes4.NonparticipatingFFI, "NONPARTICIPATING FFI");
                Add(RecipientStatusCodes4.OwnerDocumentedFFI, "OWNER-DOCUMENTED FFI");
                Add(RecipientStatusCodes4.USBranchTreatedAsUSPerson, "U.S. BRANCH-TREATED AS U.S. PERSON");
                Add(RecipientStatusCodes4.USBranchNotTreatedAsUSPerson, "U.S. BRANCH-NOT TREATED AS U.S. PERSON");
                Add(RecipientStatusCodes4.PassiveNFFEIdentifyingSubstantialUSOwners, "PASSIVE NFFE IDENTIFYING SUBSTANTIAL U.S. OWNERS");
                Add(RecipientStatusCodes4.PassiveNFFEWithNoSubstantialUSOwners, "PASSIVE NFFE WITH NO SUBSTANTIAL U.S. OWNERS");
                Add(RecipientStatusCodes4.PubliclyTradedNFFEOrAffiliateOfPubliclyTradedNFFE, "PUBLICLY TRADED NFFE OR AFFILIATE OF PUBLICLY TRADED NFFE");
                Add(RecipientStatusCodes4.ActiveNFFE, "ACTIVE NFFE");
                Add(RecipientStatusCodes4.Individual, "INDIVIDUAL");
                Add(RecipientStatusCodes4.Section501Entities, "SECTION 501(C) ENTITIES");
                Add(RecipientStatusCodes4.ExceptedTerritoryNFFE, "EXCEPTED TERRITORY NFFE");
                Add(RecipientStatusCodes4.ExceptedNFFEOther, "EXCEPTED NFFE-OTHER");
                Add(RecipientStatusCodes4.ExemptBeneficialOwner, "EXEMPT BENEFICIAL OWNER");
                Add(RecipientStatusCodes4.EntityWhollyOwnedByExemptBeneficialOwners, "ENTITY WHOLLY OWNED BY EXEMPT BENEFICIAL OWNERS");
                Add(RecipientStatusCodes4.UnknownRecipient, "UNKNOWN RECIPIENT");
                Add(RecipientStatusCodes4.RecalcitrantAccountHolder, "RECALCITRANT ACCOUNT HOLDER");
                Add(RecipientStatusCodes4.NonreportingIGAFFI, "NONREPORTING IGA FFI");
                Add(RecipientStatusCodes4.DirectReportingNFFE, "DIRECT REPORTING NFFE");
                Add(RecipientStatusCodes4.USReportableAccount, "U.S. REPORTABLE ACCOUNT");
                Add(RecipientStatusCodes4.NonconsentingUSAccount, "NONCONSENTING U.S. ACCOUNT");
                Add(RecipientStatusCodes4.SponsoredDirectReportingNFFE, "SPONSORED DIRECT REPORTING NFFE");
                Add(RecipientStatusCodes4.ExceptedInterAffiliateFFI, "EXCEPTED INTER-AFFILIATE FFI");
                Add(RecipientStatusCodes4.UndocumentedPreexistingObligation, "UNDOCUMENTED PREEXISTING OBLIGATION");
                Add(RecipientStatusCodes4.USBranchECIPresumptionApplied, "U.S. BRANCH-ECI PRESUMPTION APPLIED");
                Add(RecipientStatusCodes4.AccountHolderOfExcludedFinancialAccount, "ACCOUNT HOLDER OF EXCLUDED FINANCIAL ACCOUNT");
                Add(RecipientStatusCodes4.PassiveNFFEReportedByFFI, "PASSIVE NFFE REPORTED BY FFI");
                Add(RecipientStatusCodes4.NFFESubjectTo1472Withholding, "NFFE SUBJECT TO 1472 WITHHOLDING");
                Add(RecipientStatusCodes4.RecalcitrantPoolNoUSIndicia, "RECALCITRANT POOL-NO U.S. INDICIA");
                Add(RecipientStatusCodes4.RecalcitrantPoolUSIndicia, "RECALCITRANT POOL-U.S. INDICIA");
                Add(RecipientStatusCodes4.RecalcitrantPoolDormantAccount, "RECALCITRANT POOL-DORMANT ACCOUNT");
                Add(RecipientStatusCodes4.RecalcitrantPoolUSPersons, "RECALCITRANT POOL-U.S. PERSONS");
                Add(RecipientStatusCodes4.RecalcitrantPoolPassiveNFFEs, "RECALCITRANT POOL-PASSIVE NFFES");
                Add(RecipientStatusCodes4.NonparticipatingFFIPool, "NONPARTICIPATING FFI POOL");
                Add(RecipientStatusCodes4.USPayeesPool, "U.S. PAYEES POOL");
                Add(RecipientStatusCodes4.QIRecalcitrantPoolGeneral, "QI-RECALCITRANT POOL—GENERAL");
                Add(RecipientStatusCodes4.USWithholdingAgentForeignBranchOfFI, "U.S. WITHHOLDING AGENT-FOREIGN BRANCH OF FI");
            }
        }
        /// <summary>
        /// Unlike the other tables, the optional first entry here is not an empty key. It maps
        /// AmendmentNumbers.Original ("N") to a blank label, so a picker shows nothing for an
        /// original record.
        /// </summary>
        public class AmendmentNumbersList : Dictionary<string, string>
        {
            /// <summary>
            /// Built without that optional entry, so it holds only "1" to "4". Validate2 relies on
            /// this: a record whose Corrected is not "N" fails unless its AmendmentNumber is one of
            /// these four keys, so "N" is rejected there.
            /// </summary>
            static public AmendmentNumbersList Default { get; } = new AmendmentNumbersList();
            public AmendmentNumbersList() : this(false) { }
            public AmendmentNumbersList(bool includeBlank)
            {
                if (includeBlank) Add(Ver.Original, string.Empty);
                Add(Ver.First, "FIRST");
                Add(Ver.Second, "SECOND");
                Add(Ver.Third, "THIRD");
                Add(Ver.Fourth, "FOURTH");
            }
        }
        /// <summary>
        /// Labels for LOBCodes "01" to "11". This table has no Default instance, so each caller
        /// builds its own and chooses whether to include the blank row. Validate2 does not check
        /// LOBCode against it.
        /// </summary>
        public class LOBCodesList : Dictionary<string, string>
        {
            public LOBCodesList() : this(false) { }
            public LOBCodesList(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                Add(LOBCodes.Individual, "INDIVIDUAL");
                Add(LOBCodes.Government, "GOVT-CONTR ST/POLITICAL SUBDIV/LOC AUTH");
                Add(LOBCodes.TaxExemptPension, "TAX EXEMPT PENSION TR/PENSION FUND");
                Add(LOBCodes.TaxExempt, "TAX EXEMPT/CHARITABLE ORG.");
                Add(LOBCodes.PubliclyTradedCorp, "PUBICLY-TRADED CORP.");
                Add(LOBCodes.SubsidiaryOfPubliclyTradedCorp, "SUBS. PUBLICLY-TRADED CORP.");
                Add(LOBCodes.CompanyThatMeetsTheOwnershipAndBaseErosionTest, "CO. MEETS OWNERSHP. & BASE EROSION TEST");
                Add(LOBCodes.CompanyThatMeetsTheDerivativeBenefitsTest, "CO. MEETS DERIVATIVE BENEFITS TEST");
                Add(LOBCodes.CompanyWithAnItemOfIncomeThatMeetsTheActiveTradeOrBusinessTest, "CO. WITH ITEM OF INC. MEETS ACT. TRADE OR BUS. TEST");
                Add(LOBCodes.DiscetionaryDetermination, "DISCRETIONARY DETERMINATION");
                Add(LOBCodes.Other, "OTHER");
            }
        }
        /// <summary>
        /// Keys are the one-character codes "0", "1" and "2" from TaxIndicators. The TaxInd setter
        /// stores these codes with a " - " separator, whereas the two-digit fields use a bare
        /// hyphen.
        /// </summary>
        public class TaxIndicatorsList : Dictionary<string, string>
        {
            static public TaxIndicatorsList Default { get; } = new TaxIndicatorsList();
            public TaxIndicatorsList() : this(false) { }
            public TaxIndicatorsList(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                Add(TaxIndicators.CorrectlyReported, "CORRECTLY REPORTED");
                // The setter's stored text for this code is "1 - OVER WITHHELD", in the same words
                // as this label.
                Add(TaxIndicators.OverWitheld, "OVER WITHHELD");
                Add(TaxIndicators.UnderWitheld, "UNDER WITHHELD");
            }
        }
        /// <summary>
        /// A fixed list of nullable double rates, ascending from 0.0 to 39.6. It is a List rather
        /// than a Dictionary, so entries are the values themselves and carry no labels.
        /// </summary>
        public class TaxRatesList : List<double?>
        {
            public TaxRatesList() : this(false) { }
            public TaxRatesList(bool includeBlank)
            {
                // Null comes first when requested, so a picker bound to a double? can leave the
                // rate empty. TaxRate3 and TaxRate4 accept any double?, so their setters do not
                // limit values to this list.
                if (includeBlank) Add(null);
                Add(0.0);
                Add(2.0);
                Add(4.0);
                Add(4.9);
                Add(5.0);
                Add(7.0);
                Add(8.0);
                Add(10.0);
                Add(12.5);
                Add(14.0);
                Add(15.0);
                Add(17.5);
                Add(20.0);
                Add(25.0);
                Add(27.5);
                Add(28.0);
                Add(30.0);
                Add(35.0);
                Add(39.6);
            }
        }
        /// <summary>
        /// LOB codes as two-digit strings. Keeping them as strings preserves the leading zero that
        /// the LOBCode getter and setter match on.
        /// </summary>
        public static class LOBCodes
        {
            public const string Individual = "01";
            public const string Government = "02";
            public const string TaxExemptPension = "03";
            public const string TaxExempt = "04";
            public const string PubliclyTradedCorp = "05";
            public const string SubsidiaryOfPubliclyTradedCorp = "06";
            public const string CompanyThatMeetsTheOwnershipAndBaseErosionTest = "07";
            public const string CompanyThatMeetsTheDerivativeBenefitsTest = "08";
            public const string CompanyWithAnItemOfIncomeThatMeetsTheActiveTradeOrBusinessTest = "09";
            public const string DiscetionaryDetermination = "10";
            public const string Other = "11";
        }
        /// <summary>
        /// Tax indicator codes are one character long. The TaxInd getter compares only the first
        /// character of the stored text against them.
        /// </summary>
        public static class TaxIndicators
        {
            public const string CorrectlyReported = "0";
            public const string OverWitheld = "1";
            public const string UnderWitheld = "2";
        }
        /// <summary>
        /// Chapter 3 exemption codes. They run "00" to "12" and then jump to "22" and "23"; the
        /// numbers in between belong to ExemptionCodes4.
        /// </summary>
        public static class ExemptionCodes3
        {
            public const string DoesNotApply = "00";
            public const string EffectivelyConnectedIncome = "01";
            public const string ExemptUnderIRC = "02";
            public const string IncomeIsNotFromUSSources = "03";
            public const string ExemptUnderTaxTreaty = "04";
            public const string PortfolioInterestExemptUnderIRC = "05";
            public const string QIThatAssumesPrimaryWithholdingResponsibility = "06";
            public const string WithholdingForeignPartnershipOrTrust = "07";
            public const string USBranchTreatedAsUSPerson = "08";
            public const string TerritoryFITreatedAsUSPerson = "09";
            public const string QIRepresentsThatIncomeIsExempt = "10";
            public const string QSLThatAssumesPrimaryWithholdingResponsibility = "11";
            public const string PayeeSubjectedToChapter4Withholding = "12";
            /// <summary>
            /// "22" here follows "12" directly; "13" to "21" are chapter 4 codes.
            /// </summary>
            public const string QDDThatAssumesPrimaryWithholdingResponsibility = "22";
            public const string ExemptUnderSection897 = "23";
        }
        /// <summary>
        /// Chapter 4 exemption codes. DoesNotApply repeats the "00" of
        /// ExemptionCodes3.DoesNotApply; the rest fill the range "13" to "21".
        /// </summary>
        public static class ExemptionCodes4
        {
            /// <summary>
            /// Same value as ExemptionCodes3.DoesNotApply. Both lists therefore share this one key,
            /// and neither the ExceptionCode3 nor the ExceptionCode4 setter has a branch for it.
            /// </summary>
            public const string DoesNotApply = "00";
            public const string GrandfatheredPayment = "13";
            public const string EffectivelyConnectedIncome = "14";
            public const string PayeeNotSubjectToChapter4Withholding = "15";
            public const string ExcludedPonfinancialPayment = "16";
            public const string ForeignEntityThatAssumesPrimaryWithholdingResponsibility = "17";
            public const string USPayeesOfParticipatingFFIOrRegisteredDeemedCompliantFFI = "18";
            public const string ExemptFromWithholdingUnderIGA = "19";
            public const string DormantAccount = "20";
            public const string OtherPaymentNotSubjectToChapter4Withholding = "21";
        }
        /// <summary>
        /// Income codes as two-digit strings. There is no constant for "00", "21" or "45" to "49".
        /// IncomeCodesList adds "00" as a literal instead.
        /// </summary>
        public static class IncomeCodes
        {
            public const string InterestPaidByUSObligors = "01";
            public const string InterestPaidOnRealPropertyMortgages = "02";
            public const string InterestPaidToControllingForeignCorporations = "03";
            public const string InterestPaidByForeignCorporations = "04";
            public const string InterestOnTaxFreeCovenantBonds = "05";
            public const string DividendsPaidByUSCorporations = "06";
            public const string DividendsQualifyingForDirectDividendRate = "07";
            public const string DividendsPaidByForeignCorporations = "08";
            public const string CapitalGains = "09";
            public const string IndustrialRoyalties = "10";
            public const string MotionPictureOrTelevisionCopyrightRoyalties = "11";
            public const string OtherRoyalties = "12";
            public const string RoyaltiesPaidOnCertainPubliclyOfferedSecurities = "13";
            public const string RealPropertyIncomeAndNaturalResourcesRoyalties = "14";
            public const string PensionsAnnuitiesAlimonyInsurancePremiums = "15";
            public const string ScholarshiOrFellowshipGrants = "16";
            public const string CompensationForIndependentPersonalServices = "17";
            public const string CompensationForDependentPersonalServices = "18";
            public const string CompensationForTeaching = "19";
            public const string CompensationDuringStudyingAndTraining = "20";
            /// <summary>
            /// Numbering skips "21"; this entry is "22".
            /// </summary>
            public const string InterestPaidOnDepositWithForeignBranchOfDomesticCorporation = "22";
            public const string OtherIncome = "23";
            public const string QIEDistributionsOfCapitalGains = "24";
            public const string TrustDistributionsSubjectToIRCSection1445 = "25";
            public const string UnseveredGrowingCropsAndTimberDistributionsByTrustSubjectToIRCSection1445 = "26";
            public const string PubliclyTradedPartnershipDistributionsSubjectToIRCSection1446 = "27";
            public const string GamblingWinnings = "28";
            public const string DepositInterest = "29";
            public const string OriginalIssueDiscount = "30";
            public const string ShortTermOriginalIssueDiscount = "31";
            public const string NotionalPrincipalContractIncome = "32";
            public const string SubstitutePaymentInterest = "33";
            public const string SubstitutePaymentDividends = "34";
            public const string SubstitutePaymentOther = "35";
            public const string CapitalGainsDistributions = "36";
            public const string ReturnOfCapital = "37";
            public const string EligibleDeferredCompensationItemsSubjectToIRCSection877A = "38";
            public const string DistributionsFromNongrantorTrustSubjectToIRCSection877A = "39";
            public const string OtherDividendEquivalentsUnderIRCSection871 = "40";
            public const string GuaranteeOfIndebtedness = "41";
            public const string EarningsAsAnArtistOrAthleteNoCentralWithholdingAgreement = "42";
            public const string EarningsAsAnArtistOrAthleteCentralWithholdingAgreement = "43";
            public const string SpecifiedFederalProcurementPayments = "44";
            /// <summary>
            /// Numbering jumps from "44" to "50".
            /// </summary>
            public const string IncomePreviouslyReportedUnderEscrowProcedure = "50";
            public const string InterestPaidOnCertainActivelyTradedOrPubliclyOfferedSecurities = "51";
            public const string DividendsPaidOnCertainActivelyTradedOrPubliclyOfferedSecurities = "52";
            public const string SubstitutePaymentsDividendsFromCertainActivelyTradedOrPubliclyOfferedSecurities = "53";
            public const string SubstitutePaymentsInterestFromCertainActivelyTradedOrPubliclyOfferedSecurities = "54";
            public const string TaxableDeathBenefitsOnLifeInsuranceContracts = "55";
        }
        /// <summary>
        /// Recipient chapter 3 status codes. They start at "03" and skip "33".
        /// </summary>
        public static class RecipientStatusCodes3
        {
            /// <summary>
            /// The first chapter 3 status code is "03". Entering "1" or "2" in RecipientCode3 pads
            /// it to "01" or "02", which no branch there matches.
            /// </summary>
            public const string TerritoryFITreatedAsUSPerson = "03";
            public const string TerritoryFINotTreatedAsUSPerson = "04";
            public const string USBranchTreatedAsUSPerson = "05";
            public const string USBranchNotTreatedAsUSPerson = "06";
            public const string USBranchECIPresumptionApplied = "07";
            public const string PartnershipOtherThanWithholdingForeignPartnership = "08";
            public const string WithholdingForeignPartnership = "09";
            public const string TrustOtherThanWithholdingForeignTrust = "10";
            public const string WithholdingForeignTrust = "11";
            public const string QualifiedIntermediary = "12";
            public const string QualifiedSecuritiesLenderQualifiedIntermediary = "13";
            public const string QualifiedSecuritiesLenderOther = "14";
            public const string Corporation = "15";
            public const string Individual = "16";
            public const string Estate = "17";
            public const string PrivateFoundation = "18";
            public const string InternationalOrganization = "19";
            public const string TaxExemptOrganization = "20";
            public const string UnknownRecipient = "21";
            public const string ArtistOrAthlete = "22";
            public const string Pension = "23";
            public const string ForeignCentralBankOfIssue = "24";
            public const string NonqualifiedIntermediary = "25";
            public const string HybridEntityMakingTreatyClaim = "26";
            public const string WithholdingRatePoolGeneral = "27";
            public const string WithholdingRatePoolExemptOrganization = "28";
            public const string PAIWithholdingRatePoolGeneral = "29";
            public const string PAIWithholdingRatePoolExemptOrganization = "30";
            public const string AgencyWithholdingRatePoolGeneral = "31";
            public const string AgencyWithholdingRatePoolExemptOrganization = "32";
            public const string USWithholdingAgentForeignBranchOfFI = "34";
            public const string QualifiedDerivativesDealer = "35";
            public const string ForeignGovernmentIntegralPart = "36";
            public const string ForeignGovernmentControlledEntity = "37";
        }
        /// <summary>
        /// Recipient chapter 4 status codes, numbered without gaps from "01" to "50". Territory FI
        /// codes "03" and "04" here are in the opposite order to chapter 3's "03" and "04".
        /// </summary>
        public static class RecipientStatusCodes4
        {
            public const string USWithholdingAgentFI = "01";
            public const string USWithholdingAgentOther = "02";
            public const string TerritoryFINotTreatedAsUSPerson = "03";
            public const string TerritoryFITreatedAsUSPerson = "04";
            public const string ParticipatingFFIOther = "05";
            public const string ParticipatingFFIReportingModel2FFI = "06";
            public const string RegisteredDeemedCompliantFFIReportingModel1FFI = "07";
            public const string RegisteredDeemedCompliantFFISponsoredEntity = "08";
            public const string RegisteredDeemedCompliantFFIOther = "09";
            public const string CertifiedDeemedCompliantFFIOther = "10";
            public const string CertifiedDeemedCompliantFFIWithLowValueAccounts = "11";
            public const string CertifiedDeemedCompliantFFINonregisteringLocalBank = "12";
            public const string CertifiedDeemedCompliantFFISponsoredEntity = "13";
            public const string CertifiedDeemedCompliantFFIInvestmentEntityThatDoesNotMaintainFinancialAccounts = "14";
            public const string NonparticipatingFFI = "15";
            public const string OwnerDocumentedFFI = "16";
            public const string USBranchTreatedAsUSPerson = "17";
            public const string USBranchNotTreatedAsUSPerson = "18";
            public const string PassiveNFFEIdentifyingSubstantialUSOwners = "19";
            public const string PassiveNFFEWithNoSubstantialUSOwners = "20";
            public const string PubliclyTradedNFFEOrAffiliateOfPubliclyTradedNFFE = "21";
            public const string ActiveNFFE = "22";
            public const string Individual = "23";
            public const string Section501Entities = "24";
            public const string ExceptedTerritoryNFFE = "25";
            public const string ExceptedNFFEOther = "26";
            public const string ExemptBeneficialOwner = "27";
            public const string EntityWhollyOwnedByExemptBeneficialOwners = "28";
            public const string UnknownRecipient = "29";
            public const string RecalcitrantAccountHolder = "30";
            public const string NonreportingIGAFFI = "31";
            public const string DirectReportingNFFE = "32";
            public const string USReportableAccount = "33";
            public const string NonconsentingUSAccount = "34";
            public const string SponsoredDirectReportingNFFE = "35";
            public const string ExceptedInterAffiliateFFI = "36";
            public const string UndocumentedPreexistingObligation = "37";
            public const string USBranchECIPresumptionApplied = "38";
            public const string AccountHolderOfExcludedFinancialAccount = "39";
            public const string PassiveNFFEReportedByFFI = "40";
            public const string NFFESubjectTo1472Withholding = "41";
            public const string RecalcitrantPoolNoUSIndicia = "42";
            public const string RecalcitrantPoolUSIndicia = "43";
            public const string RecalcitrantPoolDormantAccount = "44";
            public const string RecalcitrantPoolUSPersons = "45";
            public const string RecalcitrantPoolPassiveNFFEs = "46";
            public const string NonparticipatingFFIPool = "47";
            public const string USPayeesPool = "48";
            public const string QIRecalcitrantPoolGeneral = "49";
            public const string USWithholdingAgentForeignBranchOfFI = "50";
        }
        /// <summary>
        /// Amendment markers: "N" marks an original record and "1" to "4" number its corrections.
        /// These are static fields, not constants, so they are read at run time and cannot be used
        /// as case labels in a switch.
        /// </summary>
        public static class AmendmentNumbers
        {
            /// <summary>
            /// The value SetDefaultValues assigns to AmendmentNumber and the only one Validate2
            /// accepts while Corrected is "N".
            /// </summary>
            public static string Original = "N";
            public static string First = "1";
            public static string Second = "2";
            public static string Third = "3";
            public static string Fourth = "4";
        }

        /// <summary>
        /// Read by the Table attribute on the class, so changing it changes the table the entity
        /// maps to.
        /// </summary>
        public const string TableName = "1042Ss";
        public const string FileType = "1042S";
		/// <summary>
		/// Cache behind the static Fields property. It stays null until Fields is first read and is
		/// then shared by every Payee1042S instance.
		/// </summary>
		protected static Fields fields = null;
        /// <summary>
        /// Overrides the base State with a two-character limit. Setting it also raises a change for
        /// RecipCountryCode: Validate2 judges State and RecipCountryCode together and reports its
        /// location errors against both names, so a view bound to either one needs to re-read.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "State")]
		[MaxLength(2)]
        public override string State
        {
            get { return _State; }
            set
            {
                // Ordinal comparison means a change of case alone, "ny" to "NY", counts as a
                // change and raises both notices.
                if (string.Equals(_State, value, StringComparison.Ordinal))
                    return;
                _State = value;
                OnPropertyChanged("RecipCountryCode");
                OnPropertyChanged("State");
            }
        }
        private string _State;
        /// <summary>
        /// Overrides the base's mapped Corrected column as one character at column order 21. A
        /// change also raises AmendmentNumber, the other half of the pair Validate2 checks:
        /// Corrected "N" needs AmendmentNumbers.Original, and any other value needs "1" to "4".
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Corrected")]

        [Column("Corrected", Order = 21)]
        [MaxLength(1)]
        protected override string _Corrected
        {
            get { return _corrected; }
            set
            {
                if (string.Equals(_corrected, value, StringComparison.Ordinal))
                    return;
                _corrected = value;
                OnPropertyChanged("AmendmentNumber");
                OnPropertyChanged("_Corrected");
            }
        }
        private string _corrected;
        /// <summary>
        /// Up to ten characters. If it is still blank after a save, AfterSave fills it from the
        /// payer's digits and RecordNumber. Once it holds any non-space text, later saves leave it
        /// unchanged.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "UNIQUE FORM IDENTIFIER")]
        [MaxLength(10)]
        public string UniqueFormId
        {
            get { return _UniqueRecordId; }
            set
            {
                if (string.Equals(_UniqueRecordId, value, StringComparison.Ordinal))
                    return;
                _UniqueRecordId = value;
                OnPropertyChanged("UniqueFormId");
            }
        }
        private string _UniqueRecordId;
        /// <summary>
        /// One-character flag. SetDefaultValues sets it to "N"; no conversion is applied on write.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "TIN Type QEIN")]
        [MaxLength(1)]
        public string TinTypeQEIN
        {
            get { return _TinTypeQEIN; }
            set
            {
                if (string.Equals(_TinTypeQEIN, value, StringComparison.Ordinal))
                    return;
                _TinTypeQEIN = value;
                OnPropertyChanged("TinTypeQEIN");
            }
        }
        private string _TinTypeQEIN;
        /// <summary>
        /// Also defaulted to "N" by SetDefaultValues. Unlike the escrow flags it is stored exactly
        /// as given, with no ConvertValueToYesNo step.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "TIN not available")]
        [MaxLength(1)]
        public string TinNotAvail
        {
            get { return _TinNA; }
            set
            {
                if (string.Equals(_TinNA, value, StringComparison.Ordinal))
                    return;
                _TinNA = value;
                OnPropertyChanged("TinNotAvail");
            }
        }
        private string _TinNA;

        /// <summary>
        /// Public face of the income code. Reads return only the code, and writes expand it to
        /// "code-description" text in _IncomeCode. Because it carries NotMapped, only _IncomeCode
        /// is tied to a column.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 1: Income code")]
        public string IncomeCode
        {
            get
            {
                // IndexOf through ?. gives an int? that is null when nothing is stored, and null >
                // -1 is false, so a null store comes back as null. For "06-DIV PAID BY US CORPS."
                // the hyphen is at 2 and the result is "06". A store with no hyphen is returned
                // whole, and one starting with a hyphen yields an empty string.
                var hyphen = _IncomeCode?.IndexOf('-');
                return hyphen > -1 ? _IncomeCode.Substring(0, hyphen.Value) : _IncomeCode;
            }
            set
            {
                // The value is compared with the code the getter yields, not with the stored text.
                // Writing "06" over "06-DIV PAID BY US CORPS." is therefore a no-op, while "6" is
                // not, because ordinal "6" differs from "06".
                if (string.Equals(IncomeCode, value, StringComparison.Ordinal))
                    return;
                // Pads one-digit input: "6" becomes "06" and "6-X" becomes "06-X". A two-character
                // entry such as "6X" is not padded, matches no branch, and is stored as "6X". Null
                // and the empty string pass through unchanged.
                if (value?.IndexOf('-') == 1 || value?.Length == 1)
                    value = $"0{value}";
                // Each branch looks only at the first two characters and replaces whatever follows
                // with a fixed description, so "06", "06-anything" and "06ABC" all store "06-DIV
                // PAID BY US CORPS.". Codes with no branch, such as "00", "21" and "55", and null
                // fall to the final else and are stored as passed in, after padding.
                if (value?.StartsWith("01") == true)
                    _IncomeCode = $"{"01"}-INT PAID BY US OBLIG.";
                else if (value?.StartsWith("02") == true)
                    _IncomeCode = $"{"02"}-INT ON REAL PROP. MTGS";
                else if (value?.StartsWith("03") == true)
                    _IncomeCode = $"{"03"}-INT PAID TO CONTROLLING FOREIGN CORPS.";
                else if (value?.StartsWith("04") == true)
                    _IncomeCode = $"{"04"}-INT PAID BY FOREIGN CORPS.";
                else if (value?.StartsWith("05") == true)
                    _IncomeCode = $"{"05"}-INT ON TAX-FREE COVENANT BONDS";
                else if (value?.StartsWith("06") == true)
                    _IncomeCode = $"{"06"}-DIV PAID BY US CORPS.";
                else if (value?.StartsWith("07") == true)
                    _IncomeCode = $"{"07"}-DIV QUALIFY FOR DIRECT DIV. RATE";
                else if (value?.StartsWith("08") == true)
                    _IncomeCode = $"{"08"}-DIV PAID BY FOREIGN CORPS.";
                else if (value?.StartsWith("09") == true)
                    _IncomeCode = $"{"09"}-CAPITAL GAINS";
                else if (value?.StartsWith("10") == true)
                    _IncomeCode = $"{"10"}-INDUSTRIAL ROYALTIES";
                else if (value?.StartsWith("11") == true)
                    _IncomeCode = $"{"11"}-MOTION PICTURE/TV ROYALTIES";
                else if (value?.StartsWith("12") == true)
                    _IncomeCode = $"{"12"}-OTHER ROYALTIES";
                else if (value?.StartsWith("13") == true)
                    _IncomeCode = $"{"13"}-ROYALTIES PD PUBL SECURITIES";
                else if (value?.StartsWith("14") == true)
                    _IncomeCode = $"{"14"}-REAL PROP. INCOME ROYALTIES";
                else if (value?.StartsWith("15") == true)
                    _IncomeCode = $"{"15"}-PENSION ANNUITIES ALIMONY INS. PREM.";
                else if (value?.StartsWith("16") == true)
                    _IncomeCode = $"{"16"}-SCHOLARSHIP/FELLOWSHIP GRANTS";
                else if (value?.StartsWith("17") == true)
                    _IncomeCode = $"{"17"}-COMP. FOR INDEPENDENT PERSONAL SERV.";
                else if (value?.StartsWith("18") == true)
                    _IncomeCode = $"{"18"}-COMP. FOR DEPENDENT PERSONAL SERV.";
                else if (value?.StartsWith("19") == true)
                    _IncomeCode = $"{"19"}-COMP. FOR TEACHING";
                else if (value?.StartsWith("20") == true)
                    _IncomeCode = $"{"20"}-COMP. DURING STUDY/TRAINING";
                else if (value?.StartsWith("22") == true)
                    _IncomeCode = $"{"22"}-INT PD ON DEP FOREIGN DOM CORP OR PRTNSHP";
                else if (value?.StartsWith("23") == true)
                    _IncomeCode = $"{"23"}-OTHER INCOME";
                else if (value?.StartsWith("24") == true)
                    _IncomeCode = $"{"24"}-QIE DISTRIBUTIONS OF CAPITAL GAINS";
                else if (value?.StartsWith("25") == true)
                    _IncomeCode = $"{"25"}-TRUST DISTR. SUBJECT TO IRC SEC. 1445";
                else if (value?.StartsWith("26") == true)
                    _IncomeCode = $"{"26"}-UNSEVERED GROWING CROPS/TIMBER DISTR.";
                else if (value?.StartsWith("27") == true)
                    _IncomeCode = $"{"27"}-PUBLIC TRADED PRTNRSHIP DISTR. IRC 1445";
                else if (value?.StartsWith("28") == true)
                    _IncomeCode = $"{"28"}-GAMBLING WINNINGS";
                else if (value?.StartsWith("29") == true)
                    _IncomeCode = $"{"29"}-DEPOSIT INTEREST";
                else if (value?.StartsWith("30") == true)
                    _IncomeCode = $"{"30"}-ORIGINAL ISSUE DISCOUNT (OID)";
                else if (value?.StartsWith("31") == true)
                    _IncomeCode = $"{"31"}-SHORT-TERM OID";
                else if (value?.StartsWith("32") == true)
                    _IncomeCode = $"{"32"}-NOTIONAL PRINCIPAL CONTRACT INCOME";
                else if (value?.StartsWith("33") == true)
                    _IncomeCode = $"{"33"}-SUBSTITUTE PMT-INT";
                else if (value?.StartsWith("34") == true)
                    _IncomeCode = $"{"34"}-SUBSTITUTE PMT-DIV";
                else if (value?.StartsWith("35") == true)
                    _IncomeCode = $"{"35"}-SUBSTITUTE PMT-OTHER";
                else if (value?.StartsWith("36") == true)
                    _IncomeCode = $"{"36"}-CAPITAL GAINS DISTR";
                else if (value?.StartsWith("37") == true)
                    _IncomeCode = $"{"37"}-RETURN OF CAPITAL";
                else if (value?.StartsWith("38") == true)
                    _IncomeCode = $"{"38"}-ELIG DEF COMP IRC SEC 877A(D)(1)";
                else if (value?.StartsWith("39") == true)
                    _IncomeCode = $"{"39"}-DIST NONGRANT TR IRC SEC 877A(F)(1)";
                else if (value?.StartsWith("40") == true)
                    _IncomeCode = $"{"40"}-OTHER DIV EQUIVALENTS UNDER IRC SEC. 871(M)";
                else if (value?.StartsWith("41") == true)
                    _IncomeCode = $"{"41"}-GUARANTEE OF INDEBTEDNESS";
                else if (value?.StartsWith("42") == true)
                    _IncomeCode = $"{"42"}-EARNINGS AS ARTIST/ATHLETE - NO CENTRAL W/H AGREE";
                else if (value?.StartsWith("43") == true)
                    _IncomeCode = $"{"43"}-EARNINGS AS ARTIST/ATHLETE - CENTRAL WH AGREE";
                else if (value?.StartsWith("44") == true)
                    _IncomeCode = $"{"44"}-SPEC FED PROCUREMENT PMTS";
                else if (value?.StartsWith("50") == true)
                    _IncomeCode = $"{"50"}-INCOME PREV REPORTED UNDER ESCROW PROC";
                else if (value?.StartsWith("51") == true)
                    _IncomeCode = $"{"51"}-INT PD TRADED OR PUBL OFFERED SECURITIES";
                else if (value?.StartsWith("52") == true)
                    _IncomeCode = $"{"52"}-DIV PD TRADED OR PUBL OFFERED SECURITIES";
                else if (value?.StartsWith("53") == true)
                    _IncomeCode = $"{"53"}-SUBS PMTS DIV TRADED OR PUBL OFFERED SECURITIES";
                else if (value?.StartsWith("54") == true)
                    _IncomeCode = $"{"54"}-SUBS PMTS INT TRADED OR PUBL OFFERED SECURITIES";
                else
                    _IncomeCode = value;
                // Raised again after the _IncomeCode setter has already raised IncomeCode, so
                // listeners can see the same name twice for one write. When the expanded text
                // equals what is stored, for example writing "06X" over the "06" description, the
                // inner setter returns early and only this notice fires.
                OnPropertyChanged("IncomeCode");
            }
        }
		/// <summary>
		/// Column-attributed property behind IncomeCode, up to 50 characters, holding the expanded
		/// text. It raises the public name as well as its own, so bindings on the code refresh even
		/// when this property is set directly.
		/// </summary>
		[MaxLength(50)]
        [Column("IncomeCode")]
        private string _IncomeCode
        {
            get { return _incomeCode; }
            set
            {
                if (string.Equals(_incomeCode, value, StringComparison.Ordinal))
                    return;
                _incomeCode = value;
                OnPropertyChanged("IncomeCode");
                OnPropertyChanged("_IncomeCode");
            }
        }
        private string _incomeCode;
        /// <summary>
        /// Nullable amount with no rounding or sign check.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 2: Gross income")]
        public decimal? GrossIncome
        {
            get { return _GrossIncome; }
            set
            {
                // Nullable.Equals treats two nulls as equal and a null against a value as
                // different. Clearing an already null amount therefore raises nothing, and 0
                // replacing null does raise a change.
                if (Nullable.Equals(_GrossIncome, value))
                    return;
                _GrossIncome = value;
                OnPropertyChanged("GrossIncome");
            }
        }
        private decimal? _GrossIncome;

        /// <summary>
        /// Chapter 3 exemption code, split like IncomeCode. The getter returns the text before the
        /// first hyphen of _ExceptionCode3, and the setter pads, matches the first two characters,
        /// and expands.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 3a: Ch3 Exemption codes")]
        [NotMapped]
        public string ExceptionCode3
        {
            get
            {
                var hyphen = _ExceptionCode3?.IndexOf('-');
                return hyphen > -1 ? _ExceptionCode3.Substring(0, hyphen.Value) : _ExceptionCode3;
            }
            set
            {
                if (string.Equals(ExceptionCode3, value, StringComparison.Ordinal))
                    return;
                // Same padding as IncomeCode: "4" becomes "04", which then stores "04-EXEMPT UNDER
                // TAX TREATY" and reads back as "04".
                if (value?.IndexOf('-') == 1 || value?.Length == 1)
                    value = $"0{value}";
                // Branches cover "01" to "12", "22" and "23". "00" and every other value are
                // stored as given. The descriptions here are this field's own and differ from the
                // ExemptionCodes3List labels.
                if (value?.StartsWith("01") == true)
                    _ExceptionCode3 = $"{"01"}-EFFECTIVELY CONNECTED INCOME";
                else if (value?.StartsWith("02") == true)
                    _ExceptionCode3 = $"{"02"}-EXEMPT FROM IRC (NOT PORTFOLIO INTEREST)";
                else if (value?.StartsWith("03") == true)
                    _ExceptionCode3 = $"{"03"}-INCOME IS NON-US";
                else if (value?.StartsWith("04") == true)
                    _ExceptionCode3 = $"{"04"}-EXEMPT UNDER TAX TREATY";
                else if (value?.StartsWith("05") == true)
                    _ExceptionCode3 = $"{"05"}-PORTFOLIO INTEREST EXEMPT UNDER IRC";
                else if (value?.StartsWith("06") == true)
                    _ExceptionCode3 = $"{"06"}-QI ASSUMES PRIMARY W/H";
                else if (value?.StartsWith("07") == true)
                    _ExceptionCode3 = $"{"07"}-WITHHOLDING FOREIGN PRNTRSHIP/TRUST";
                else if (value?.StartsWith("08") == true)
                    _ExceptionCode3 = $"{"08"}-US BRANCH TREATED AS US PERSON";
                else if (value?.StartsWith("09") == true)
                    _ExceptionCode3 = $"{"09"}-TERRITORY FI TREATED AS U.S. PERSON";
                else if (value?.StartsWith("10") == true)
                    _ExceptionCode3 = $"{"10"}-QI REPRESENTS INCOME IS EXEMPT";
                else if (value?.StartsWith("11") == true)
                    _ExceptionCode3 = $"{"11"}-QSL ASSUMES PRIMARY W/H RESPONSIBILITY";
                else if (value?.StartsWith("12") == true)
                    _ExceptionCode3 = $"{"12"}-PAYEE SUBJECTED TO CHAPTER 4 W/H";
                else if (value?.StartsWith("22") == true)
                    _ExceptionCode3 = $"{"22"}-QDD ASSUMES PRIMARY W/H RESPONSIBILITY";
                else if (value?.StartsWith("23") == true)
                    _ExceptionCode3 = $"{"23"}-EXEMPT UNDER SECTION 897";
                else
                    _ExceptionCode3 = value;
                OnPropertyChanged("ExceptionCode3");
            }
        }
		/// <summary>
		/// Column-attributed property behind ExceptionCode3, holding the expanded text that setter
		/// writes. Setting it directly raises both names.
		/// </summary>
		[Column("ExceptionCode3")]
        [MaxLength(20)]
        private string _ExceptionCode3
        {
            get { return _exceptionCode3; }
            set
            {
                if (string.Equals(_exceptionCode3, value, StringComparison.Ordinal))
                    return;
                _exceptionCode3 = value;
                OnPropertyChanged("ExceptionCode3");
                OnPropertyChanged("_ExceptionCode3");
            }
        }
        private string _exceptionCode3;
        /// <summary>
        /// Chapter 4 counterpart of ExceptionCode3. Its branches start at "13", so a one-digit
        /// entry is padded to "01" to "09", matches nothing, and is stored padded but with no
        /// description.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 4a: Ch4 Exemption codes")]
        [NotMapped]
        public string ExceptionCode4
        {
            get
            {
                var hyphen = _ExceptionCode4?.IndexOf('-');
                return hyphen > -1 ? _ExceptionCode4.Substring(0, hyphen.Value) : _ExceptionCode4;
            }
            set
            {
                if (string.Equals(ExceptionCode4, value, StringComparison.Ordinal))
                    return;
                if (value?.IndexOf('-') == 1 || value?.Length == 1)
                    value = $"0{value}";
                // Example: "15" stores "15-PAYEE NOT SUBJECT TO CH. 4 W/H" and reads back as "15";
                // "00" is stored as "00".
                if (value?.StartsWith("13") == true)
                    _ExceptionCode4 = $"{"13"}-GRANDFATHERED PYMT";
                else if (value?.StartsWith("14") == true)
                    _ExceptionCode4 = $"{"14"}-EFFECTIVELY CONNECTED INCOME";
                else if (value?.StartsWith("15") == true)
                    _ExceptionCode4 = $"{"15"}-PAYEE NOT SUBJECT TO CH. 4 W/H";
                else if (value?.StartsWith("16") == true)
                    _ExceptionCode4 = $"{"16"}-EXCLUDED NONFINL PYMT";
                else if (value?.StartsWith("17") == true)
                    _ExceptionCode4 = $"{"17"}-FOREIGN ENTITY ASSUMES PRIMARY W/H RESPONSIBILITY";
                else if (value?.StartsWith("18") == true)
                    _ExceptionCode4 = $"{"18"}-U.S. PAYEES-PARTICIPATING FFI OR REG. DEEMED-COMPLIANT FFI";
                else if (value?.StartsWith("19") == true)
                    _ExceptionCode4 = $"{"19"}-EXEMPT FROM W/H UNDER IGA";
                else if (value?.StartsWith("20") == true)
                    _ExceptionCode4 = $"{"20"}-DORMANT ACCOUNT";
                else if (value?.StartsWith("21") == true)
                    _ExceptionCode4 = $"{"21"}-OTHER-PYMT NOT SUBJECT TO CH. 4 W/H";
                else
                    _ExceptionCode4 = value;
                OnPropertyChanged("ExceptionCode4");
            }
        }
		/// <summary>
		/// Column-attributed property behind ExceptionCode4. Setting it directly raises both the
		/// public and private names.
		/// </summary>
		[Column("ExceptionCode4")]
        [MaxLength(20)]
        private string _ExceptionCode4
        {
            get { return _exceptionCode4; }
            set
            {
                if (string.Equals(_exceptionCode4, value, StringComparison.Ordinal))
                    return;
                _exceptionCode4 = value;
                OnPropertyChanged("ExceptionCode4");
                OnPropertyChanged("_ExceptionCode4");
            }
        }
        private string _exceptionCode4;
        /// <summary>
        /// Stored exactly as entered, with no rounding and no check against TaxRatesList.
        /// Nullable.Equals compares the doubles exactly, so 30 and 30.0 count as equal, while
        /// 29.999 against 30 is a change. TaxRate4 below follows the same rules for chapter 4.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 3b: Ch3 Tax Rate")]
        public double? TaxRate3
        {
            get { return _TaxRate3; }
            set
            {
                if (Nullable.Equals(_TaxRate3, value))
                    return;
                _TaxRate3 = value;
                OnPropertyChanged("TaxRate3");
            }
        }
        private double? _TaxRate3;
        [QuaveNixAttribute(ShortDescription = "Box 4b: Ch4 Tax Rate")]
        public double? TaxRate4
        {
            get { return _TaxRate4; }
            set
            {
                if (Nullable.Equals(_TaxRate4, value))
                    return;
                _TaxRate4 = value;
                OnPropertyChanged("TaxRate4");
            }
        }
        private double? _TaxRate4;
        /// <summary>
        /// Plain nullable amount. BeforeSave never touches it, and it is not part of the
        /// TotalWithholding calculation.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 5: Withholding allowance")]
        public decimal? Withholding
        {
            get { return _Withholding; }
            set
            {
                if (Nullable.Equals(_Withholding, value))
                    return;
                _Withholding = value;
                OnPropertyChanged("Withholding");
            }
        }
        private decimal? _Withholding;
        [QuaveNixAttribute(ShortDescription = "Box 6:  Net income")]
        public decimal? NetIncome
        {
            get { return _NetIncome; }
            set
            {
                if (Nullable.Equals(_NetIncome, value))
                    return;
                _NetIncome = value;
                OnPropertyChanged("NetIncome");
            }
        }
        private decimal? _NetIncome;
        /// <summary>
        /// One of the inputs BeforeSave passes to Decimal.Add when it recomputes TotalWithholding.
        /// A change to it during a save triggers that recomputation.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 7a: Federal tax withheld")]
        public decimal? FedTax
        {
            get { return _FedTax; }
            set
            {
                if (Nullable.Equals(_FedTax, value))
                    return;
                _FedTax = value;
                OnPropertyChanged("FedTax");
            }
        }
        private decimal? _FedTax;		
        /// <summary>
        /// Column-attributed one-character flag behind NotDepositedUnderEscrow. The public setter
        /// writes to it only through ConvertValueToYesNo.
        /// </summary>
        [Column("NotDepositedUnderEscrow")]
        [MaxLength(1)]
        private string _NotDepositedUnderEscrow
        {
            get { return _notDepositedUnderEscrow; }
            set
            {
                if (string.Equals(_notDepositedUnderEscrow, value, StringComparison.Ordinal))
                    return;
                _notDepositedUnderEscrow = value;
                OnPropertyChanged("NotDepositedUnderEscrow");
                OnPropertyChanged("_NotDepositedUnderEscrow");
            }
        }
        private string _notDepositedUnderEscrow;
        /// <summary>
        /// Reads return the stored text unchanged. Writes go through ConvertValueToYesNo, and
        /// whatever that returns is what gets stored.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 7b: Tax not deposited with IRS pursuant to escrow")]
        [NotMapped]
        public string NotDepositedUnderEscrow
        {
            get
            {
                return _NotDepositedUnderEscrow;
            }
            set
            {
                // The raw input is compared with the stored text before conversion. An input that
                // differs from the stored text still runs the conversion even if the result equals
                // what is stored; in that case the inner setter returns early and only the public
                // notice fires.
                if (string.Equals(NotDepositedUnderEscrow, value, StringComparison.Ordinal))
                    return;
                _NotDepositedUnderEscrow = ConvertValueToYesNo(value);
                OnPropertyChanged("NotDepositedUnderEscrow");
            }
        }
        /// <summary>
        /// Column-attributed one-character flag behind WithholdingSubsequentYear, written only
        /// through ConvertValueToYesNo by the public setter.
        /// </summary>
        [Column("WithholdingSubsequentYear")]
        [MaxLength(1)]
        private string _WithholdingSubsequentYear
        {
            get { return _withholdingSubsequentYear; }
            set
            {
                if (string.Equals(_withholdingSubsequentYear, value, StringComparison.Ordinal))
                    return;
                _withholdingSubsequentYear = value;
                OnPropertyChanged("WithholdingSubsequentYear");
                OnPropertyChanged("_WithholdingSubsequentYear");
            }
        }
        private string _withholdingSubsequentYear;
        /// <summary>
        /// Same pattern as NotDepositedUnderEscrow. SetDefaultValues seeds both flags with "N"
        /// through these public setters, so the defaults also pass through ConvertValueToYesNo.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 7c: Withholding occurred in subsequent year")]
        [NotMapped]
        public string WithholdingSubsequentYear
        {
            get
            {
                return _WithholdingSubsequentYear;
            }
            set
            {
                if (string.Equals(WithholdingSubsequentYear, value, StringComparison.Ordinal))
                    return;
                _WithholdingSubsequentYear = ConvertValueToYesNo(value);
                OnPropertyChanged("WithholdingSubsequentYear");
            }
        }
        /// <summary>
        /// Input to the TotalWithholding recomputation in BeforeSave, passed first to Decimal.Add
        /// along with FedTax.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 8: Tax withheld by other agents")]
        public decimal? OtherAgents
        {
            get { return _OtherAgents; }
            set
            {
                if (Nullable.Equals(_OtherAgents, value))
                    return;
                _OtherAgents = value;
                OnPropertyChanged("OtherAgents");
            }
        }
        private decimal? _OtherAgents;
        /// <summary>
        /// Not part of the BeforeSave calculation; it is stored as entered.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 11: Tax paid by W/H agent")]
        public decimal? TaxAssumedByAgents
        {
            get { return _TaxAssumedByAgents; }
            set
            {
                if (Nullable.Equals(_TaxAssumedByAgents, value))
                    return;
                _TaxAssumedByAgents = value;
                OnPropertyChanged("TaxAssumedByAgents");
            }
        }
        private decimal? _TaxAssumedByAgents;
        /// <summary>
        /// Can be entered directly, but BeforeSave overwrites it whenever a save that changed
        /// OtherAgents, FedTax, AmountRepaid or TotalWithholding produces a Decimal.Add result
        /// above zero.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 10: Total withholding credit")]
        public decimal? TotalWithholding
        {
            get { return _TotalWithholding; }
            set
            {
                if (Nullable.Equals(_TotalWithholding, value))
                    return;
                _TotalWithholding = value;
                OnPropertyChanged("TotalWithholding");
            }
        }
        private decimal? _TotalWithholding;
        /// <summary>
        /// Passed negated to the same Decimal.Add call. Negating a null decimal? gives null.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 9: Amount repaid to recipient")]
        public decimal? AmountRepaid
        {
            get { return _AmountRepaid; }
            set
            {
                if (Nullable.Equals(_AmountRepaid, value))
                    return;
                _AmountRepaid = value;
                OnPropertyChanged("AmountRepaid");
            }
        }
        private decimal? _AmountRepaid;

        /// <summary>
        /// Column-attributed text for the tax indicator, up to 50 characters, in the form "digit -
        /// LABEL", for example "1 - OVER WITHHELD".
        /// </summary>
        [Column("TaxInd")]
        [MaxLength(50)]
        private string _TaxInd
        {
            get { return _taxInd; }
            set
            {
                if (string.Equals(_taxInd, value, StringComparison.Ordinal))
                    return;
                _taxInd = value;
                OnPropertyChanged("TaxInd");
                OnPropertyChanged("_TaxInd");
            }
        }
        private string _taxInd;

        /// <summary>
        /// The getter tests only the first character of the stored text. Any store starting with
        /// "0", "1" or "2" reads back as that single digit; anything else, null included, is
        /// returned whole.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Tax Indicator")]
        public string TaxInd
        {
            get
            {
                // Unlike the hyphen-split fields, no search for a separator happens here. This
                // makes the " - " form with spaces work.
                if (_TaxInd?.StartsWith("0") == true) return "0";
                if (_TaxInd?.StartsWith("1") == true) return "1";
                if (_TaxInd?.StartsWith("2") == true) return "2";
                return _TaxInd;
            }
            set
            {
                // Because the comparison uses the one-character getter result, writing "1" over "1
                // - OVER WITHHELD" does nothing. "1X" still proceeds and then stores the same
                // expanded text, which raises only the public notice.
                if (string.Equals(TaxInd, value, StringComparison.Ordinal))
                    return;
                // No padding step here, unlike the two-digit fields. "10" starts with "1" and so
                // becomes "1 - OVER WITHHELD", and "3" matches nothing and is stored as "3".
                if (value?.StartsWith("0") == true)
                    _TaxInd = $"{"0"} - CORRECTLY REPORTED";
                else if (value?.StartsWith("1") == true)
                    _TaxInd = $"{"1"} - OVER WITHHELD";
                else if (value?.StartsWith("2") == true)
                    _TaxInd = $"{"2"} - UNDER WITHHELD";
                else
                    _TaxInd = value;
                OnPropertyChanged("TaxInd");
            }
        }
        /// <summary>
        /// Recipient chapter 3 status, handled like IncomeCode. Branches cover "03" to "32", "34"
        /// and "35". Any other code is stored without a description, and "1" is padded to "01" and
        /// stored that way.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 13f: Recipient Ch3 Code")]
        [NotMapped]
        public string RecipientCode3
        {
            get
            {
                var hyphen = _RecipientCode3?.IndexOf('-');
                return hyphen > -1 ? _RecipientCode3.Substring(0, hyphen.Value) : _RecipientCode3;
            }
            set
            {
                if (string.Equals(RecipientCode3, value, StringComparison.Ordinal))
                    return;
                // Padding happens before matching, so "9" and "9-OLD TEXT" both end up as "09-W/H
                // FOREIGN PARTNERSHIP".
                if (value?.IndexOf('-') == 1 || value?.Length == 1)
                    value = $"0{value}";
                if (value?.StartsWith("03") == true)
                    _RecipientCode3 = $"{"03"}-TERR. FI TREATED AS U.S. PERSON";
                else if (value?.StartsWith("04") == true)
                    _RecipientCode3 = $"{"04"}-TERR. FI-NOT TREATED AS U.S. PERSON";
                else if (value?.StartsWith("05") == true)
                    _RecipientCode3 = $"{"05"}-U.S. BR. TREATED AS U.S. PERSON";
                else if (value?.StartsWith("06") == true)
                    _RecipientCode3 = $"{"06"}-U.S. BR. NOT TREATED AS U.S. PERSON";
                else if (value?.StartsWith("07") == true)
                    _RecipientCode3 = $"{"07"}-U.S. BR.-ECI PRESUMPTION APPLIED";
                else if (value?.StartsWith("08") == true)
                    _RecipientCode3 = $"{"08"}-PARTNERSHIP OTHER THAN W/H FOREIGN PARTNERSHIP";
                else if (value?.StartsWith("09") == true)
                    _RecipientCode3 = $"{"09"}-W/H FOREIGN PARTNERSHIP";
                else if (value?.StartsWith("10") == true)
                    _RecipientCode3 = $"{"10"}-TRUST OTHER THAN W/H FOREIGN TR.";
                else if (value?.StartsWith("11") == true)
                    _RecipientCode3 = $"{"11"}-W/H FOREIGN TR.";
                else if (value?.StartsWith("12") == true)
                    _RecipientCode3 = $"{"12"}-QUALIFIED INTERMEDIARY";
                else if (value?.StartsWith("13") == true)
                    _RecipientCode3 = $"{"13"}-QUALIFIED SECURITIES LENDER-QUALIFIED INTERM.";
                else if (value?.StartsWith("14") == true)
                    _RecipientCode3 = $"{"14"}-QUALIFIED SECURITIES LENDER-OTHER";
                else if (value?.StartsWith("15") == true)
                    _RecipientCode3 = $"{"15"}-CORPORATION";
                else if (value?.StartsWith("16") == true)
                    _RecipientCode3 = $"{"16"}-INDIVIDUAL";
                else if (value?.StartsWith("17") == true)
                    _RecipientCode3 = $"{"17"}-ESTATE";
                else if (value?.StartsWith("18") == true)
                    _RecipientCode3 = $"{"18"}-PRIVATE FOUNDATION";
                else if (value?.StartsWith("19") == true)
                    _RecipientCode3 = $"{"19"}-INTERNATIONAL ORGANIZATION";
                else if (value?.StartsWith("20") == true)
                    _RecipientCode3 = $"{"20"}-TAX EX. ORG. (SEC. 501(C) ENTITIES)";
                else if (value?.StartsWith("21") == true)
                    _RecipientCode3 = $"{"21"}-UNKNOWN RECIPIENT";
                else if (value?.StartsWith("22") == true)
                    _RecipientCode3 = $"{"22"}-ARTIST OR ATHLETE";
                else if (value?.StartsWith("23") == true)
                    _RecipientCode3 = $"{"23"}-PENSION";
                else if (value?.StartsWith("24") == true)
                    _RecipientCode3 = $"{"24"}-FOREIGN CTRL BANK OF ISSUE";
                else if (value?.StartsWith("25") == true)
                    _RecipientCode3 = $"{"25"}-NONQUALIFIED INTERMEDIARY";
                else if (value?.StartsWith("26") == true)
                    _RecipientCode3 = $"{"26"}-HYBRID ENTITY-TREATY CLAIM";
                else if (value?.StartsWith("27") == true)
                    _RecipientCode3 = $"{"27"}-W/H RATE POOL-GENERAL";
                else if (value?.StartsWith("28") == true)
                    _RecipientCode3 = $"{"28"}-W/H RATE POOL-EXEMPT ORG.";
                else if (value?.StartsWith("29") == true)
                    _RecipientCode3 = $"{"29"}-PAI W/H RATE POOL-GEN.";
                else if (value?.StartsWith("30") == true)
                    _RecipientCode3 = $"{"30"}-PAI W/H RATE POOL-EXEMPT ORGANIZATION";
                else if (value?.StartsWith("31") == true)
                    _RecipientCode3 = $"{"31"}-AGENCY W/H RATE POOL-GEN.";
                else if (value?.StartsWith("32") == true)
                    _RecipientCode3 = $"{"32"}-AGENCY W/H RATE POOL-EXEMPT ORG.";
                else if (value?.StartsWith("34") == true)
                    _RecipientCode3 = $"{"34"}-U.S. W/H AGENT FOREIGN BR. OF FI";
                else if (value?.StartsWith("35") == true)
                    _RecipientCode3 = $"{"35"}-QUALIFIED DERIVATIVES DEALER";
                else
                    _RecipientCode3 = value;
                OnPropertyChanged("RecipientCode3");
            }
        }
		/// <summary>
		/// Column-attributed property behind RecipientCode3, up to 50 characters. Setting it
		/// directly raises both names.
		/// </summary>
		[MaxLength(50)]
		[Column("RecipientCode3")]
        private string _RecipientCode3
        {
            get { return _recipientCode3; }
            set
            {
                if (string.Equals(_recipientCode3, value, StringComparison.Ordinal))
                    return;
                _recipientCode3 = value;
                OnPropertyChanged("RecipientCode3");
                OnPropertyChanged("_RecipientCode3");
            }
        }
        private string _recipientCode3;
        /// <summary>
        /// Recipient chapter 4 status, with branches for every code "01" to "50" in order. The
        /// descriptions contain further hyphens, but the getter splits at the first one, which
        /// always follows the two-digit code.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 13g: Recipient Ch4 Code")]
        public string RecipientCode4
        {
            get
            {
                var hyphen = _RecipientCode4?.IndexOf('-');
                return hyphen > -1 ? _RecipientCode4.Substring(0, hyphen.Value) : _RecipientCode4;
            }
            set
            {
                if (string.Equals(RecipientCode4, value, StringComparison.Ordinal))
                    return;
                if (value?.IndexOf('-') == 1 || value?.Length == 1)
                    value = $"0{value}";
                // Example: "7" pads to "07" and stores "07-REG. DEEMED-COMPL. FFI-MODEL 1 FFI";
                // the getter then returns "07". "51" matches nothing and is stored as "51".
                if (value?.StartsWith("01") == true)
                    _RecipientCode4 = $"{"01"}-U.S. W/H AGENT-FI";
                else if (value?.StartsWith("02") == true)
                    _RecipientCode4 = $"{"02"}-U.S. W/H AGENT-OTHER";
                else if (value?.StartsWith("03") == true)
                    _RecipientCode4 = $"{"03"}-TERR. FI-NOT TREATED AS U.S. PERSON";
                else if (value?.StartsWith("04") == true)
                    _RecipientCode4 = $"{"04"}-TERR. FI-TREATED AS U.S. PERSON";
                else if (value?.StartsWith("05") == true)
                    _RecipientCode4 = $"{"05"}-PARTICIPATING FFI-OTHER";
                else if (value?.StartsWith("06") == true)
                    _RecipientCode4 = $"{"06"}-PARTICIPATING FFI-MODEL 2 FFI";
                else if (value?.StartsWith("07") == true)
                    _RecipientCode4 = $"{"07"}-REG. DEEMED-COMPL. FFI-MODEL 1 FFI";
                else if (value?.StartsWith("08") == true)
                    _RecipientCode4 = $"{"08"}-REG. DEEMED-COMPL. FFI-SPONSORED ENTITY";
                else if (value?.StartsWith("09") == true)
                    _RecipientCode4 = $"{"09"}-REG. DEEMED-COMPL. FFI-OTHER";
                else if (value?.StartsWith("10") == true)
                    _RecipientCode4 = $"{"10"}-CERT. DEEMED-COMPL. FFI-OTHER";
                else if (value?.StartsWith("11") == true)
                    _RecipientCode4 = $"{"11"}-CERT. DEEMED-COMPL. FFI-FFI  LOW VALUE ACCTS.";
                else if (value?.StartsWith("12") == true)
                    _RecipientCode4 = $"{"12"}-CERT. DEEMED-COMPL. FFI-NON-REG. LOCAL BANK";
                else if (value?.StartsWith("13") == true)
                    _RecipientCode4 = $"{"13"}-CERT. DEEMED-COMPL. FFI-SPONSORED ENTITY";
                else if (value?.StartsWith("14") == true)
                    _RecipientCode4 = $"{"14"}-CERT. DEEMED-COMPL. FFI-INVEST ADV. OR INVEST. MGR.";
                else if (value?.StartsWith("15") == true)
                    _RecipientCode4 = $"{"15"}-NONPARTICIPATING FFI";
                else if (value?.StartsWith("16") == true)
                    _RecipientCode4 = $"{"16"}-OWNER-DOCUMENTED FFI";
                else if (value?.StartsWith("17") == true)
                    _RecipientCode4 = $"{"17"}-U.S. BRANCH TREATED AS PERSON";
                else if (value?.StartsWith("18") == true)
                    _RecipientCode4 = $"{"18"}-U.S. BRANCH NOT TREATED AS PERSON";
                else if (value?.StartsWith("19") == true)
                    _RecipientCode4 = $"{"19"}-PASSIVE NFFE IDENTIFYING SUB. U.S. OWNERS";
                else if (value?.StartsWith("20") == true)
                    _RecipientCode4 = $"{"20"}-PASSIVE NFFE NO SUB. U.S. OWNERS";
                else if (value?.StartsWith("21") == true)
                    _RecipientCode4 = $"{"21"}-PUB. TRADED NFFE OR AFFILIATE OF PUBL. TRADED NFFE";
                else if (value?.StartsWith("22") == true)
                    _RecipientCode4 = $"{"22"}-ACTIVE NFFE";
                else if (value?.StartsWith("23") == true)
                    _RecipientCode4 = $"{"23"}-INDIVIDUAL";
                else if (value?.StartsWith("24") == true)
                    _RecipientCode4 = $"{"24"}-SEC. 501(C) ENTITIES";
                else if (value?.StartsWith("25") == true)
                    _RecipientCode4 = $"{"25"}-EXCEPTED TERRITORY NFFE";
                else if (value?.StartsWith("26") == true)
                    _RecipientCode4 = $"{"26"}-EXCEPTED NFFE-OTHER";
                else if (value?.StartsWith("27") == true)
                    _RecipientCode4 = $"{"27"}-EXEMPT BENEFICIAL OWNER";
                else if (value?.StartsWith("28") == true)
                    _RecipientCode4 = $"{"28"}-ENTITY WHOLLY OWNED BY EXEMPT BENEF. OWNERS";
                else if (value?.StartsWith("29") == true)
                    _RecipientCode4 = $"{"29"}-UNKNOWN RECIPIENT";
                else if (value?.StartsWith("30") == true)
                    _RecipientCode4 = $"{"30"}-RECALCITRANT ACCOUNT HOLDER";
                else if (value?.StartsWith("31") == true)
                    _RecipientCode4 = $"{"31"}-NONREPORTING IGA FFI";
                else if (value?.StartsWith("32") == true)
                    _RecipientCode4 = $"{"32"}-DIRECT REPORTING NFFE";
                else if (value?.StartsWith("33") == true)
                    _RecipientCode4 = $"{"33"}-U.S. REPORTABLE ACCOUNT";
                else if (value?.StartsWith("34") == true)
                    _RecipientCode4 = $"{"34"}-NON-CONSENTING U.S. ACCT.";
                else if (value?.StartsWith("35") == true)
                    _RecipientCode4 = $"{"35"}-SPONSORED DIRECT REPORTING NFFE";
                else if (value?.StartsWith("36") == true)
                    _RecipientCode4 = $"{"36"}-EXCEPTED INTER-AFFILIATE FFI";
                else if (value?.StartsWith("37") == true)
                    _RecipientCode4 = $"{"37"}-UNDOCUMENTED PREEXISING OBLIG.";
                else if (value?.StartsWith("38") == true)
                    _RecipientCode4 = $"{"38"}-U.S. BR.-ECI PRESUMPTION APPLIED";
                else if (value?.StartsWith("39") == true)
                    _RecipientCode4 = $"{"39"}-ACCT. HOLDER OF EXCL. FINCL ACCT.";
                else if (value?.StartsWith("40") == true)
                    _RecipientCode4 = $"{"40"}-PASSIVE NFFE REPORTED BY FFI";
                else if (value?.StartsWith("41") == true)
                    _RecipientCode4 = $"{"41"}-NFFE SUBJECT TO 1472 WITHHOLDING";
                else if (value?.StartsWith("42") == true)
                    _RecipientCode4 = $"{"42"}-RECAL. POOL-NO U.S. INDICIA";
                else if (value?.StartsWith("43") == true)
                    _RecipientCode4 = $"{"43"}-RECAL. POOL-U.S. INDICIA";
                else if (value?.StartsWith("44") == true)
                    _RecipientCode4 = $"{"44"}-RECAL. POOL-DORMANT ACCOUNT";
                else if (value?.StartsWith("45") == true)
                    _RecipientCode4 = $"{"45"}-RECAL. POOL-U.S. PERSONS";
                else if (value?.StartsWith("46") == true)
                    _RecipientCode4 = $"{"46"}-RECAL. POOL-PASSIVE NFFES";
                else if (value?.StartsWith("47") == true)
                    _RecipientCode4 = $"{"47"}-NONPART. FFI POOL";
                else if (value?.StartsWith("48") == true)
                    _RecipientCode4 = $"{"48"}-U.S. PAYEES POOL";
                else if (value?.StartsWith("49") == true)
                    _RecipientCode4 = $"{"49"}-QI-RECALCITRANT POOL-GENERAL";
                else if (value?.StartsWith("50") == true)
                    _RecipientCode4 = $"{"50"}-U.S. W/H AGENT FOREIGN BR. OF FI";
                else
                    _RecipientCode4 = value;
                OnPropertyChanged("RecipientCode4");
            }
        }
		/// <summary>
		/// Column-attributed property behind RecipientCode4, up to 50 characters.
		/// </summary>
		[MaxLength(50)]
		[Column("RecipientCode4")]
        private string _RecipientCode4
        {
            get { return _recipientCode4; }
            set
            {
                if (string.Equals(_recipientCode4, value, StringComparison.Ordinal))
                    return;
                _recipientCode4 = value;
                OnPropertyChanged("RecipientCode4");
                OnPropertyChanged("_RecipientCode4");
            }
        }
        private string _recipientCode4;
        /// <summary>
        /// Column-attributed country text, up to 50 characters. When the code entered is a key of
        /// Countries.List it holds that code, a hyphen and the list's name; otherwise it holds the
        /// upper-cased input.
        /// </summary>
        [MaxLength(50)]
        [Column("CountryCode")]
        private string _CountryCode
        {
            get { return _countryCode; }
            set
            {
                if (string.Equals(_countryCode, value, StringComparison.Ordinal))
                    return;
                _countryCode = value;
                OnPropertyChanged("CountryCode");
                OnPropertyChanged("_CountryCode");
            }
        }
        private string _countryCode;
        /// <summary>
        /// Public two-letter view of _CountryCode. Validate2 checks it against
        /// CountriesList.Default. The setter expands it with Countries.List, a separate lookup.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 13b: Country Code")]
        [NotMapped]
        public string CountryCode
        {
            get
            {
                // Empty, null and one-character stores come back unchanged. Otherwise the first
                // two characters are returned when they are a key of Countries.List, and the whole
                // store when they are not. A store of "MX" plus a hyphen and name therefore reads
                // as "MX".
                return string.IsNullOrEmpty(_CountryCode) || _CountryCode.Length < 2 ? _CountryCode
                 : Countries.List.ContainsKey(_CountryCode.Substring(0, 2)) ? _CountryCode.Substring(0, 2)
                 : _CountryCode;
            }
            set
            {
                // The comparison happens before upper-casing, so writing "mx" over a stored MX
                // entry is not a no-op. The input is upper-cased, expands to the same text, and
                // raises only the public notice.
                if (string.Equals(CountryCode, value, StringComparison.Ordinal))
                    return;
                // ToUpper without arguments follows the current culture; ?. keeps null as null.
                value = value?.ToUpper();
                // Only input that is exactly a key is expanded. Longer input such as "MX-ANYTHING"
                // is stored upper-cased as typed, and it still reads back as "MX" if "MX" is a
                // key.
                if (value != null && Countries.List.ContainsKey(value))
                {
                    // An empty key, if the list holds one, clears the store to null. "AF" alone is
                    // written with spaces around the hyphen, "AF - " and its name; the getter
                    // still reads back "AF" because it takes the first two characters.
                    if (string.IsNullOrEmpty(value))
                        _CountryCode = null;
                    else if ("AF".Equals(value, StringComparison.CurrentCultureIgnoreCase))
                        _CountryCode = $"{"AF"} - {Countries.List["AF"]}";
                    else
                        _CountryCode = $"{value}-{Countries.List[value]}";
                }
                else
                    _CountryCode = value;
                // Raised even when the stored text did not change, as with the case-only edits
                // above.
                OnPropertyChanged("CountryCode");
            }
        }

        /// <summary>
        /// Column-attributed live-in country text, in the same "code-name" form as _CountryCode.
        /// Setting it directly raises both the public and private names.
        /// </summary>
        [Column("RecipCountryCode")]
        [MaxLength(50)]
        private string _RecipCountryCode
        {
            get { return _recipCountryCode; }
            set
            {
                if (string.Equals(_recipCountryCode, value, StringComparison.Ordinal))
                    return;
                _recipCountryCode = value;
                OnPropertyChanged("RecipCountryCode");
                OnPropertyChanged("_RecipCountryCode");
            }
        }
        private string _recipCountryCode;
        /// <summary>
        /// Same read and write rules as CountryCode. Validate2 compares this getter's result with
        /// "CA", so a stored Canada entry reads as "CA" only if "CA" is a key of Countries.List;
        /// otherwise the whole text is compared and fails.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 13d: Recip Country Code(Live In)")]
        public string RecipCountryCode
        {
            get
            {
                // Example: an empty store comes back as the empty string, which Validate2 treats
                // as "no country given".
                return string.IsNullOrEmpty(_RecipCountryCode) || _RecipCountryCode.Length < 2 ? _RecipCountryCode
                 : Countries.List.ContainsKey(_RecipCountryCode.Substring(0, 2)) ? _RecipCountryCode.Substring(0, 2)
                 : _RecipCountryCode;
            }
            set
            {
                if (string.Equals(RecipCountryCode, value, StringComparison.Ordinal))
                    return;
                value = value?.ToUpper();
                if (value != null && Countries.List.ContainsKey(value))
                {
                    if (string.IsNullOrEmpty(value))
                        _RecipCountryCode = null;
                    else if ("AF".Equals(value, StringComparison.CurrentCultureIgnoreCase))
                        _RecipCountryCode = $"{"AF"} - {Countries.List["AF"]}";
                    else
                        _RecipCountryCode = $"{value}-{Countries.List[value]}";
                }
                else
                    _RecipCountryCode = value;
                // Raises State as well, mirroring the State setter, because the location rules in
                // Validate2 read both values and report against both names.
                OnPropertyChanged("State");
                OnPropertyChanged("RecipCountryCode");
            }
        }
        /// <summary>
        /// Up to 20 characters. It is upper-cased by BeforeSave when it appears among the changes
        /// being saved.
        /// </summary>
        [MaxLength(20)]
        [QuaveNixAttribute(ShortDescription = "Box 13h: Recipient's GIIN")]
        public string RecipGIIN
        {
            get { return _RecipGIIN; }
            set
            {
                if (string.Equals(_RecipGIIN, value, StringComparison.Ordinal))
                    return;
                _RecipGIIN = value;
                OnPropertyChanged("RecipGIIN");
            }
        }
        private string _RecipGIIN;
        /// <summary>
        /// Stored as entered, up to 25 characters. BeforeSave does not upper-case it.
        /// </summary>
        [MaxLength(25)]
        [QuaveNixAttribute(ShortDescription = "Box 13i: Recipient's foreign tax identification number")]
        public string RecipForeignTin
        {
            get { return _RecipForeignTin; }
            set
            {
                if (string.Equals(_RecipForeignTin, value, StringComparison.Ordinal))
                    return;
                _RecipForeignTin = value;
                OnPropertyChanged("RecipForeignTin");
            }
        }
        private string _RecipForeignTin;

        /// <summary>
        /// Column-attributed "code-description" text for the LOB field, up to 50 characters.
        /// </summary>
        [MaxLength(50)]
        [Column("LOBCode")]
        private string _LOBCode
        {
            get { return _lOBCode; }
            set
            {
                if (string.Equals(_lOBCode, value, StringComparison.Ordinal))
                    return;
                _lOBCode = value;
                OnPropertyChanged("LOBCode");
                OnPropertyChanged("_LOBCode");
            }
        }
        private string _lOBCode;
        /// <summary>
        /// Unlike the hyphen-split fields, the getter tests the store against each of "01" to "11"
        /// in turn and returns the first match. Any other text, null included, is returned whole,
        /// so a store of "12-X" reads as "12-X".
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 13j: LOB Code")]
        [NotMapped]
        public string LOBCode
        {
            get
            {
                // Because matching is by prefix, text such as "05 MANUAL NOTE" also reads back as
                // "05".
                if (_LOBCode?.StartsWith("01") == true) return "01";
                if (_LOBCode?.StartsWith("02") == true) return "02";
                if (_LOBCode?.StartsWith("03") == true) return "03";
                if (_LOBCode?.StartsWith("04") == true) return "04";
                if (_LOBCode?.StartsWith("05") == true) return "05";
                if (_LOBCode?.StartsWith("06") == true) return "06";
                if (_LOBCode?.StartsWith("07") == true) return "07";
                if (_LOBCode?.StartsWith("08") == true) return "08";
                if (_LOBCode?.StartsWith("09") == true) return "09";
                if (_LOBCode?.StartsWith("10") == true) return "10";
                if (_LOBCode?.StartsWith("11") == true) return "11";
                return _LOBCode;
            }
            set
            {
                // There is no one-digit padding here. "7" matches no branch, is stored as "7", and
                // the getter returns "7".
                if (string.Equals(LOBCode, value, StringComparison.Ordinal))
                    return;
                // Example: "05" stores "05-PUBICLY-TRADED CORP." and reads back as "05". A "05"
                // write over that store is a no-op, because the comparison above uses the getter.
                if (value?.StartsWith("01") == true)
                    _LOBCode = $"{"01"}-INDIVIDUAL";
                else if (value?.StartsWith("02") == true)
                    _LOBCode = $"{"02"}-GOVT-CONTR ST/POLITICAL SUBDIV/LOC AUTH";
                else if (value?.StartsWith("03") == true)
                    _LOBCode = $"{"03"}-TAX EXEMPT PENSION TR/PENSION FUND";
                else if (value?.StartsWith("04") == true)
                    _LOBCode = $"{"04"}-TAX EXEMPT/CHARITABLE ORG.";
                else if (value?.StartsWith("05") == true)
                    _LOBCode = $"{"05"}-PUBICLY-TRADED CORP.";
                else if (value?.StartsWith("06") == true)
                    _LOBCode = $"{"06"}-SUBS.PUBLICLY-TRADED CORP.";
                else if (value?.StartsWith("07") == true)
                    _LOBCode = $"{"07"}-CO.MEETS OWNERSHP. & BASE EROSION TEST";
                else if (value?.StartsWith("08") == true)
                    _LOBCode = $"{"08"}-CO.MEETS DERIVATIVE BENEFITS TEST";
                else if (value?.StartsWith("09") == true)
                    _LOBCode = $"{"09"}-CO.WITH ITEM OF INC. MEETS ACT. TRADE OR BUS.TEST";
                else if (value?.StartsWith("10") == true)
                    _LOBCode = $"{"10"}-DISCRETIONARY DETERMINATION";
                else if (value?.StartsWith("11") == true)
                    _LOBCode = $"{"11"}-OTHER";
                else
                    _LOBCode = value;
                OnPropertyChanged("LOBCode");
            }
        }
        /// <summary>
        /// Kept as text of up to 12 characters. No date parsing or format check happens here.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 13l:  Recipient's date of birth")]
        [MaxLength(12)]
        public string RecipDOB
        {
            get { return _RecipDOB; }
            set
            {
                if (string.Equals(_RecipDOB, value, StringComparison.Ordinal))
                    return;
                _RecipDOB = value;
                OnPropertyChanged("RecipDOB");
            }
        }
        private string _RecipDOB;
        /// <summary>
        /// Up to 40 characters, upper-cased in BeforeSave when changed.
        /// </summary>
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Box 14a: Primary W/H Agent's Name")]
        public string WHAgentName
        {
            get { return _WHAgentName; }
            set
            {
                if (string.Equals(_WHAgentName, value, StringComparison.Ordinal))
                    return;
                _WHAgentName = value;
                OnPropertyChanged("WHAgentName");
            }
        }
        private string _WHAgentName;
        /// <summary>
        /// Stored as entered, up to 12 characters. BeforeSave does not reformat it.
        /// </summary>
        [MaxLength(12)]
        [QuaveNixAttribute(ShortDescription = "Box 14b: Primary W/H Agent's EIN")]
        public string WHAgentEIN
        {
            get { return _WHAgentEIN; }
            set
            {
                if (string.Equals(_WHAgentEIN, value, StringComparison.Ordinal))
                    return;
                _WHAgentEIN = value;
                OnPropertyChanged("WHAgentEIN");
            }
        }
        private string _WHAgentEIN;
        /// <summary>
        /// Up to 40 characters, upper-cased in BeforeSave when changed.
        /// </summary>
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Box 16a: Payer's name")]
        public string PayerNameDiff
        {
            get { return _PayerNameDiff; }
            set
            {
                if (string.Equals(_PayerNameDiff, value, StringComparison.Ordinal))
                    return;
                _PayerNameDiff = value;
                OnPropertyChanged("PayerNameDiff");
            }
        }
        private string _PayerNameDiff;
        /// <summary>
        /// Stored as entered, up to 11 characters, with no formatting on save.
        /// </summary>
        [MaxLength(11)]
        [QuaveNixAttribute(ShortDescription = "Box 16b: Payer's TIN")]
        public string PayerTinDiff
        {
            get { return _PayerTinDiff; }
            set
            {
                if (string.Equals(_PayerTinDiff, value, StringComparison.Ordinal))
                    return;
                _PayerTinDiff = value;
                OnPropertyChanged("PayerTinDiff");
            }
        }
        private string _PayerTinDiff;
        /// <summary>
        /// Up to 20 characters. Unlike RecipGIIN, BeforeSave leaves it as entered.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 16c: Payer's GIIN")]
        [MaxLength(20)]
        public string PayerGiinDiff
        {
            get { return _PayerGiinDiff; }
            set
            {
                if (string.Equals(_PayerGiinDiff, value, StringComparison.Ordinal))
                    return;
                _PayerGiinDiff = value;
                OnPropertyChanged("PayerGiinDiff");
            }
        }
        private string _PayerGiinDiff;

        /// <summary>
        /// The getter returns the text before the first hyphen of _PayerStatusCode3, or the whole
        /// store when it has none.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 16d: Ch 3 status code")]
        public string PayerStatusCode3
        {
            get
            {
                var hyphen = _PayerStatusCode3?.IndexOf('-');
                return hyphen > -1 ? _PayerStatusCode3.Substring(0, hyphen.Value) : _PayerStatusCode3;
            }
            set
            {
                // Compared with the decoded getter value, so rewriting the code already held is a
                // no-op and never calls the encoder.
                if (string.Equals(PayerStatusCode3, value, StringComparison.Ordinal))
                    return;
                // The raw input goes to Payer.EncodeChapter3Status, and whatever that returns is
                // stored. The getter's hyphen split therefore reads back the code only if that
                // result puts a hyphen right after it.
                _PayerStatusCode3 = Payer.EncodeChapter3Status(value);
                OnPropertyChanged("PayerStatusCode3");
            }
        }
		/// <summary>
		/// Column-attributed property behind PayerStatusCode3, up to 50 characters.
		/// </summary>
		[MaxLength(50)]
        [Column("PayerStatusCode3")]
        private string _PayerStatusCode3
        {
            get { return _payerStatusCode3; }
            set
            {
                if (string.Equals(_payerStatusCode3, value, StringComparison.Ordinal))
                    return;
                _payerStatusCode3 = value;
                OnPropertyChanged("PayerStatusCode3");
                OnPropertyChanged("_PayerStatusCode3");
            }
        }
        private string _payerStatusCode3;
        /// <summary>
        /// Chapter 4 counterpart of PayerStatusCode3, with the same hyphen split on read.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 16e: Ch 4 status code")]
        [NotMapped]
        public string PayerStatusCode4
        {
            get
            {
                var hyphen = _PayerStatusCode4?.IndexOf('-');
                return hyphen > -1 ? _PayerStatusCode4.Substring(0, hyphen.Value) : _PayerStatusCode4;
            }
            set
            {
                if (string.Equals(PayerStatusCode4, value, StringComparison.Ordinal))
                    return;
                // Encoded by Payer.EncodeChapter4Status rather than by an in-class branch list.
                _PayerStatusCode4 = Payer.EncodeChapter4Status(value);
                OnPropertyChanged("PayerStatusCode4");
            }
        }
		[MaxLength(50)]
        [Column("PayerStatusCode4")]
        private string _PayerStatusCode4
        {
            get { return _payerStatusCode4; }
            set
            {
                if (string.Equals(_payerStatusCode4, value, StringComparison.Ordinal))
                    return;
                _payerStatusCode4 = value;
                OnPropertyChanged("PayerStatusCode4");
                OnPropertyChanged("_PayerStatusCode4");
            }
        }
        private string _payerStatusCode4;
        /// <summary>
        /// Two characters, stored as typed. Nothing here checks it against StatesList or
        /// upper-cases it.
        /// </summary>
        [MaxLength(2)]
        [QuaveNixAttribute(ShortDescription = "Box 17c: Name of state")]
        public string StateName1
        {
            get { return _StateName1; }
            set
            {
                if (string.Equals(_StateName1, value, StringComparison.Ordinal))
                    return;
                _StateName1 = value;
                OnPropertyChanged("StateName1");
            }
        }
        private string _StateName1;
        /// <summary>
        /// Nullable amount compared with Nullable.Equals; not used in any calculation in this
        /// class.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 17a: State income tax withheld")]
        public decimal? StateIncTax1
        {
            get { return _StateIncTax1; }
            set
            {
                if (Nullable.Equals(_StateIncTax1, value))
                    return;
                _StateIncTax1 = value;
                OnPropertyChanged("StateIncTax1");
            }
        }
        private decimal? _StateIncTax1;
        /// <summary>
        /// Up to 12 characters. It is not reformatted on save.
        /// </summary>
        [MaxLength(12)]
        [QuaveNixAttribute(ShortDescription = "Box 15a:  Intermediary or flow-through entity's EIN")]
        public string NQITIN
        {
            get { return _nQITIN; }
            set
            {
                if (string.Equals(_nQITIN, value, StringComparison.Ordinal))
                    return;
                _nQITIN = value;
                OnPropertyChanged("NQITIN");
            }
        }
        private string _nQITIN;
        /// <summary>
        /// Same decode and encode pair as PayerStatusCode3, for the intermediary, using the chapter
        /// 3 encoder.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 15b: Ch 3 status codes")]
        public string NQIStatusCode3
        {
            get
            {
                var hyphen = _NQIStatusCode3?.IndexOf('-');
                return hyphen > -1 ? _NQIStatusCode3.Substring(0, hyphen.Value) : _NQIStatusCode3;
            }
            set
            {
                if (string.Equals(NQIStatusCode3, value, StringComparison.Ordinal))
                    return;
                _NQIStatusCode3 = Payer.EncodeChapter3Status(value);
                OnPropertyChanged("NQIStatusCode3");
            }
        }
        [MaxLength(50)]
        [Column("NQIStatusCode3")]
        private string _NQIStatusCode3
        {
            get { return _nQIStatusCode3; }
            set
            {
                if (string.Equals(_nQIStatusCode3, value, StringComparison.Ordinal))
                    return;
                _nQIStatusCode3 = value;
                OnPropertyChanged("NQIStatusCode3");
                OnPropertyChanged("_NQIStatusCode3");
            }
        }
        private string _nQIStatusCode3;
        /// <summary>
        /// Same pair as PayerStatusCode4, for the intermediary, using the chapter 4 encoder.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 15c: Ch 4 status codess")]
        public string NQIStatusCode4
        {
            get
            {
                var hyphen = _NQIStatusCode4?.IndexOf('-');
                return hyphen > -1 ? _NQIStatusCode4.Substring(0, hyphen.Value) : _NQIStatusCode4;
            }
            set
            {
                if (string.Equals(NQIStatusCode4, value, StringComparison.Ordinal))
                    return;
                _NQIStatusCode4 = Payer.EncodeChapter4Status(value);
                OnPropertyChanged("NQIStatusCode4");
            }
        }
        [MaxLength(50)]
        [Column("NQIStatusCode4")]
        private string _NQIStatusCode4
        {
            get { return _nQIStatusCode4; }
            set
            {
                if (string.Equals(_nQIStatusCode4, value, StringComparison.Ordinal))
                    return;
                _nQIStatusCode4 = value;
                OnPropertyChanged("NQIStatusCode4");
                OnPropertyChanged("_NQIStatusCode4");
            }
        }
        private string _nQIStatusCode4;
        /// <summary>
        /// Up to 20 characters. Unlike RecipGIIN, BeforeSave leaves it as entered.
        /// </summary>
        [MaxLength(20)]
        [QuaveNixAttribute(ShortDescription = "Box 15e: Intermediary or flow-through entity's GIIN")]
        public string NQIGIIN
        {
            get { return _nQIGIIN; }
            set
            {
                if (string.Equals(_nQIGIIN, value, StringComparison.Ordinal))
                    return;
                _nQIGIIN = value;
                OnPropertyChanged("NQIGIIN");
            }
        }
        private string _nQIGIIN;

        /// <summary>
        /// Column-attributed intermediary country text, in the "code-name" form.
        /// </summary>
        [MaxLength(50)]
        [Column("NQICountryCode1")]
        private string _NQICountryCode1
        {
            get { return _nQICountryCode1; }
            set
            {
                if (string.Equals(_nQICountryCode1, value, StringComparison.Ordinal))
                    return;
                _nQICountryCode1 = value;
                OnPropertyChanged("NQICountryCode1");
                OnPropertyChanged("_NQICountryCode1");
            }
        }
        private string _nQICountryCode1;
        /// <summary>
        /// Same Countries.List expansion and two-letter read-back as CountryCode, applied to the
        /// intermediary.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 15f: NQI Country Code")]
        public string NQICountryCode1
        {
            get
            {
                return string.IsNullOrEmpty(_NQICountryCode1) || _NQICountryCode1.Length < 2 ? _NQICountryCode1
                 : Countries.List.ContainsKey(_NQICountryCode1.Substring(0, 2)) ? _NQICountryCode1.Substring(0, 2)
                 : _NQICountryCode1;
            }
            set
            {
                if (string.Equals(NQICountryCode1, value, StringComparison.Ordinal))
                    return;
                value = value?.ToUpper();
                if (value != null && Countries.List.ContainsKey(value))
                {
                    if (string.IsNullOrEmpty(value))
                        _NQICountryCode1 = null;
                    else if ("AF".Equals(value, StringComparison.CurrentCultureIgnoreCase))
                        _NQICountryCode1 = $"{"AF"} - {Countries.List["AF"]}";
                    else
                        _NQICountryCode1 = $"{value}-{Countries.List[value]}";
                }
                else
                    _NQICountryCode1 = value;
                OnPropertyChanged("NQICountryCode1");
            }
        }

        /// <summary>
        /// Column-attributed intermediary live-in country text, in the same form.
        /// </summary>
        [MaxLength(50)]
        [Column("NQICountryCodeLiveIn")]
        private string _NQICountryCodeLiveIn
        {
            get { return _nQICountryCodeLiveIn; }
            set
            {
                if (string.Equals(_nQICountryCodeLiveIn, value, StringComparison.Ordinal))
                    return;
                _nQICountryCodeLiveIn = value;
                OnPropertyChanged("NQICountryCodeLiveIn");
                OnPropertyChanged("_NQICountryCodeLiveIn");
            }
        }
        private string _nQICountryCodeLiveIn;
        /// <summary>
        /// Same scheme again. Unlike RecipCountryCode, it is not paired with a state field, so no
        /// other name is raised.
        /// </summary>
        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 15i: NQI Country Code (live in)")]
        public string NQICountryCodeLiveIn
        {
            get
            {
                return string.IsNullOrEmpty(_NQICountryCodeLiveIn) || _NQICountryCodeLiveIn.Length < 2 ? _NQICountryCodeLiveIn
                 : Countries.List.ContainsKey(_NQICountryCodeLiveIn.Substring(0, 2)) ? _NQICountryCodeLiveIn.Substring(0, 2)
                 : _NQICountryCodeLiveIn;
            }
            set
            {
                if (string.Equals(NQICountryCodeLiveIn, value, StringComparison.Ordinal))
                    return;
                value = value?.ToUpper();
                if (value != null && Countries.List.ContainsKey(value))
                {
                    if (string.IsNullOrEmpty(value))
                        _NQICountryCodeLiveIn = null;
                    else if ("AF".Equals(value, StringComparison.CurrentCultureIgnoreCase))
                        _NQICountryCodeLiveIn = $"{"AF"} - {Countries.List["AF"]}";
                    else
                        _NQICountryCodeLiveIn = $"{value}-{Countries.List[value]}";
                }
                else
                    _NQICountryCodeLiveIn = value;
                // Raised on every write that passed the comparison, even when the expanded text
                // equalled the store.
                OnPropertyChanged("NQICountryCodeLiveIn");
            }
        }

        /// <summary>
        /// Stored as entered, up to 25 characters.
        /// </summary>
        [MaxLength(25)]
        [QuaveNixAttribute(ShortDescription = "Box 15g: Foreign tax identification number")]
        public string NQIForeignTin
        {
            get { return _nQIForeignTin; }
            set
            {
                if (string.Equals(_nQIForeignTin, value, StringComparison.Ordinal))
                    return;
                _nQIForeignTin = value;
                OnPropertyChanged("NQIForeignTin");
            }
        }
        private string _nQIForeignTin;
        /// <summary>
        /// Up to 40 characters, upper-cased in BeforeSave when changed.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 15d: Intermediary//flow-through entity's name")]
        [MaxLength(40)]
        public string NQIName1
        {
            get { return _nQIName1; }
            set
            {
                if (string.Equals(_nQIName1, value, StringComparison.Ordinal))
                    return;
                _nQIName1 = value;
                OnPropertyChanged("NQIName1");
            }
        }
        private string _nQIName1;
        /// <summary>
        /// Continuation of the intermediary name, upper-cased in BeforeSave in the same way.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 15d: Intermediary//flow-through entity's name continued")]
        [MaxLength(40)]
        public string NQIName2
        {
            get { return _nQIName2; }
            set
            {
                if (string.Equals(_nQIName2, value, StringComparison.Ordinal))
                    return;
                _nQIName2 = value;
                OnPropertyChanged("NQIName2");
            }
        }
        private string _nQIName2;
        /// <summary>
        /// Upper-cased in BeforeSave when changed, as is NQIAddress2 below.
        /// </summary>
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Box 15h: Intermediary address")]
        public string NQIAddress
        {
            get { return _nQIAddress; }
            set
            {
                if (string.Equals(_nQIAddress, value, StringComparison.Ordinal))
                    return;
                _nQIAddress = value;
                OnPropertyChanged("NQIAddress");
            }
        }
        private string _nQIAddress;
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Box 15h: Intermediary address continued")]
        public string NQIAddress2
        {
            get { return _nQIAddress2; }
            set
            {
                if (string.Equals(_nQIAddress2, value, StringComparison.Ordinal))
                    return;
                _nQIAddress2 = value;
                OnPropertyChanged("NQIAddress2");
            }
        }
        private string _nQIAddress2;
        /// <summary>
        /// Upper-cased in BeforeSave when changed.
        /// </summary>
        [MaxLength(30)]
        [QuaveNixAttribute(ShortDescription = "Box 15i: Intermediary city")]
        public string NQICity
        {
            get { return _nQICity; }
            set
            {
                if (string.Equals(_nQICity, value, StringComparison.Ordinal))
                    return;
                _nQICity = value;
                OnPropertyChanged("NQICity");
            }
        }
        private string _nQICity;
        /// <summary>
        /// Two characters, stored as typed. BeforeSave does not upper-case it.
        /// </summary>
        [MaxLength(2)]
        [QuaveNixAttribute(ShortDescription = "Box 15i: Intermediary state")]
        public string NQIState
        {
            get { return _nQIState; }
            set
            {
                if (string.Equals(_nQIState, value, StringComparison.Ordinal))
                    return;
                _nQIState = value;
                OnPropertyChanged("NQIState");
            }
        }
        private string _nQIState;
        /// <summary>
        /// Reformatted by Utilities.FormatZipForDatabase in BeforeSave whenever it changed.
        /// </summary>
        [MaxLength(10)]
        [QuaveNixAttribute(ShortDescription = "Box 15i: Intermediary zip")]
        public string NQIZip
        {
            get { return _nQIZip; }
            set
            {
                if (string.Equals(_nQIZip, value, StringComparison.Ordinal))
                    return;
                _nQIZip = value;
                OnPropertyChanged("NQIZip");
            }
        }
        private string _nQIZip;
        /// <summary>
        /// One character taken from AmendmentNumbers. SetDefaultValues starts it at "N".
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Amendment number")]
        [MaxLength(1)]
        public string AmendmentNumber
        {
            get { return _amendmentNumber; }
            set
            {
                if (string.Equals(_amendmentNumber, value, StringComparison.Ordinal))
                    return;
                _amendmentNumber = value;
                // Raises the base's Corrected name so that bindings on that value re-read too,
                // since Validate2 reports amendment errors against both names.
                OnPropertyChanged("Corrected");
                OnPropertyChanged("AmendmentNumber");
            }
        }
        private string _amendmentNumber;

        /// <summary>
        /// Runs the base constructor, then this class's SetDefaultValues. A new record therefore
        /// starts with "N" flags, RecipCountryCode set from the empty string, and an original
        /// amendment number.
        /// </summary>
        public Payee1042S() : base()
        {
            // Being virtual, an override in a further derived type runs here before that type's
            // own constructor body.
            SetDefaultValues();
        }
        /// <summary>
        /// Hides the base's static Fields with one describing this type.
        /// </summary>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                // The first read calls Item.GetFields for this type and stores the result in the
                // static field; later reads return that same object.
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee1042S));
                return fields;
            }
        }
        /// <summary>
        /// Walks the change list after the base step and normalises only the fields named there.
        /// Text fields are upper-cased, the intermediary ZIP is reformatted, and a change to any
        /// withholding input triggers a TotalWithholding recomputation.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            // The base step runs before any field here is normalised.
            base.BeforeSave(Changes);
            // Each entry is handled by its PropertyName; names not in the switch reach the default
            // branch and are skipped.
            foreach (var change in Changes)
            {
                switch (change.PropertyName)
                {
                    case "PayerNameDiff":
                        // ?. keeps a null name null rather than throwing. The assignment goes
                        // through the normal setter, which raises a change only if upper-casing
                        // altered the text.
                        PayerNameDiff = PayerNameDiff?.ToUpper();
                        break;
                    case "NQIName1":
                        NQIName1 = NQIName1?.ToUpper();
                        break;
                    case "NQIName2":
                        NQIName2 = NQIName2?.ToUpper();
                        break;
                    case "NQIAddress":
                        NQIAddress = NQIAddress?.ToUpper();
                        break;
                    case "NQIAddress2":
                        NQIAddress2 = NQIAddress2?.ToUpper();
                        break;
                    case "NQICity":
                        NQICity = NQICity?.ToUpper();
                        break;
                    case "NQIZip":
                        // Whatever Utilities.FormatZipForDatabase returns replaces the entered
                        // ZIP.
                        NQIZip = Utilities.FormatZipForDatabase(NQIZip);
                        break;
                    case "RecipGIIN":
                        RecipGIIN = RecipGIIN?.ToUpper();
                        break;
                    case "WHAgentName":
                        WHAgentName = WHAgentName?.ToUpper();
                        break;
                    // Any of these four names triggers the same recomputation, so a save that
                    // changed several of them repeats it with the same inputs. TotalWithholding is
                    // in the group, so a directly entered total is replaced whenever the computed
                    // figure is positive.
                    case "OtherAgents":
                    case "FedTax":
                    case "TotalWithholding":
                    case "AmountRepaid":
                        // Calls Decimal.Add with OtherAgents, FedTax and the negated AmountRepaid.
                        // Example: 100, 50 and a repaid 30 are passed as 100, 50 and -30.
                        decimal? total = Decimal.Add(OtherAgents, FedTax, -AmountRepaid);
                        // A lifted comparison against null is false, so a null, zero or negative
                        // result leaves TotalWithholding as it was; it is never cleared here.
                        if (total > 0) TotalWithholding = total;
                        break;
                    default:
                        // Moves to the next change. It acts the same as break, because nothing
                        // follows the switch inside the loop.
                        continue;
                }
            }
        }
        /// <summary>
        /// Gives a record that still has a blank UniqueFormId an identifier made of up to four
        /// numeric characters from its payer's Id followed by RecordNumber.
        /// </summary>
        public override void AfterSave()
        {
            // Runs before the identifier is built, so the base step sees UniqueFormId as it was
            // saved.
            base.AfterSave();
            // IsNullOrWhiteSpace treats null, empty and all-space ids alike as missing. Records
            // with no Payer are left unchanged.
            if (string.IsNullOrWhiteSpace(UniqueFormId) && Payer != null)
            {
                // Payer.Id has to be non-null here, because its Length is read directly.
                string payerId = Payer.Id;
                for (int ix = 0; ix < payerId.Length; ix++)
				{
					char c = payerId[ix];
					// Char.IsNumber accepts any Unicode numeric character, not only 0 to 9; all
					// other characters are skipped. Example: Id "AB12C345678" yields "1234", and
					// with RecordNumber 57 the final value is "123457".
					if (Char.IsNumber(c))
					{
						// The first += onto a null id gives just the digit. Spaces already present
						// stay in front and count toward the length checked below.
						UniqueFormId += c.ToString();
						// Stops once more than three characters are held. An Id with fewer numeric
						// characters gives a shorter prefix, and one with none leaves just
						// RecordNumber.
						if (UniqueFormId.Length > 3)
						{
							break;
						}
					}
                
				}

                // Appended as text. Each += goes through the UniqueFormId setter and raises its
                // change.
                UniqueFormId += RecordNumber;
            }
        }
        /// <summary>
        /// Runs the base defaults first, then sets this form's fields through their public setters.
        /// The escrow flags therefore pass through ConvertValueToYesNo, and RecipCountryCode passes
        /// through the country-code setter.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // The input "N" is converted, so the stored flag is whatever ConvertValueToYesNo
            // returns for it.
            NotDepositedUnderEscrow = "N";
            WithholdingSubsequentYear = "N";
            TinNotAvail = "N";
            TinTypeQEIN = "N";
            // The empty string is upper-cased and looked up in Countries.List like any other
            // input. As with every RecipCountryCode write, State is raised as well.
            RecipCountryCode = "";
            // AmendmentNumbers.Original is "N", the value Validate2 requires while Corrected is
            // "N".
            AmendmentNumber = AmendmentNumbers.Original;
        }

        /// <summary>
        /// Yields one ValidationResult for each broken rule rather than stopping at the first.
        /// Rules run in order: the amendment number against Corrected, then one location rule
        /// chosen by an if/else chain over State and RecipCountryCode, then the income code and the
        /// tax country code against their lookup tables.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // Example: Corrected "N" with AmendmentNumber "2" yields this error. String !=
            // compares by value in C#.
            if (Corrected == "N" && AmendmentNumber != AmendmentNumbers.Original)
                yield return new ValidationResult(
                    "Amendment# should be blank for originals",
                    new[] { "Corrected", "AmendmentNumber" });

            // Any Corrected other than "N", null included, needs a key of
            // AmendmentNumbersList.Default. That table holds only "1" to "4", so "N" fails here.
            if (Corrected != "N" && (AmendmentNumber == null || !AmendmentNumbersList.Default.ContainsKey(AmendmentNumber)))
                yield return new ValidationResult(
                    "Amendment# is required for amendments",
                    new[] { "Corrected", "AmendmentNumber" });

            // A State found in StatesList requires RecipCountryCode to be empty. Only the first
            // matching branch of this chain runs.
            if (!string.IsNullOrEmpty(State) && StatesList.Default.ContainsKey(State))
            {
                // Example: a listed US state with RecipCountryCode "MX" yields this error.
                if (!string.IsNullOrEmpty(RecipCountryCode))
                    yield return new ValidationResult(
                        "Recip country code should be blank if live-in state is in US",
                        new[] { "State", "RecipCountryCode" });
            }
            else if (string.IsNullOrEmpty(RecipCountryCode))
            {
                // Reached with an empty RecipCountryCode and a State not in StatesList. A
                // TerritoriesList entry passes; an empty State, a Canadian province or any other
                // value gets this error.
                if (string.IsNullOrEmpty(State) || (!StatesList.Default.ContainsKey(State) && !TerritoriesList.Default.ContainsKey(State)))
                    yield return new ValidationResult(
                        "Recip country code should be 'UNITED STATES' if live-in state is in US",
                        new[] { "State", "RecipCountryCode" });
            }
            else if (!string.IsNullOrEmpty(State) && CanadianProvincesList.Default.ContainsKey(State))
            {
                // Here RecipCountryCode is set and State is a Canadian province. The getter's
                // result has to equal "CA", compared ignoring case under the current culture.
                if (!"CA".Equals(RecipCountryCode, StringComparison.CurrentCultureIgnoreCase))
                    yield return new ValidationResult(
                        "Recip country code should be 'CA-CANADA' if live-in province is in Canada",
                        new[] { "State", "RecipCountryCode" });
            }
            else if ("CA".Equals(RecipCountryCode, StringComparison.CurrentCultureIgnoreCase))
            {
                // Reached only when State is not a Canadian province, because the branch above
                // took every province. A "CA" country code with any other State gets this error.
                if (string.IsNullOrEmpty(State) || !CanadianProvincesList.Default.ContainsKey(State))
                    yield return new ValidationResult(
                        "State must be Canadian province",
                        new[] { "State" });
            }
            else if (string.IsNullOrEmpty(State) && string.IsNullOrEmpty(RecipCountryCode))
            {
                yield return new ValidationResult(
                        "State or Recip country code required",
                        new[] { "State", "RecipCountryCode" });
            }

            // IncomeCode here is the getter's code, for example "06". A code with no
            // IncomeCodesList entry, such as "21" or "55", fails, and so does null.
            if (IncomeCode == null || !IncomeCodesList.Default.ContainsKey(IncomeCode))
                yield return new ValidationResult(
                    "Income code is required",
                    new[] { "IncomeCode" });

            // Checked against CountriesList.Default, not against Countries.List, which the setter
            // uses for expansion. The code has to be a key of CountriesList.Default to pass.
            if (CountryCode == null || !CountriesList.Default.ContainsKey(CountryCode))
                yield return new ValidationResult(
                    "Recip tax country code is required",
                    new[] { "CountryCode" });
        }

        /// <summary>
        /// The record this one corrects (ParentId), or null.
        /// </summary>
        [NotMapped]
        public virtual Payee1042S Parent => string.IsNullOrWhiteSpace(ParentId) ? null : Context.Payee1042Ss.FirstOrDefault(p => p.Id == ParentId);

        /// <summary>
        /// Y when a QI, WP or WT revises its reporting (IRIS QIOrWPOrWTRevisingReportingInd); no
        /// column holds it, so it is N unless set.
        /// </summary>
        [NotMapped]
        public string RevRecip { get; set; }
    }
}
