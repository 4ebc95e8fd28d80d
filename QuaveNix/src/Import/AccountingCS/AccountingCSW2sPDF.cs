/*
 * Reads forms out of a PDF as two slots per page, taking text from fixed boxes and turning each
 * filled slot into a dictionary of named string fields. ConvertToDictionaryRecords drives the
 * loop. Before each round of GetValue calls it sets the inherited pageNumber, pageSize, marginLeft
 * and formNumber fields, so those calls run for the current page and slot. A slot is skipped when
 * its four identity boxes are all empty. Box 12 and box 14 text is split into code and amount
 * parts, box 14 lines through ParseOtherLine. Some box 14 codes are then renamed or cleared before
 * the record is added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using QuaveNix.Data;
using QuaveNix.Import.Quickbooks;

namespace QuaveNix.Import.AccountingCS
{
    public class AccountingCSW2sPDF : QuickbooksPDF
    {
        /// <summary>
        /// This is the fourth number of every one-line box. BoxF and Box14 use larger values there
        /// because their text is later split into several lines.
        /// </summary>
        private const float lineHeight = 0.13f;

        /// <summary>
        /// Boxes on the same row share one of these constants as their second number, so moving a
        /// row means changing one constant.
        /// </summary>
        private const float line1y = 0.73f;
        private const float line3y = 1.05f;
        private const float line5y = 1.37f;
        private const float line7y = 1.72f;
        private const float line9y = 2.05f;

        private const float line11y = 2.38f;
        private const float line13y = 2.73f;

        private const float line14y = 2.9f;
        private const float line15y = 3.08f;

        private const float line17y = 3.4f;
        private const float line18y = 3.61f;
        private const float line19y = 3.74f;
        private const float line20y = 3.85f;

        private const float line22y = 4.23f;
        private const float line23y = 4.56f;

        /// <summary>
        /// BoxA, BoxE1, BoxE2 and BoxE3 are the identity boxes that decide whether a slot holds a
        /// form at all.
        /// </summary>
        private Rectangle BoxA = new Rectangle(2f, line1y, 1.1f, lineHeight);

        private Rectangle BoxB = new Rectangle(0.5f, line3y, 1.1f, lineHeight);
        private Rectangle BoxD = new Rectangle(0.5f, line11y, 3.7f, lineHeight);
        private Rectangle BoxE1 = new Rectangle(0.5f, line13y, 1.5f, lineHeight);
        private Rectangle BoxE2 = new Rectangle(2.3f, line13y, 1.1f, lineHeight);
        private Rectangle BoxE3 = new Rectangle(4f, line13y, 0.25f, lineHeight);
        /// <summary>
        /// This taller box holds the whole address block, which is later split on line breaks.
        /// </summary>
        private Rectangle BoxF = new Rectangle(0.5f, line14y, 3.5f, 0.90f);

        private Rectangle Box1 = new Rectangle(4.8f, line3y, 1.3f, lineHeight);
        private Rectangle Box2 = new Rectangle(6.5f, line3y, 1.3f, lineHeight);
        private Rectangle Box3 = new Rectangle(4.8f, line5y, 1.3f, lineHeight);
        private Rectangle Box4 = new Rectangle(6.5f, line5y, 1.3f, lineHeight);
        private Rectangle Box5 = new Rectangle(4.8f, line7y, 1.3f, lineHeight);
        private Rectangle Box6 = new Rectangle(6.5f, line7y, 1.3f, lineHeight);
        private Rectangle Box7 = new Rectangle(4.8f, line9y, 1.3f, lineHeight);
        private Rectangle Box8 = new Rectangle(6.5f, line9y, 1.3f, lineHeight);

        private Rectangle Box10 = new Rectangle(6.5f, line11y, 1.3f, lineHeight);

        private Rectangle Box11 = new Rectangle(4.8f, line13y, 1.3f, lineHeight);
        private Rectangle Box12a = new Rectangle(6.21f, line13y, 1.6f, lineHeight);
        private Rectangle Box12b = new Rectangle(6.21f, line15y, 1.6f, lineHeight);

        private Rectangle Box12c = new Rectangle(6.21f, line17y, 1.6f, lineHeight);
        private Rectangle Box12d = new Rectangle(6.21f, line19y, 1.6f, lineHeight);
        /// <summary>
        /// Box13a to Box13c all sit on line15y, and their text is stored as is under Stat, PPlan
        /// and SickPay.
        /// </summary>
        private Rectangle Box13a = new Rectangle(4.5f, line15y, 0.3f, lineHeight);
        private Rectangle Box13b = new Rectangle(4.9f, line15y, 0.3f, lineHeight);
        private Rectangle Box13c = new Rectangle(5.4f, line15y, 0.3f, lineHeight);

        /// <summary>
        /// Box14 is tall enough for several lines, but only the first four are read.
        /// </summary>
        private Rectangle Box14 = new Rectangle(4.4f, line17y, 1.5f, 0.65f);

        /// <summary>
        /// The a and b boxes from 15 to 20 form two rows, line22y and line23y, and each row fills
        /// one set of St and Loc fields.
        /// </summary>
        private Rectangle Box15a = new Rectangle(0.3f, line22y, 0.5f, lineHeight);
        private Rectangle Box15b = new Rectangle(0.3f, line23y, 0.5f, lineHeight);
        private Rectangle Box16a = new Rectangle(2.5f, line22y, 1.0f, lineHeight);
        private Rectangle Box16b = new Rectangle(2.5f, line23y, 1.0f, lineHeight);
        private Rectangle Box17a = new Rectangle(3.85f, line22y, 0.85f, lineHeight);
        private Rectangle Box17b = new Rectangle(3.85f, line23y, 0.85f, lineHeight);
        private Rectangle Box18a = new Rectangle(5f, line22y, 0.85f, lineHeight);
        private Rectangle Box18b = new Rectangle(5f, line23y, 0.85f, lineHeight);
        private Rectangle Box19a = new Rectangle(6f, line22y, 0.85f, lineHeight);
        private Rectangle Box19b = new Rectangle(6f, line23y, 0.85f, lineHeight);
        private Rectangle Box20a = new Rectangle(7.2f, line22y, 0.6f, lineHeight);
        private Rectangle Box20b = new Rectangle(7.2f, line23y, 0.6f, lineHeight);

        public AccountingCSW2sPDF(DC1 dc1)
            : base(dc1)
        {
        }

        /// <summary>
        /// Returns one dictionary per filled slot, ordered by page and then by slot, or an empty
        /// list when no slot has identity text. Every key except City, State, Zip and the
        /// BoxCode/BoxAmt pairs is always present in a record.
        /// </summary>
        protected override List<Dictionary<string, string>> ConvertToDictionaryRecords()
        {
            var results = new List<Dictionary<string, string>>();
            // The stamper goes into the inherited stamper field as well as the using variable.
            // Both it and the debug stream are disposed when the loop ends, or when a cancellation
            // exception leaves it.
            using (Stream debugStream = GetDebugStream())
            using (PdfStamper inputStamper = stamper = new PdfStamper(reader, debugStream))
            {
                // pageNumber is an inherited field, not a local, and pages are counted from 1 as
                // GetPageSize expects.
                for (pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
                {
                    pageSize = reader.GetPageSize(pageNumber);
                    // The page's left edge divided by DPI, plus 0.25, gives this page's left
                    // margin. It is recomputed on every page because page sizes may differ.
                    marginLeft = (pageSize.Left / DPI) + 0.25f;
                    // Each page is read as two slots, formNumber 1 then 2, with the same box
                    // fields used for both.
                    for (formNumber = 1; formNumber <= 2; formNumber++)
                    {
                        // This is checked once per slot. The exception leaves the method, so the
                        // records gathered so far are not returned.
                        cancellationToken.ThrowIfCancellationRequested();

                        string tin = GetValue(BoxA);
                        string firstName = GetValue(BoxE1);
                        string lastName = GetValue(BoxE2);
                        string suffix = GetValue(BoxE3);

                        // Only the four identity boxes decide: a slot that has amounts but no TIN
                        // or name parts is dropped.
                        if (!string.IsNullOrEmpty(tin) || !string.IsNullOrEmpty(firstName) || !string.IsNullOrEmpty(lastName) || !string.IsNullOrEmpty(suffix))
                        {
                            // Each kept slot adds a half, so a page with both slots filled
                            // advances the count by 1, and a page with one filled slot advances it
                            // by 0.5.
                            CurrentRecordNumber += 0.5;

                            var formDictionary = new Dictionary<string, string>();
                            formDictionary["Tin"] = tin;
                            // With lastName "LAST", suffix "SFX" and firstName "FIRST", this gives
                            // "LAST SFX, FIRST". With an empty suffix the inner Trim drops the
                            // trailing space, giving "LAST, FIRST". With only a TIN present the
                            // name is ", ".
                            formDictionary["Name"] = $"{lastName.Trim()} {suffix.Trim()}".Trim() + ", " + firstName.Trim();
                            // Both CRLF and bare LF break lines, and empty lines are dropped, so
                            // the line counts below refer to non-empty lines only.
                            string[] addressLines = GetValue(BoxF).Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            string address = string.Empty;
                            if (addressLines.Length >= 1)
                            {
                                address = addressLines[0].Trim();
                            }

                            formDictionary["Address"] = address;
                            string address2 = string.Empty;
                            // Address2 needs three or more lines, because with two lines the
                            // second is the city line. For lines A, B, C, Address2 is B. Any lines
                            // between the second and the last are not stored.
                            if (addressLines.Length > 2)
                            {
                                address2 = addressLines[1].Trim();
                            }

                            formDictionary["Address2"] = address2;
                            // The last line is always the one parsed into City, State and Zip.
                            // With one line or none, these three keys are not added at all rather
                            // than set empty.
                            if (addressLines.Length > 1)
                            {
                                string city = string.Empty;
                                string state = string.Empty;
                                string zip = string.Empty;
                                Utilities.ParseCityToCityStateZip(addressLines[addressLines.Length - 1].Trim(), out city, out state, out zip);
                                formDictionary["City"] = city;
                                formDictionary["State"] = state;
                                formDictionary["Zip"] = zip;
                            }

                            // These boxes are stored exactly as GetValue returns them, with no
                            // trimming or parsing.
                            formDictionary["Account"] = GetValue(BoxD);
                            formDictionary["Stat"] = GetValue(Box13a);
                            formDictionary["PPlan"] = GetValue(Box13b);
                            formDictionary["AllocTip"] = GetValue(Box8);
                            formDictionary["FedTax"] = GetValue(Box2);
                            formDictionary["Wages"] = GetValue(Box1);
                            formDictionary["SSTax"] = GetValue(Box4);
                            formDictionary["SSWage"] = GetValue(Box3);
                            formDictionary["SSTip"] = GetValue(Box7);
                            formDictionary["MediWage"] = GetValue(Box5);
                            formDictionary["MediTax"] = GetValue(Box6);
                            formDictionary["NQP457"] = GetValue(Box11);
                            formDictionary["DCB"] = GetValue(Box10);

                            // The text is split at its last space: "D 1500.00" gives code "D" and
                            // amount "1500.00". "1500.00" alone parses as a decimal under the
                            // current culture and becomes amount only, while "DD" alone becomes
                            // code only. After Trim no leading space is left, so the index is
                            // either -1 or positive.
                            string box12aText = GetValue(Box12a).Trim();
                            string codePart1 = string.Empty;
                            string amountPart1 = string.Empty;

                            if (!string.IsNullOrEmpty(box12aText))
                            {
                                int lastSpaceIndex = box12aText.LastIndexOf(' ');
                                if (lastSpaceIndex > 0)
                                {
                                    codePart1 = box12aText.Substring(0, lastSpaceIndex);
                                    amountPart1 = box12aText.Substring(lastSpaceIndex + 1);
                                }
                                else
                                {
                                    // Check if entire content is a valid amount (no space found)
                                    if (decimal.TryParse(box12aText, out _))
                                    {
                                        // It's a valid amount, treat as amount only
                                        amountPart1 = box12aText;
                                        codePart1 = string.Empty;
                                    }
                                    else
                                    {
                                        // Not a valid amount, treat as code only
                                        codePart1 = box12aText;
                                        amountPart1 = string.Empty;
                                    }
                                }

                                // BoxCode1 and BoxAmt1 are written only when the box had text, so
                                // an empty box leaves both keys out of the dictionary.
                                formDictionary["BoxCode1"] = codePart1;
                                formDictionary["BoxAmt1"] = amountPart1;
                            }

                            // This uses the same split as box 12a, stored under BoxCode2 and
                            // BoxAmt2. A change to the rule must be made in all four blocks.
                            string box12bText = GetValue(Box12b).Trim();
                            string codePart2 = string.Empty;
                            string amountPart2 = string.Empty;

                            if (!string.IsNullOrEmpty(box12bText))
                            {
                                int lastSpaceIndex = box12bText.LastIndexOf(' ');
                                if (lastSpaceIndex > 0)
                                {
                                    codePart2 = box12bText.Substring(0, lastSpaceIndex);
                                    amountPart2 = box12bText.Substring(lastSpaceIndex + 1);
                                }
                                else
                                {
                                    // Check if entire content is a valid amount (no space found)
                                    if (decimal.TryParse(box12bText, out _))
                                    {
                                        // It's a valid amount, treat as amount only
                                        amountPart2 = box12bText;
                                        codePart2 = string.Empty;
                                    }
                                    else
                                    {
                                        // Not a valid amount, treat as code only
                                        codePart2 = box12bText;
                                        amountPart2 = string.Empty;
                                    }
                                }

                                formDictionary["BoxCode2"] = codePart2;
                                formDictionary["BoxAmt2"] = amountPart2;
                            }

                            // The same split is applied to box 12c, stored under BoxCode3 and
                            // BoxAmt3.
                            string box12cText = GetValue(Box12c).Trim();
                            string codePart3 = string.Empty;
                            string amountPart3 = string.Empty;

                            if (!string.IsNullOrEmpty(box12cText))
                            {
                                int lastSpaceIndex = box12cText.LastIndexOf(' ');
                                if (lastSpaceIndex > 0)
                                {
                                    codePart3 = box12cText.Substring(0, lastSpaceIndex);
                                    amountPart3 = box12cText.Substring(lastSpaceIndex + 1);
                                }
                                else
                                {
                                    // Check if entire content is a valid amount (no space found)
                                    if (decimal.TryParse(box12cText, out _))
                                    {
                                        // It's a valid amount, treat as amount only
                                        amountPart3 = box12cText;
                                        codePart3 = string.Empty;
                                    }
                                    else
                                    {
                                        // Not a valid amount, treat as code only
                                        codePart3 = box12cText;
                                        amountPart3 = string.Empty;
                                    }
                                }

                                formDictionary["BoxCode3"] = codePart3;
                                formDictionary["BoxAmt3"] = amountPart3;
                            }

                            // The same split is applied to box 12d, stored under BoxCode4 and
                            // BoxAmt4.
                            string box12dText = GetValue(Box12d).Trim();
                            string codePart4 = string.Empty;
                            string amountPart4 = string.Empty;

                            if (!string.IsNullOrEmpty(box12dText))
                            {
                                int lastSpaceIndex = box12dText.LastIndexOf(' ');
                                if (lastSpaceIndex > 0)
                                {
                                    codePart4 = box12dText.Substring(0, lastSpaceIndex);
                                    amountPart4 = box12dText.Substring(lastSpaceIndex + 1);
                                }
                                else
                                {
                                    // Check if entire content is a valid amount (no space found)
                                    if (decimal.TryParse(box12dText, out _))
                                    {
                                        // It's a valid amount, treat as amount only
                                        amountPart4 = box12dText;
                                        codePart4 = string.Empty;
                                    }
                                    else
                                    {
                                        // Not a valid amount, treat as code only
                                        codePart4 = box12dText;
                                        amountPart4 = string.Empty;
                                    }
                                }

                                formDictionary["BoxCode4"] = codePart4;
                                formDictionary["BoxAmt4"] = amountPart4;
                            }

                            // These start empty so that all eight Other keys are always written,
                            // even when box 14 is blank or has fewer than four lines.
                            var otherCode1 = string.Empty;
                            var otherAmt1 = string.Empty;
                            var otherCode2 = string.Empty;
                            var otherAmt2 = string.Empty;
                            var otherCode3 = string.Empty;
                            var otherAmt3 = string.Empty;
                            var otherCode4 = string.Empty;
                            var otherAmt4 = string.Empty;
                            // Box 14 contains "Other" fields (up to 4 lines)
                            string box14Content = GetValue(Box14);
                            if (!string.IsNullOrWhiteSpace(box14Content))
                            {
                                // The text is split on '\n' only, and lines after the fourth are
                                // ignored. Split always returns at least one element, so the first
                                // line is always parsed.
                                string[] box14Lines = box14Content.Split('\n');

                                // Process line 1
                                if (box14Lines.Length > 0)
                                {
                                    (string code, string amount) = ParseOtherLine(box14Lines[0]);
                                    otherCode1 = code;
                                    otherAmt1 = amount;

                                    // Process line 2
                                    if (box14Lines.Length > 1)
                                    {
                                        (string code2, string amount2) = ParseOtherLine(box14Lines[1]);
                                        otherCode2 = code2;
                                        otherAmt2 = amount2;

                                        // Process line 3
                                        if (box14Lines.Length > 2)
                                        {
                                            (string code3, string amount3) = ParseOtherLine(box14Lines[2]);
                                            otherCode3 = code3;
                                            otherAmt3 = amount3;

                                            // Process line 4
                                            if (box14Lines.Length > 3)
                                            {
                                                (string code4, string amount4) = ParseOtherLine(box14Lines[3]);
                                                otherCode4 = code4;
                                                otherAmt4 = amount4;
                                            }
                                        }
                                    }
                                }
                            }

                            // Set the individual code and amount properties
                            formDictionary["OtherCode1"] = otherCode1;
                            formDictionary["OtherAmt1"] = otherAmt1;
                            formDictionary["OtherCode2"] = otherCode2;
                            formDictionary["OtherAmt2"] = otherAmt2;
                            formDictionary["OtherCode3"] = otherCode3;
                            formDictionary["OtherAmt3"] = otherAmt3;
                            formDictionary["OtherCode4"] = otherCode4;
                            formDictionary["OtherAmt4"] = otherAmt4;
                            // This list collects the keys of Other lines whose codes qualify for
                            // renaming.
                            var stOtherCodeKeys = new List<string>();
                            // Prefix match, ignoring case under the current culture. Every code
                            // that starts "OR STT W" and has an amount is collected in line order.
                            if (formDictionary["OtherCode1"].StartsWith("OR STT W", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrWhiteSpace(formDictionary["OtherAmt1"]))
                            {
                                stOtherCodeKeys.Add("OtherCode1");
                            }

                            if (formDictionary["OtherCode2"].StartsWith("OR STT W", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrWhiteSpace(formDictionary["OtherAmt2"]))
                            {
                                stOtherCodeKeys.Add("OtherCode2");
                            }

                            if (formDictionary["OtherCode3"].StartsWith("OR STT W", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrWhiteSpace(formDictionary["OtherAmt3"]))
                            {
                                stOtherCodeKeys.Add("OtherCode3");
                            }

                            if (formDictionary["OtherCode4"].StartsWith("OR STT W", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrWhiteSpace(formDictionary["OtherAmt4"]))
                            {
                                stOtherCodeKeys.Add("OtherCode4");
                            }

                            if (stOtherCodeKeys.Count >= 1)
                            {
                                formDictionary[stOtherCodeKeys[0]] = "OR STT TW";
                            }

                            if (stOtherCodeKeys.Count >= 2)
                            {
                                // The second qualifying line becomes "OR STT WH". A third or
                                // fourth qualifying line keeps its original text.
                                formDictionary[stOtherCodeKeys[1]] = "OR STT WH";
                            }

                            // Exact, case-sensitive compare that runs after the renaming, which took
                            // only codes with an amount. The code is cleared when its amount is
                            // blank.
                            if (string.Equals(formDictionary["OtherCode1"], "OR STT W") || string.Equals(formDictionary["OtherCode1"], "OR STT T"))
                            {
                                // For example, code "OR STT W" with a blank amount was not
                                // collected above, so it survives the renaming and is cleared
                                // here. "OR STT T" does not start with "OR STT W", so it is never
                                // renamed and is only cleared when blank.
                                if (string.IsNullOrWhiteSpace(formDictionary["OtherAmt1"]))
                                {
                                    formDictionary["OtherCode1"] = string.Empty;
                                }
                            }

                            if (string.Equals(formDictionary["OtherCode2"], "OR STT W") || string.Equals(formDictionary["OtherCode2"], "OR STT T"))
                            {
                                if (string.IsNullOrWhiteSpace(formDictionary["OtherAmt2"]))
                                {
                                    formDictionary["OtherCode2"] = string.Empty;
                                }
                            }

                            if (string.Equals(formDictionary["OtherCode3"], "OR STT W") || string.Equals(formDictionary["OtherCode3"], "OR STT T"))
                            {
                                if (string.IsNullOrWhiteSpace(formDictionary["OtherAmt3"]))
                                {
                                    formDictionary["OtherCode3"] = string.Empty;
                                }
                            }

                            if (string.Equals(formDictionary["OtherCode4"], "OR STT W") || string.Equals(formDictionary["OtherCode4"], "OR STT T"))
                            {
                                if (string.IsNullOrWhiteSpace(formDictionary["OtherAmt4"]))
                                {
                                    formDictionary["OtherCode4"] = string.Empty;
                                }
                            }

                            // The state box text is cut at its first space, so "AB 12345" gives
                            // "AB". Text with no space, or starting with one, is kept whole.
                            string locStateText = GetValue(Box15a);
                            int locSpaceIndex = locStateText.IndexOf(' ');
                            if (locSpaceIndex > 0)
                            {
                                locStateText = locStateText.Substring(0, locSpaceIndex);
                            }

                            formDictionary["St1"] = locStateText;
                            formDictionary["StWage1"] = GetValue(Box16a);
                            formDictionary["StTax1"] = GetValue(Box17a);

                            // The second state row gets the same first-space cut as the first.
                            string locState2Text = GetValue(Box15b);
                            locSpaceIndex = locState2Text.IndexOf(' ');
                            if (locSpaceIndex > 0)
                            {
                                locState2Text = locState2Text.Substring(0, locSpaceIndex);
                            }

                            formDictionary["St2"] = locState2Text;
                            formDictionary["StWage2"] = GetValue(Box16b);
                            formDictionary["StTax2"] = GetValue(Box17b);
                            // Local fields come from box 20 for the name, box 18 for wages and box
                            // 19 for tax, row a first and then row b.
                            formDictionary["Loc1"] = GetValue(Box20a);
                            formDictionary["LocWage1"] = GetValue(Box18a);
                            formDictionary["LocTax1"] = GetValue(Box19a);
                            formDictionary["Loc2"] = GetValue(Box20b);
                            formDictionary["LocWage2"] = GetValue(Box18b);
                            formDictionary["LocTax2"] = GetValue(Box19b);
                            formDictionary["SickPay"] = GetValue(Box13c);

                            // The record is added only after all its keys are set, and a skipped
                            // slot adds nothing.
                            results.Add(formDictionary);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Splits one box 14 line and takes the last part as the amount when it parses as a decimal
        /// under the current culture. "XYZ 12.50" gives ("XYZ", "12.50"), "XYZ" gives ("XYZ", ""),
        /// and null or whitespace gives two empty strings.
        /// </summary>
        internal static (string code, string amount) ParseOtherLine(string value)
        {
            string code = string.Empty;
            string amount = string.Empty;
            if (!string.IsNullOrWhiteSpace(value))
            {
                // The split is on a single space, so "A  5" gives the parts "A", "" and "5"; the
                // join yields "A " and Trim leaves "A". A trailing space makes the last part
                // empty, so TryParse fails and the whole trimmed line becomes the code.
                string[] parts = value.Split(' ');
                if (decimal.TryParse(parts.Last(), out _))
                {
                    amount = parts.Last().Trim();
                    code = string.Join(" ", parts.Take(parts.Length - 1)).Trim();
                }
                else
                {
                    code = value.Trim();
                }
            }

            return (code, amount);
        }
    }
}
