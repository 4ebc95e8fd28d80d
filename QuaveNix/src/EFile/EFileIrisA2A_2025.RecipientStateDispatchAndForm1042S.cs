/*
 * Builds the per-recipient XML of an IRS information-return submission: the recipient's name,
 * address and TIN, the per-state tax groups, and the whole Form 1042-S detail. A dispatcher sends
 * each payee to the builder for its form, chosen by the payee's runtime type. Each builder appends
 * children under an element it is handed and returns the new element, or returns null where a
 * state is blank or not listed. The state helpers share the current submission group, the count
 * field and the payer's by-state totals. Because of this, a form detail must be the last element
 * added to the current submission whenever a helper that locates the form detail by itself is
 * called. In test requests, recipient TINs have their first three characters replaced by zeros
 * before they are written.
 */
using System;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Linq;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
	public partial class EFileIrisA2A_2025 : EFileIrisA2A
	{
		/// <summary>
		/// Writes the Form1042SRecipientDetail under the given form detail and returns it. It
		/// differs from the recipient builder used for the other forms in four ways. It chooses a
		/// US or foreign address from the resident country code. It writes the TIN and its type
		/// only when a TIN is present, taking the type code from the payee's own TinType. It also
		/// adds the chapter 3 and 4 status codes, GIIN, foreign TIN, LOB code and birth date.
		/// </summary>
		protected XElement CreateForm1042SRecipientDetailElement(XElement formDetailElement, Payee1042S payee)
		{
			XElement recipientElement = formDetailElement.CreateChildElement(defaultNamespace + "Form1042SRecipientDetail");
			XElement streetAddressElement;
			string tin;
			DateTime birthDate;
			// BusinessName is a choice between PersonNm and BusinessNameLine1Txt
			if (payee.TinType == "1" || payee.Name.StartsWith("*"))
			{
				// The business form is used when TinType is "1" or the name starts with "*", so a
				// name such as "*Family Trust" is written as a business even under another TIN
				// type. When TinType is not "1", Name must not be null, since StartsWith is then
				// called on it.
				XElement businessNameElement = recipientElement.CreateChildElement(defaultNamespace + "BusinessName");
				businessNameElement.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.Name));
				businessNameElement.SetChildElementValue(defaultNamespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee.Name2));
			}
			else
			{
				// ParseName splits a person's name into first, middle, last and suffix. The second
				// name line goes to AdditionalRecipientTxt beside PersonName, not inside it.
				Utilities.Name parsedName = Utilities.ParseName(payee.Name);
				XElement personNameElement = recipientElement.CreateChildElement(defaultNamespace + "PersonName");
				personNameElement.SetChildElementValue(defaultNamespace + "PersonFirstNm", FormatPersonFirstNameType(parsedName.FirstName));
				personNameElement.SetChildElementValue(defaultNamespace + "PersonMiddleNm", FormatPersonMiddleNameType(parsedName.MiddleName));
				personNameElement.SetChildElementValue(defaultNamespace + "PersonLastNm", FormatPersonLastNameType(parsedName.LastName));
				personNameElement.SetChildElementValue(defaultNamespace + "SuffixNm", FormatSuffixNameType(parsedName.Suffix));
				recipientElement.SetChildElementValue(defaultNamespace + "AdditionalRecipientTxt", FormatNameTextType(payee.Name2));
			}
			// ResidentCountryCd is written as stored, without going through a formatter.
			recipientElement.SetChildElementValue(defaultNamespace + "ResidentCountryCd", payee.RecipCountryCode);
			streetAddressElement = recipientElement.CreateChildElement(defaultNamespace + "MailingAddressGrp");
			// A blank country, or "US" in any letter case, gives a USAddress with state and ZIP.
			// Any other code, such as "DE", gives a ForeignAddress with a free-text province and a
			// foreign postal code instead.
			if (string.IsNullOrWhiteSpace(payee.RecipCountryCode) || String.Equals(payee.RecipCountryCode, "US", StringComparison.CurrentCultureIgnoreCase))
			{
				XElement usAddressElement = streetAddressElement.CreateChildElement(defaultNamespace + "USAddress");
				usAddressElement.SetChildElementValue(defaultNamespace + "AddressLine1Txt", FormatStreetAddressType(payee.Address));
				usAddressElement.SetChildElementValue(defaultNamespace + "AddressLine2Txt", FormatStreetAddressType(payee.Address2));
				usAddressElement.SetChildElementValue(defaultNamespace + "CityNm", FormatCityType(payee.City));
				usAddressElement.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(payee.State));
				usAddressElement.SetChildElementValue(defaultNamespace + "ZIPCd", FormatZIPCodeType(payee.Zip));
			}
			else // Foreign Address
			{
				XElement foreignAddressElement = streetAddressElement.CreateChildElement(defaultNamespace + "ForeignAddress");
				foreignAddressElement.SetChildElementValue(defaultNamespace + "AddressLine1Txt", FormatStreetAddressType(payee.Address));
				foreignAddressElement.SetChildElementValue(defaultNamespace + "AddressLine2Txt", FormatStreetAddressType(payee.Address2));
				// Foreign cities go through the general string formatter with 50 as its length
				// argument, rather than through FormatCityType.
				foreignAddressElement.SetChildElementValue(defaultNamespace + "CityNm", FormatStringType(payee.City, 50));
				foreignAddressElement.SetChildElementValue(defaultNamespace + "ProvinceOrStateNm", FormatProvinceOrStateNm(payee.State));
				// The country code is taken from RecipCountryCode whenever the recipient country
				// is anything other than blank or US.
				foreignAddressElement.SetChildElementValue(defaultNamespace + "CountryCd", FormatCountryType(payee.RecipCountryCode));
				foreignAddressElement.SetChildElementValue(defaultNamespace + "ForeignPostalCd", FormatForeignPostalCd(payee.Zip));
			}
			// The TIN is unformatted first, so the blank check and the test-mode prefix act on the
			// unformatted value. A blank result leaves out both TIN and TINSubmittedTypeCd.
			tin = Utilities.UnformatTin(payee.Tin);
			if (!string.IsNullOrWhiteSpace(tin))
			{
				// In test requests, a TIN longer than three characters has its first three
				// replaced by "000": "123456789" becomes "000456789". A TIN of three characters or
				// fewer is written unchanged.
				if (eFileRequest.Test && tin?.Length > 3)
				{
					// To avoid already submitted multiple times...
					tin = "000" + tin.Substring(3);
				}
				recipientElement.SetChildElementValue(defaultNamespace + "TIN", FormatTINType(tin));
				// The type code is converted from the payee's own TinType, not from the
				// business-or-person choice made above.
				recipientElement.SetChildElementValue(defaultNamespace + "TINSubmittedTypeCd", ConvertTinTypetoTinTypeCd(payee.TinType));
			}
			// The chapter status codes and the LOB code are written as stored, while the GIIN and
			// foreign TIN go through their formatters.
			recipientElement.SetChildElementValue(defaultNamespace + "Chapter3StatusCd", payee.RecipientCode3);
			recipientElement.SetChildElementValue(defaultNamespace + "Chapter4StatusCd", payee.RecipientCode4);
			recipientElement.SetChildElementValue(defaultNamespace + "GIIN", FormatGIINType(payee.RecipGIIN));
			recipientElement.SetChildElementValue(defaultNamespace + "FTIN", FormatFTINType(payee.RecipForeignTin));
			recipientElement.SetChildElementValue(defaultNamespace + "LOBCd", payee.LOBCode);
			// DateTime.TryParse reads RecipDOB under the current culture. An empty or unparsable
			// value leaves BirthDt out instead of failing. For example, "7/3/1980" under en-US is
			// written as "1980-07-03".
			if (DateTime.TryParse(payee.RecipDOB, out birthDate))
			{
				recipientElement.SetChildElementValue(defaultNamespace + "BirthDt", $"{birthDate:yyyy-MM-dd}");
			}
			return recipientElement;
		}

		/// <summary>
		/// Writes the RecipientDetail used by the forms other than 1042-S and returns it. The TIN
		/// is written even when blank. The address is chosen from the state alone, since no country
		/// field is read here.
		/// </summary>
		protected XElement CreateRecipientDetailElement(XElement formDetailElement, Payee payee)
		{
			XElement recipientElement = formDetailElement.CreateChildElement(defaultNamespace + "RecipientDetail");
			string tin = Utilities.UnformatTin(payee.Tin);
			// Test-mode prefixing works as in the 1042-S builder: with Test set, "987654321" is
			// written as "000654321".
			if (eFileRequest.Test && tin?.Length > 3)
			{
				// To avoid already submitted multiple times...
				tin = "000" + tin.Substring(3);
			}
			recipientElement.SetChildElementValue(defaultNamespace + "TIN", FormatTINType(tin));
			// BusinessName is a choice between PersonNm and BusinessNameLine1Txt
			if (payee.TinType == "1" || payee.Name.StartsWith("*"))
			{
				// TINSubmittedTypeCd follows the name choice, not payee.TinType. A business name
				// gets the code converted from "1" and a person gets the code from "2", so a
				// starred name is reported with the business code whatever its stored type.
				recipientElement.SetChildElementValue(defaultNamespace + "TINSubmittedTypeCd", ConvertTinTypetoTinTypeCd("1"));
				XElement businessNameElement = recipientElement.CreateChildElement(defaultNamespace + "BusinessName");
				businessNameElement.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.Name));
				businessNameElement.SetChildElementValue(defaultNamespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(payee.Name2));
			}
			else
			{
				recipientElement.SetChildElementValue(defaultNamespace + "TINSubmittedTypeCd", ConvertTinTypetoTinTypeCd("2"));
				Utilities.Name parsedName = Utilities.ParseName(payee.Name);
				XElement personNameElement = recipientElement.CreateChildElement(defaultNamespace + "PersonName");
				personNameElement.SetChildElementValue(defaultNamespace + "PersonFirstNm", FormatPersonFirstNameType(parsedName.FirstName));
				personNameElement.SetChildElementValue(defaultNamespace + "PersonMiddleNm", FormatPersonMiddleNameType(parsedName.MiddleName));
				personNameElement.SetChildElementValue(defaultNamespace + "PersonLastNm", FormatPersonLastNameType(parsedName.LastName));
				personNameElement.SetChildElementValue(defaultNamespace + "SuffixNm", FormatSuffixNameType(parsedName.Suffix));
				recipientElement.SetChildElementValue(defaultNamespace + "AdditionalRecipientTxt", FormatNameTextType(payee.Name2));
			}

			XElement streetAddressElement = recipientElement.CreateChildElement(defaultNamespace + "MailingAddressGrp");
			// When IsCanadianProvince accepts the state, the address is written as foreign, with
			// CountryCd fixed at "CA" and the state text used as the province. Every other state,
			// blank included, goes into a USAddress.
			if (IsCanadianProvince(payee.State))
			{
				XElement foreignAddressElement = streetAddressElement.CreateChildElement(defaultNamespace + "ForeignAddress");
				foreignAddressElement.SetChildElementValue(defaultNamespace + "AddressLine1Txt", FormatStreetAddressType(payee.Address));
				foreignAddressElement.SetChildElementValue(defaultNamespace + "AddressLine2Txt", FormatStreetAddressType(payee.Address2));
				foreignAddressElement.SetChildElementValue(defaultNamespace + "CityNm", FormatStringType(payee.City, 50));
				foreignAddressElement.SetChildElementValue(defaultNamespace + "ProvinceOrStateNm", FormatProvinceOrStateNm(payee.State));
				foreignAddressElement.SetChildElementValue(defaultNamespace + "CountryCd", FormatCountryType("CA"));
				foreignAddressElement.SetChildElementValue(defaultNamespace + "ForeignPostalCd", FormatForeignPostalCd(payee.Zip));
			}
			else
			{
				XElement usAddressElement = streetAddressElement.CreateChildElement(defaultNamespace + "USAddress");
				usAddressElement.SetChildElementValue(defaultNamespace + "AddressLine1Txt", FormatStreetAddressType(payee.Address));
				usAddressElement.SetChildElementValue(defaultNamespace + "AddressLine2Txt", FormatStreetAddressType(payee.Address2));
				usAddressElement.SetChildElementValue(defaultNamespace + "CityNm", FormatCityType(payee.City));
				usAddressElement.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(payee.State));
				usAddressElement.SetChildElementValue(defaultNamespace + "ZIPCd", FormatZIPCodeType(payee.Zip));
			}
			return recipientElement;
		}

		/// <summary>
		/// Writes CFSFElectionStateCd only when the state appears among the values of the IRS state
		/// code table. Otherwise nothing is added and null is returned, which callers must allow
		/// for. The state is set as given, without formatting.
		/// </summary>
		protected XElement CreateCFSFElectionStateElement(XElement formDetailElement, string state)
		{
			XElement cfsfStateElement = null;
			if (Utilities.GetIRSStateCodes().ContainsValue(state))
			{
				cfsfStateElement = formDetailElement.CreateChildElement(defaultNamespace + "CFSFElectionStateCd", false);
				cfsfStateElement.Value = state;
			}
			return cfsfStateElement;
		}

		/// <summary>
		/// Builds one StateLocalTaxGrp. When the state is blank or not a key of StatesList.Default,
		/// it writes nothing and returns null. This check uses the keys of a different list from
		/// the CFSF helper, which checks the values of the IRS state codes.
		/// </summary>
		private XElement CreateStateLocalTaxGrpElement(XElement formDetailElement, string state, string stateIdNum,
							decimal? stateIncome, decimal? stateTax, decimal? stateDist, string local,
							decimal? localIncome, decimal? localTax, decimal? localDist, string special)
		{
            XElement stateLocalTaxGrp = null;
            if (!string.IsNullOrWhiteSpace(state) && StatesList.Default.ContainsKey(state))
			{
				stateLocalTaxGrp = formDetailElement.CreateChildElement(defaultNamespace + "StateLocalTaxGrp", false);
				stateLocalTaxGrp.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(state));
				// Once the state is accepted, StateTaxGrp is always written with its ID, withheld,
				// income and distribution amounts.
				XElement stateTaxGrp = stateLocalTaxGrp.CreateChildElement(defaultNamespace + "StateTaxGrp");
				stateTaxGrp.SetChildElementValue(defaultNamespace + "StateIdNum", stateIdNum);
				stateTaxGrp.SetChildElementValue(defaultNamespace + "StateTaxWithheldAmt", FormatUSDecimalAmountNNType(stateTax));
				stateTaxGrp.SetChildElementValue(defaultNamespace + "StateIncomeAmt", FormatUSDecimalAmountNNType(stateIncome));
				stateTaxGrp.SetChildElementValue(defaultNamespace + "StateDistributionAmt", FormatUSDecimalAmountNNType(stateDist));
				// LocalTaxGrp is added when a locality name or any local amount is present. A
				// local amount of zero counts as present, since only null is tested. With a blank
				// locality and all three local amounts null, no local group is written.
				if (!string.IsNullOrWhiteSpace(local) || localIncome != null || localTax != null || localDist != null)
				{
					XElement localTaxGrp = stateLocalTaxGrp.CreateChildElement(defaultNamespace + "LocalTaxGrp");
					localTaxGrp.SetChildElementValue(defaultNamespace + "LocalTaxWithheldAmt", FormatUSDecimalAmountNNType(localTax));
					localTaxGrp.SetChildElementValue(defaultNamespace + "LocalIncomeAmt", FormatUSDecimalAmountNNType(localIncome));
					localTaxGrp.SetChildElementValue(defaultNamespace + "LocalityNm", FormatTextType(local, 20));
					localTaxGrp.SetChildElementValue(defaultNamespace + "LocalDistributionAmt", FormatUSDecimalAmountNNType(localDist));
				}
				// SpecialDataEntriesTxt follows the state and local groups inside
				// StateLocalTaxGrp.
				stateLocalTaxGrp.SetChildElementValue(defaultNamespace + "SpecialDataEntriesTxt", FormatTextType(special, 60));
			}
			return stateLocalTaxGrp;
		}

		/// <summary>
		/// The StateLocalTaxGrp groups the state helpers below have written.
		/// </summary>
		protected int stateLocalTaxInfoCnt = 0;

		/// <summary>
		/// The form detail being built: the last one added to the current submission. The state
		/// helpers that are not handed the form detail add to it.
		/// </summary>
		protected XElement CurrentFormDetailElement => currentIRSubmissionGrpElement.Elements(defaultNamespace + "IRSubmission1Detail").Last().Elements().Last();

		/// <summary>
		/// Adds the StateLocalTaxGrp of one of the payee's states and counts the form, with its
		/// state and local tax, in the payer's by-state totals. The payer's number for the state is
		/// not at hand here, so it is left out. Nothing is added for a blank or unknown state.
		/// </summary>
		private XElement AddStateLocalTaxGrpElement(XElement formDetailElement, string state, decimal? stateIncome, decimal? stateTax,
							decimal? stateDist, string local, decimal? localIncome, decimal? localTax, decimal? localDist)
		{
			// The state ID number and the special-data text are passed as null, so neither carries
			// a value from here.
			XElement stateLocalTaxGrp = CreateStateLocalTaxGrpElement(formDetailElement, state, null, stateIncome, stateTax, stateDist, local, localIncome, localTax, localDist, null);
			if (stateLocalTaxGrp != null)
			{
				// Counting happens only after the null check, so a blank or unknown state stays
				// out of both the field and the totals. A form with groups in two states adds 1 to
				// the form count of each state.
				stateLocalTaxInfoCnt++;
				// The totals are keyed by the same state string that passed the StatesList check.
				currentPayerStateTotals.AddAmount(state, "TotalReportedRcpntFormCnt", 1);
				currentPayerStateTotals.AddAmount(state, "StateTaxWithheldAmt", stateTax);
				currentPayerStateTotals.AddAmount(state, "LocalTaxWithheldAmt", localTax);
			}
			return stateLocalTaxGrp;
		}

		/// <summary>
		/// A state with its tax and distribution and a locality with its own (1099-R). The count
		/// is the number of groups written before this one.
		/// </summary>
		protected XElement CreateStateLocalTaxInfoElement(XElement formDetailElement, string state, decimal? stateTax, decimal? stateDist,
							string local, decimal? localTax, decimal? localDist, int stateLocalTaxInfoCnt)
		{
			// Income and local income are passed as null, while both distribution amounts are
			// kept.
			return AddStateLocalTaxGrpElement(formDetailElement, state, null, stateTax, stateDist, local, null, localTax, localDist);
		}

		/// <summary>
		/// A state and its tax withheld, in the form detail being built (1099-B, DIV, G, INT).
		/// </summary>
		protected XElement FormatStateCorrectionType(string state, decimal? stateTax)
		{
			// Only the state and its tax are passed; with the locality and all local amounts null,
			// the group never gets a LocalTaxGrp. CurrentFormDetailElement calls Last, which
			// throws InvalidOperationException when the submission group has no
			// IRSubmission1Detail or that detail has no children.
			return AddStateLocalTaxGrpElement(CurrentFormDetailElement, state, null, stateTax, null, null, null, null, null);
		}

		/// <summary>
		/// A state and a locality with their tax and winnings, in the form detail being built
		/// (W-2G).
		/// </summary>
		protected XElement createStateItems(string state, decimal? stateTax, decimal? stateWinnings, string local, decimal? localTax, decimal? localWinnings)
		{
			// Winnings are passed in the income positions, so they are written as StateIncomeAmt
			// and LocalIncomeAmt, and the distributions are null. A named locality, or any local
			// tax or local winnings, adds a LocalTaxGrp.
			return AddStateLocalTaxGrpElement(CurrentFormDetailElement, state, stateWinnings, stateTax, null, local, localWinnings, localTax, null);
		}

		/// <summary>
		/// Tests the payee's runtime type with "as" in a fixed order and sends it to the matching
		/// form builder. The first match wins, so if one payee class derives from another, the
		/// derived class must be tested first. A payee of none of these types, or a null payee,
		/// reaches the throw at the end.
		/// </summary>
		protected XElement CreateFormDetailElement(XElement irSubmissionDetailElement, Payee payee)
		{
			Payee1042S payee1042S = payee as Payee1042S;
			if (payee1042S != null)
			{
				return CreateForm1042SDetailElement(irSubmissionDetailElement, payee1042S);
			}

			Payee1097BTC payee1097BTC = payee as Payee1097BTC;
			if (payee1097BTC != null)
			{
				return CreateForm1097BTCDetailElement(irSubmissionDetailElement, payee1097BTC);
			}

			Payee1098 payee1098 = payee as Payee1098;
			if (payee1098 != null)
			{
				return CreateForm1098DetailElement(irSubmissionDetailElement, payee1098);
			}

			Payee1098C payee1098C = payee as Payee1098C;
			if (payee1098C != null)
			{
				return CreateForm1098CDetailElement(irSubmissionDetailElement, payee1098C);
			}

			Payee1098E payee1098E = payee as Payee1098E;
			if (payee1098E != null)
			{
				return CreateForm1098EDetailElement(irSubmissionDetailElement, payee1098E);
			}

			Payee1098F payee1098F = payee as Payee1098F;
			if (payee1098F != null)
			{
				return CreateForm1098FDetailElement(irSubmissionDetailElement, payee1098F);
			}

			Payee1098Q payee1098Q = payee as Payee1098Q;
			if (payee1098Q != null)
			{
				return CreateForm1098QDetailElement(irSubmissionDetailElement, payee1098Q);
			}

			Payee1098T payee1098T = payee as Payee1098T;
			if (payee1098T != null)
			{
				return CreateForm1098TDetailElement(irSubmissionDetailElement, payee1098T);
			}

			Payee1099A payee1099A = payee as Payee1099A;
			if (payee1099A != null)
			{
				return CreateForm1099ADetailElement(irSubmissionDetailElement, payee1099A);
			}

			Payee1099B payee1099B = payee as Payee1099B;
			if (payee1099B != null)
			{
				return CreateForm1099BDetailElement(irSubmissionDetailElement, payee1099B);
			}

			Payee1099C payee1099C = payee as Payee1099C;
			if (payee1099C != null)
			{
				return CreateForm1099CDetailElement(irSubmissionDetailElement, payee1099C);
			}

			Payee1099CAP payee1099CAP = payee as Payee1099CAP;
			if (payee1099CAP != null)
			{
				return CreateForm1099CAPDetailElement(irSubmissionDetailElement, payee1099CAP);
			}

			Payee1099DIV payee1099DIV = payee as Payee1099DIV;
			if (payee1099DIV != null)
			{
				return CreateForm1099DIVDetailElement(irSubmissionDetailElement, payee1099DIV);
			}

			Payee1099G payee1099G = payee as Payee1099G;
			if (payee1099G != null)
			{
				return CreateForm1099GDetailElement(irSubmissionDetailElement, payee1099G);
			}

			Payee1099INT payee1099INT = payee as Payee1099INT;
			if (payee1099INT != null)
			{
				return CreateForm1099INTDetailElement(irSubmissionDetailElement, payee1099INT);
			}

			Payee1099K payee1099K = payee as Payee1099K;
			if (payee1099K != null)
			{
				return CreateForm1099KDetailElement(irSubmissionDetailElement, payee1099K);
			}

			Payee1099LS payee1099LS = payee as Payee1099LS;
			if (payee1099LS != null)
			{
				return CreateForm1099LSDetailElement(irSubmissionDetailElement, payee1099LS);
			}

			Payee1099LTC payee1099LTC = payee as Payee1099LTC;
			if (payee1099LTC != null)
			{
				return CreateForm1099LTCDetailElement(irSubmissionDetailElement, payee1099LTC);
			}

			Payee1099MISC payee1099MISC = payee as Payee1099MISC;
			if (payee1099MISC != null)
			{
				return CreateForm1099MISCDetailElement(irSubmissionDetailElement, payee1099MISC);
			}

			Payee1099NEC payee1099NEC = payee as Payee1099NEC;
			if (payee1099NEC != null)
			{
				return CreateForm1099NECDetailElement(irSubmissionDetailElement, payee1099NEC);
			}

			Payee1099OID payee1099OID = payee as Payee1099OID;
			if (payee1099OID != null)
			{
				return CreateForm1099OIDDetailElement(irSubmissionDetailElement, payee1099OID);
			}

			Payee1099PATR payee1099PATR = payee as Payee1099PATR;
			if (payee1099PATR != null)
			{
				return CreateForm1099PATRDetailElement(irSubmissionDetailElement, payee1099PATR);
			}

			Payee1099Q payee1099Q = payee as Payee1099Q;
			if (payee1099Q != null)
			{
				return CreateForm1099QDetailElement(irSubmissionDetailElement, payee1099Q);
			}

			Payee1099R payee1099R = payee as Payee1099R;
			if (payee1099R != null)
			{
				return CreateForm1099RDetailElement(irSubmissionDetailElement, payee1099R);
			}

			Payee1099S payee1099S = payee as Payee1099S;
			if (payee1099S != null)
			{
				return CreateForm1099SDetailElement(irSubmissionDetailElement, payee1099S);
			}

			Payee1099SA payee1099SA = payee as Payee1099SA;
			if (payee1099SA != null)
			{
				return CreateForm1099SADetailElement(irSubmissionDetailElement, payee1099SA);
			}

			Payee1099SB payee1099SB = payee as Payee1099SB;
			if (payee1099SB != null)
			{
				return CreateForm1099SBDetailElement(irSubmissionDetailElement, payee1099SB);
			}

			Payee3921 payee3921 = payee as Payee3921;
			if (payee3921 != null)
			{
				return CreateForm3921DetailElement(irSubmissionDetailElement, payee3921);
			}

			Payee3922 payee3922 = payee as Payee3922;
			if (payee3922 != null)
			{
				return CreateForm3922DetailElement(irSubmissionDetailElement, payee3922);
			}

			Payee5498 payee5498 = payee as Payee5498;
			if (payee5498 != null)
			{
				return CreateForm5498DetailElement(irSubmissionDetailElement, payee5498);
			}

			Payee5498ESA payee5498ESA = payee as Payee5498ESA;
			if (payee5498ESA != null)
			{
				return CreateForm5498ESADetailElement(irSubmissionDetailElement, payee5498ESA);
			}

			Payee5498SA payee5498SA = payee as Payee5498SA;
			if (payee5498SA != null)
			{
				return CreateForm5498SADetailElement(irSubmissionDetailElement, payee5498SA);
			}

			PayeeW2G payeeW2G = payee as PayeeW2G;
			if (payeeW2G != null)
			{
				return CreateFormW2GDetailElement(irSubmissionDetailElement, payeeW2G);
			}

			throw new Exception("Unsupported Form type");
		}

		/// <summary>
		/// Writes the whole Form1042SDetail for one payee and returns it. The recipient detail is
		/// written between the withholding amounts and RecipientAccountNum. The withholding-agent,
		/// intermediary, payer and state groups are added only when their data is present.
		/// </summary>
		protected XElement CreateForm1042SDetailElement(XElement irSubmissionDetailElement, Payee1042S payee)
		{
			XElement formDetailElement = irSubmissionDetailElement.CreateChildElement(defaultNamespace + "Form1042SDetail", false);
			formDetailElement.SetChildElementValue(defaultNamespace + "TaxYr", FormatYearType(eFileRequest.YearToFile));
			// RecordId is the payee's record number as text, and IssuerOfficeCd is always written
			// as an empty string.
			formDetailElement.SetChildElementValue(defaultNamespace + "RecordId", payee.RecordNumber.ToString());
			formDetailElement.SetChildElementValue(defaultNamespace + "IssuerOfficeCd", @"");
			// The unique form ID is left-padded with zeros to ten characters, so "1234" becomes
			// "0000001234". An ID of ten or more characters is not padded, and a null ID throws.
			formDetailElement.SetChildElementValue(defaultNamespace + "FormId", FormatTextType(payee.UniqueFormId.PadLeft(10, '0'), 10));
			formDetailElement.SetChildElementValue(defaultNamespace + "AmendedInd", ConvertYesNoToDigitBool(payee.Corrected));
			// Only an exact, case-sensitive "Y" adds the amendment number and the previously
			// submitted record group built from payee.Parent. AmendedInd itself comes from
			// ConvertYesNoToDigitBool.
			if (payee.Corrected == "Y")
			{
				formDetailElement.SetChildElementValue(defaultNamespace + "AmendmentNum", payee.AmendmentNumber);
				CreatePrevSubmittedRecRecipientGrpElement(formDetailElement, payee.Parent);
			}
			formDetailElement.SetChildElementValue(defaultNamespace + "IncomeTypeCd", FormatTextType(payee.IncomeCode, 2));
			formDetailElement.SetChildElementValue(defaultNamespace + "GrossIncomeAmt", FormatUSAmountNNType(payee.GrossIncome));
			// ChapterTypeCd is "3" when the payer's WHAgentChapter3 is "Y", otherwise "4" when
			// WHAgentChapter4 is "Y", otherwise empty. If both are "Y" the result is "3", and a
			// null Payer gives empty through the null-conditional checks.
			formDetailElement.SetChildElementValue(defaultNamespace + "ChapterTypeCd", payee.Payer?.WHAgentChapter3 == "Y" ? "3" : payee.Payer?.WHAgentChapter4 == "Y" ? "4" : string.Empty);
			// Chapter3Grp and Chapter4Grp are both always written, each with its exemption code
			// and tax rate.
			XElement chapterGroupElement = formDetailElement.CreateChildElement(defaultNamespace + "Chapter3Grp", false);
			chapterGroupElement.SetChildElementValue(defaultNamespace + "ExemptionCd", payee.ExceptionCode3);
			chapterGroupElement.SetChildElementValue(defaultNamespace + "TaxRt", FormatSmallRatioType(payee.TaxRate3));
			chapterGroupElement = formDetailElement.CreateChildElement(defaultNamespace + "Chapter4Grp", false);
			chapterGroupElement.SetChildElementValue(defaultNamespace + "ExemptionCd", payee.ExceptionCode4);
			chapterGroupElement.SetChildElementValue(defaultNamespace + "TaxRt", FormatSmallRatioType(payee.TaxRate4));
			formDetailElement.SetChildElementValue(defaultNamespace + "WithholdingAllowanceAmt", FormatUSAmountNNType(payee.Withholding));
			formDetailElement.SetChildElementValue(defaultNamespace + "NetIncomeAmt", FormatUSAmountNNType(payee.NetIncome));
			// Federal tax, other agents' tax and the total withholding credit become 0 when null.
			// The other amounts are passed to the formatter as they are.
			formDetailElement.SetChildElementValue(defaultNamespace + "FederalIncomeTaxWithheldAmt", FormatUSAmountNNType(payee.FedTax ?? 0));
			formDetailElement.SetChildElementValue(defaultNamespace + "TaxNotDepositPerEscrowProcInd", ConvertYesNoToDigitBool(payee.NotDepositedUnderEscrow));
			formDetailElement.SetChildElementValue(defaultNamespace + "SubsqYrWithholdingPrtshpIntInd", ConvertYesNoToDigitBool(payee.WithholdingSubsequentYear));
			formDetailElement.SetChildElementValue(defaultNamespace + "QIOrWPOrWTRevisingReportingInd", ConvertYesNoToDigitBool(payee.RevRecip));
			formDetailElement.SetChildElementValue(defaultNamespace + "OtherAgentsTaxWithheldAmt", FormatUSAmountNNType(payee.OtherAgents ?? 0));
			formDetailElement.SetChildElementValue(defaultNamespace + "RecipientRepaidAmt", FormatUSAmountNNType(payee.AmountRepaid));
			formDetailElement.SetChildElementValue(defaultNamespace + "TotalTaxWithholdingCreditAmt", FormatUSAmountNNType(payee.TotalWithholding ?? 0));
			formDetailElement.SetChildElementValue(defaultNamespace + "WithholdingAgentTaxPaidAmt", FormatUSAmountNNType(payee.TaxAssumedByAgents));
			CreateForm1042SRecipientDetailElement(formDetailElement, payee);
			formDetailElement.SetChildElementValue(defaultNamespace + "RecipientAccountNum", FormatTextType(payee.Account, 30));
			// The primary withholding agent group is written when either its name or its EIN is
			// present. GetTinType of the EIN chooses PersonNm for "2" and BusinessName for
			// anything else.
			if (!string.IsNullOrWhiteSpace(payee.WHAgentName) || !string.IsNullOrWhiteSpace(payee.WHAgentEIN))
			{
				XElement primaryWithholdingAgentElement = formDetailElement.CreateChildElement(defaultNamespace + "PrimaryWithholdingAgentGrp", false);
				if (Utilities.GetTinType(payee.WHAgentEIN) == "2")
				{
					primaryWithholdingAgentElement.SetChildElementValue(defaultNamespace + "PersonNm", FormatPersonNameType(payee.WHAgentName));
				}
				else
				{
					XElement baseBusinessNameElement = primaryWithholdingAgentElement.CreateChildElement(defaultNamespace + "BusinessName", false);
					baseBusinessNameElement.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.WHAgentName));
				}
				primaryWithholdingAgentElement.SetChildElementValue(defaultNamespace + "EIN", FormatTINType(payee.WHAgentEIN));
			}
			// ProRataBasisInd is always written as false.
			formDetailElement.SetChildElementValue(defaultNamespace + "ProRataBasisInd", ConvertBoolToDigitBool(false));
			// The intermediary group is written when any of its TIN, first name or two status
			// codes is present. Its remaining fields may then be blank.
			if (!string.IsNullOrWhiteSpace(payee.NQITIN) || !string.IsNullOrWhiteSpace(payee.NQIName1) || !string.IsNullOrWhiteSpace(payee.NQIStatusCode3) || !string.IsNullOrWhiteSpace(payee.NQIStatusCode4))
			{
				XElement flowThruEntElement = formDetailElement.CreateChildElement(defaultNamespace + "IntermediaryOrFlowThruEntGrp", false);
				flowThruEntElement.SetChildElementValue(defaultNamespace + "EIN", FormatTINType(payee.NQITIN));
				flowThruEntElement.SetChildElementValue(defaultNamespace + "Chapter3StatusCd", payee.NQIStatusCode3);
				flowThruEntElement.SetChildElementValue(defaultNamespace + "Chapter4StatusCd", payee.NQIStatusCode4);
				if (Utilities.GetTinType(payee.NQITIN) == "2")
				{
					flowThruEntElement.SetChildElementValue(defaultNamespace + "PersonNm", FormatPersonNameType(payee.NQIName1));
				}
				else
				{
					XElement businessNameElement = flowThruEntElement.CreateChildElement(defaultNamespace + "BusinessName", false);
					businessNameElement.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(payee.NQIName1));
				}
				flowThruEntElement.SetChildElementValue(defaultNamespace + "AdditionalTxt", FormatStringType(payee.NQIName2, 75));
				flowThruEntElement.SetChildElementValue(defaultNamespace + "GIIN", FormatGIINType(payee.NQIGIIN));
				flowThruEntElement.SetChildElementValue(defaultNamespace + "CountryCd", payee.NQICountryCodeLiveIn);
				flowThruEntElement.SetChildElementValue(defaultNamespace + "FTIN", FormatFTINType(payee.NQIForeignTin));
				// The intermediary's address is always written as a USAddress, whatever its
				// country code.
				XElement streetAddressElement = flowThruEntElement.CreateChildElement(defaultNamespace + "MailingAddressGrp");
				XElement usAddressElement = streetAddressElement.CreateChildElement(defaultNamespace + "USAddress");
				usAddressElement.SetChildElementValue(defaultNamespace + "AddressLine1Txt", FormatStreetAddressType(payee.NQIAddress));
				usAddressElement.SetChildElementValue(defaultNamespace + "AddressLine2Txt", FormatStreetAddressType(payee.NQIAddress2));
				usAddressElement.SetChildElementValue(defaultNamespace + "CityNm", FormatCityType(payee.NQICity));
				usAddressElement.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", FormatStateType(payee.NQIState));
				usAddressElement.SetChildElementValue(defaultNamespace + "ZIPCd", FormatZIPCodeType(payee.NQIZip));
			}
			// PayerGrp is written only when a differing payer name is given.
			if (!string.IsNullOrWhiteSpace(payee.PayerNameDiff))
			{
				XElement payerElement = formDetailElement.CreateChildElement(defaultNamespace + "PayerGrp", false);
				string chapter3StatusCode = null;
				// Person or business is decided from PayerTinDiff together with the payer's
				// TinType. payee.Payer is read here without a null check, so it must be set.
				if (Utilities.GetTinType(payee.PayerTinDiff, payee.Payer.TinType) == "2")
				{
					string name = payee.PayerNameDiff;
					if (string.IsNullOrWhiteSpace(name))
					{
						name = payee.Payer.Name;
					}
					payerElement.SetChildElementValue(defaultNamespace + "PersonNm", name);
				}
				else
				{
					string name1 = payee.PayerNameDiff;
					string name2 = string.Empty;
					if (string.IsNullOrWhiteSpace(name1))
					{
						name1 = payee.Payer.Name;
						name2 = payee.Payer.Name2;
					}
					XElement businessNameElement = payerElement.CreateChildElement(defaultNamespace + "BusinessName", false);
					businessNameElement.SetChildElementValue(defaultNamespace + "BusinessNameLine1Txt", FormatBusinessNameLine1Type(name1));
					businessNameElement.SetChildElementValue(defaultNamespace + "BusinessNameLine2Txt", FormatBusinessNameLine2Type(name2));
				}
				payerElement.SetChildElementValue(defaultNamespace + "EIN", FormatTINType(payee.PayerTinDiff));
				payerElement.SetChildElementValue(defaultNamespace + "GIIN", FormatGIINType(payee.PayerGiinDiff));
				// Each chapter status code falls back to the payer's WHAgentChapter3 or
				// WHAgentChapter4 when the payee's own code is blank.
				chapter3StatusCode = payee.PayerStatusCode3;
				if (string.IsNullOrWhiteSpace(chapter3StatusCode))
				{
					chapter3StatusCode = payee.Payer.WHAgentChapter3;
				}
				payerElement.SetChildElementValue(defaultNamespace + "Chapter3StatusCd", chapter3StatusCode);
				string chapter4StatusCode = payee.PayerStatusCode4;
				if (string.IsNullOrWhiteSpace(chapter4StatusCode))
				{
					chapter4StatusCode = payee.Payer.WHAgentChapter4;
				}
				payerElement.SetChildElementValue(defaultNamespace + "Chapter4StatusCd", chapter4StatusCode);
			}
			// Only the first state's tax is written, and only when StateIncTax1 is not null.
			// StateName1 is written as stored, without the state formatter.
			if (payee.StateIncTax1 != null)
			{
				XElement form1042sStateTaxGrp = formDetailElement.CreateChildElement(defaultNamespace + "Form1042SStateTaxGrp", false);
				form1042sStateTaxGrp.SetChildElementValue(defaultNamespace + "StateTaxWithheldAmt", FormatUSAmountNNType((decimal)payee.StateIncTax1));
				form1042sStateTaxGrp.SetChildElementValue(defaultNamespace + "StateAbbreviationCd", payee.StateName1);
			}
			return formDetailElement;
		}
	}
}
