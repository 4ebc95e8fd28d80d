/*
 * Turns a PDF of payroll forms, up to four per page, into one dictionary of named fields per
 * filled form: wages, federal, social security and Medicare amounts, box 12 and 14 codes, and
 * state wages and tax. The constructor sets the slot count and one vertical offset per slot.
 * ConvertToDictionaryRecords walks every page and every slot and reads each box rectangle through
 * the inherited GetValue. It skips empty slots and splits the multi-line box C text into name and
 * address and each box 12 text into code and amount. Records come back in page order, then slot
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuaveNix.Data;

namespace QuaveNix.Import.Quickbooks
{
    public class QuickbooksOnlineW2sPDF : QuickbooksPDF
    {
        /// <summary>
        /// Every box except BoxC takes this as its fourth constructor value. BoxC uses 0.68, and it
        /// is the only box whose text is split into several lines.
        /// </summary>
        private const float lineHeight = 0.11f;

        /// <summary>
        /// These four values match the second coordinate of the box rows 1/2, 3/4, 5/6 and 7, and
        /// of Box12a through Box12d in the same order.
        /// </summary>
        private const float line1y = 0.31f;
        private const float line2y = 0.54f;
        private const float line3y = 0.77f;
        private const float line4y = 1.00f;

        /// <summary>
        /// line5y matches BoxD, line6y matches BoxC and Box13a-c, and line7y matches the first
        /// Box14 row.
        /// </summary>
        private const float line5y = 1.3f;
        private const float line6y = 1.5f;
        private const float line7y = 1.71f;

        /// <summary>
        /// line10y matches BoxA, and line11y and line12y match the a and b rows of boxes 15, 16 and
        /// 17.
        /// </summary>
        private const float line10y = 2.08f;
        private const float line11y = 2.30f;
        private const float line12y = 2.45f;


        /// <summary>
        /// Read into "Tin". Together with the first line of BoxC, it also decides whether a slot
        /// counts as empty.
        /// </summary>
        private Rectangle BoxA = new Rectangle(4.1f, 2.08f, 1.1f, lineHeight);

        private Rectangle BoxD = new Rectangle(1.6f, 1.30f, 1.1f, lineHeight);

        /// <summary>
        /// Its first line becomes the name, and the remaining lines feed the address and city
        /// parsing.
        /// </summary>
        private Rectangle BoxC = new Rectangle(0.05f, 1.50f, 3.0f, 0.68f);

        private Rectangle Box1 = new Rectangle(5.6f, 0.31f, 1.1f, lineHeight);

        private Rectangle Box2 = new Rectangle(6.9f, 0.31f, 1.1f, lineHeight);

        private Rectangle Box3 = new Rectangle(5.6f, 0.54f, 1.1f, lineHeight);

        private Rectangle Box4 = new Rectangle(6.9f, 0.54f, 1.1f, lineHeight);

        private Rectangle Box5 = new Rectangle(5.6f, 0.77f, 1.1f, lineHeight);

        private Rectangle Box6 = new Rectangle(6.9f, 0.77f, 1.1f, lineHeight);

        private Rectangle Box7 = new Rectangle(5.6f, 1.00f, 1.1f, lineHeight);

        /// <summary>
        /// Each box 12 rectangle holds a code and an amount in one text, which is split at its last
        /// space.
        /// </summary>
        private Rectangle Box12a = new Rectangle(4.1f, 0.31f, 1.3f, lineHeight);

        private Rectangle Box12b = new Rectangle(4.1f, 0.54f, 1.3f, lineHeight);

        private Rectangle Box12c = new Rectangle(4.1f, 0.77f, 1.3f, lineHeight);

        private Rectangle Box12d = new Rectangle(4.1f, 1.00f, 1.3f, lineHeight);

        /// <summary>
        /// The three box 13 values are copied as read into Stat, PPlan and SickPay.
        /// </summary>
        private Rectangle Box13a = new Rectangle(6.86f, 1.50f, 0.2f, lineHeight);

        private Rectangle Box13b = new Rectangle(7.30f, 1.50f, 0.2f, lineHeight);

        private Rectangle Box13c = new Rectangle(7.70f, 1.50f, 0.2f, lineHeight);

        /// <summary>
        /// Box 14 pairs hold a code (a) and an amount (b). The rows sit 0.13 apart: 1.71, 1.84,
        /// 1.97, 2.10.
        /// </summary>
        private Rectangle Box14a1 = new Rectangle(5.4f, 1.71f, 1.3f, lineHeight);

        private Rectangle Box14b1 = new Rectangle(6.9f, 1.71f, 1.1f, lineHeight);

        private Rectangle Box14a2 = new Rectangle(5.4f, 1.84f, 1.3f, lineHeight);

        private Rectangle Box14b2 = new Rectangle(6.9f, 1.84f, 1.1f, lineHeight);

        private Rectangle Box14a3 = new Rectangle(5.4f, 1.97f, 1.3f, lineHeight);

        private Rectangle Box14b3 = new Rectangle(6.9f, 1.97f, 1.1f, lineHeight);

        private Rectangle Box14a4 = new Rectangle(5.4f, 2.10f, 1.3f, lineHeight);

        private Rectangle Box14b4 = new Rectangle(6.9f, 2.10f, 1.1f, lineHeight);

        /// <summary>
        /// Only the text before the first space of boxes 15a and 15b is kept as the state code.
        /// </summary>
        private Rectangle Box15a = new Rectangle(0.05f, 2.30f, 0.5f, lineHeight);

        private Rectangle Box15b = new Rectangle(0.05f, 2.45f, 0.5f, lineHeight);

        private Rectangle Box16a = new Rectangle(1.6f, 2.30f, 1.1f, lineHeight);

        private Rectangle Box16b = new Rectangle(1.6f, 2.45f, 1.1f, lineHeight);

        private Rectangle Box17a = new Rectangle(3.0f, 2.30f, 1.1f, lineHeight);

        private Rectangle Box17b = new Rectangle(3.0f, 2.45f, 1.1f, lineHeight);


        public QuickbooksOnlineW2sPDF(ImportLayout importLayout) : base(importLayout)
        {
            // Serves as the slot loop bound and as the divisor for record progress. It must match
            // the number of payeeOffsets entries.
            payeesPerPage = 4;
            // One offset per slot, all at x 0, with vertical steps of 2.7, 2.77 and 2.71 between
            // slots.
            payeeOffsets = new iTextSharp.awt.geom.Point[]
            {
                new iTextSharp.awt.geom.Point { x = 0.0d, y = 0.0d },
                new iTextSharp.awt.geom.Point { x = 0.0d, y = 2.7d },
                new iTextSharp.awt.geom.Point { x = 0.0d, y = 5.47d },
                new iTextSharp.awt.geom.Point { x = 0.0d, y = 8.18d }
            };
        }

        /// <summary>
        /// Reads every slot of every page and returns the filled ones as dictionaries. City, State,
        /// Zip and the BoxCode/BoxAmt keys appear only when their source text is present, so the
        /// key sets differ between records.
        /// </summary>
        protected override List<Dictionary<string, string>> ConvertToDictionaryRecords()
        {
            var result = new List<Dictionary<string, string>>();

            // iTextSharp does not allow reading and stamping with the same name, so we need to at least stream to another file
            using (Stream stream = GetDebugStream())
            using (PdfStamper stamper = base.stamper = new PdfStamper(reader, stream))
            {
                // pageNumber and formNumber are members, not locals, and are set before every
                // GetValue call in the loop body.
                for (pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
                {
                    pageSize = reader.GetPageSize(pageNumber);
                    // For example, a page whose Left is 0 gives a marginLeft of 0.25.
                    marginLeft = pageSize.Left / DPI + 0.25f;

                    for (formNumber = 1; formNumber <= payeesPerPage; formNumber++)
                    {
                        // Cancellation is checked once per slot, so a cancel throws
                        // OperationCanceledException before the next slot is read, and the records
                        // collected so far are lost.
                        cancellationToken.ThrowIfCancellationRequested();

                        var tin = GetValue(BoxA);
                        var name = GetValue(BoxC).Split(new[] { "\n" }, StringSplitOptions.None);

                        // A slot is skipped only when both the TIN and the first name line are
                        // empty. Splitting an empty text gives one empty element, so name[0] is
                        // empty in that case.
                        if (string.IsNullOrEmpty(tin) && (name.Length == 0 || string.IsNullOrEmpty(name[0]))) continue;

                        // Four filled slots add 0.25 each, so a full page advances the count by
                        // exactly 1. Skipped slots add nothing.
                        CurrentRecordNumber += 1.0d / payeesPerPage;

                        var record = new Dictionary<string, string>();
                        record["Tin"] = tin;

                        record["Name"] = name[0].Trim();

                        // With "NAME\n1 Main St\nApt 2\nSalem, OR 97301", Address is "1 Main St",
                        // Address2 is "Apt 2" and the last line is parsed for city, state and zip.
                        // With two address lines, Address2 stays empty. With four or more, the
                        // lines between the second and the last are dropped.
                        var addressLines = name.Skip(1).ToArray();
                        string addressValue = string.Empty;
                        if (addressLines.Length >= 1) addressValue = addressLines[0].Trim();
                        record["Address"] = addressValue;

                        string addressValue2 = string.Empty;
                        if (addressLines.Length >= 3) addressValue2 = addressLines[1].Trim();
                        record["Address2"] = addressValue2;

                        // With fewer than two address lines, the City, State and Zip keys are
                        // never added to the record.
                        if (addressLines.Length >= 2)
                        {
                            string city, state, zip;
                            city = state = zip = string.Empty;
                            Utilities.ParseCityToCityStateZip(addressLines[addressLines.Length - 1].Trim(), ref city, ref state, ref zip);
                            record["City"] = city;
                            record["State"] = state;
                            record["Zip"] = zip;
                        }

                        record["Account"] = GetValue(BoxD);

                        record["Stat"] = GetValue(Box13a);
                        record["PPlan"] = GetValue(Box13b);
                        record["SickPay"] = GetValue(Box13c);

                        record["FedTax"] = GetValue(Box2);
                        record["Wages"] = GetValue(Box1);
                        record["SSTax"] = GetValue(Box4);
                        record["SSWage"] = GetValue(Box3);
                        record["SSTip"] = GetValue(Box7);

                        record["MediWage"] = GetValue(Box5);
                        record["MediTax"] = GetValue(Box6);

                        // "DD $1,234.56" becomes "DD 1,234.56", which splits into code "DD" and
                        // amount "1,234.56". A code with spaces, such as "AA BB 5", keeps
                        // everything before the last space as its code.
                        var box12a = GetValue(Box12a).Trim().Replace("$", "");
                        if (!string.IsNullOrEmpty(box12a))
                        {
                            string boxCode1 = string.Empty;
                            string boxAmt1 = string.Empty;

                            // The dollar sign is removed after Trim, so "$ 12" becomes " 12" with
                            // its space at index 0. That text falls to the else branch, where
                            // decimal.TryParse accepts the leading space, and it ends up as amount
                            // "12" after the Trim below.
                            var idx = box12a.LastIndexOf(' ');
                            if (idx > 0) 
                            {
                                boxCode1 = box12a.Substring(0, idx);
                                boxAmt1 = box12a.Substring(idx + 1);
                            }
                            else
                            {
                                // Without a separator, a numeric value is the amount by itself, anything else the code.
                                decimal tempAmt;
                                if (decimal.TryParse(box12a, out tempAmt)) boxAmt1 = box12a;
                                else boxCode1 = box12a;
                            }

                            record["BoxCode1"] = boxCode1.Trim();
                            record["BoxAmt1"] = boxAmt1.Trim();
                        }

                        var box12b = GetValue(Box12b).Trim().Replace("$", "");
                        if (!string.IsNullOrEmpty(box12b))
                        {
                            string boxCode2 = string.Empty;
                            string boxAmt2 = string.Empty;

                            var idx = box12b.LastIndexOf(' ');
                            if (idx > 0)
                            {
                                boxCode2 = box12b.Substring(0, idx);
                                boxAmt2 = box12b.Substring(idx + 1);
                            }
                            else
                            {
                                // Without a separator, a numeric value is the amount by itself, anything else the code.
                                decimal tempAmt;
                                if (decimal.TryParse(box12b, out tempAmt)) boxAmt2 = box12b;
                                else boxCode2 = box12b;
                            }

                            record["BoxCode2"] = boxCode2.Trim();
                            record["BoxAmt2"] = boxAmt2.Trim();
                        }

                        var box12c = GetValue(Box12c).Trim().Replace("$", "");
                        if (!string.IsNullOrEmpty(box12c))
                        {
                            string boxCode3 = string.Empty;
                            string boxAmt3 = string.Empty;

                            var idx = box12c.LastIndexOf(' ');
                            if (idx > 0)
                            {
                                boxCode3 = box12c.Substring(0, idx);
                                boxAmt3 = box12c.Substring(idx + 1);
                            }
                            else
                            {
                                // Without a separator, a numeric value is the amount by itself, anything else the code.
                                decimal tempAmt;
                                if (decimal.TryParse(box12c, out tempAmt)) boxAmt3 = box12c;
                                else boxCode3 = box12c;
                            }

                            record["BoxCode3"] = boxCode3.Trim();
                            record["BoxAmt3"] = boxAmt3.Trim();
                        }

                        var box12d = GetValue(Box12d).Trim().Replace("$", "");
                        if (!string.IsNullOrEmpty(box12d))
                        {
                            string boxCode4 = string.Empty;
                            string boxAmt4 = string.Empty;

                            var idx = box12d.LastIndexOf(' ');
                            if (idx > 0)
                            {
                                boxCode4 = box12d.Substring(0, idx);
                                boxAmt4 = box12d.Substring(idx + 1);
                            }
                            else
                            {
                                // Without a separator, a numeric value is the amount by itself, anything else the code.
                                decimal tempAmt;
                                if (decimal.TryParse(box12d, out tempAmt)) boxAmt4 = box12d;
                                else boxCode4 = box12d;
                            }

                            record["BoxCode4"] = boxCode4.Trim();
                            record["BoxAmt4"] = boxAmt4.Trim();
                        }

                        // Box 14 values are copied untrimmed, unlike the box 12 values, and the
                        // Oregon matching below depends on that exact text.
                        record["OtherCode1"] = GetValue(Box14a1);
                        record["OtherAmt1"] = GetValue(Box14b1);

                        record["OtherCode2"] = GetValue(Box14a2);
                        record["OtherAmt2"] = GetValue(Box14b2);

                        record["OtherCode3"] = GetValue(Box14a3);
                        record["OtherAmt3"] = GetValue(Box14b3);

                        record["OtherCode4"] = GetValue(Box14a4);
                        record["OtherAmt4"] = GetValue(Box14b4);

                        // Special case for the OR state transit codes: the first "OR STT W" entry
                        // is rewritten as OR STT TW and the second as OR STT WH, and an OR STT
                        // code without an amount is ignored.

                        List<string> oregon_other = new List<string>();
                        // string.Equals is an exact ordinal match, so "or stt w" or "OR STT W "
                        // with a trailing space is not collected.
                        if (string.Equals(record["OtherCode1"], "OR STT W") && !string.IsNullOrWhiteSpace(record["OtherAmt1"])) oregon_other.Add("OtherCode1");
                        if (string.Equals(record["OtherCode2"], "OR STT W") && !string.IsNullOrWhiteSpace(record["OtherAmt2"])) oregon_other.Add("OtherCode2");
                        if (string.Equals(record["OtherCode3"], "OR STT W") && !string.IsNullOrWhiteSpace(record["OtherAmt3"])) oregon_other.Add("OtherCode3");
                        if (string.Equals(record["OtherCode4"], "OR STT W") && !string.IsNullOrWhiteSpace(record["OtherAmt4"])) oregon_other.Add("OtherCode4");

                        if (oregon_other.Count >= 1) record[oregon_other[0]] = "OR STT TW";
                        // A third or fourth entry that matched stays "OR STT W".
                        if (oregon_other.Count >= 2) record[oregon_other[1]] = "OR STT WH";

                        // This runs after the renaming step, so it can only clear codes still
                        // named "OR STT W" or "OR STT T". Only codes with an amount are renamed,
                        // so a renamed TW or WH code never has a blank amount.
                        if (string.Equals(record["OtherCode1"], "OR STT W") ||
                            string.Equals(record["OtherCode1"], "OR STT T"))
                        {
                            // Only the code is blanked here; the blank amount is left as read.
                            if (string.IsNullOrWhiteSpace(record["OtherAmt1"])) record["OtherCode1"] = string.Empty;
                        }
                        if (string.Equals(record["OtherCode2"], "OR STT W") ||
                            string.Equals(record["OtherCode2"], "OR STT T"))
                        {
                            if (string.IsNullOrWhiteSpace(record["OtherAmt2"])) record["OtherCode2"] = string.Empty;
                        }
                        if (string.Equals(record["OtherCode3"], "OR STT W") ||
                            string.Equals(record["OtherCode3"], "OR STT T"))
                        {
                            if (string.IsNullOrWhiteSpace(record["OtherAmt3"])) record["OtherCode3"] = string.Empty;
                        }
                        if (string.Equals(record["OtherCode4"], "OR STT W") ||
                            string.Equals(record["OtherCode4"], "OR STT T"))
                        {
                            if (string.IsNullOrWhiteSpace(record["OtherAmt4"])) record["OtherCode4"] = string.Empty;
                        }

                        // "OR 12-3456789" gives St1 "OR". A value with no space, or with a space
                        // only at index 0, is kept whole.
                        var box15a = GetValue(Box15a);
                        var box15aSplit = box15a.IndexOf(' ');
                        if (box15aSplit > 0) box15a = box15a.Substring(0, box15aSplit);
                        record["St1"] = box15a;

                        record["StWage1"] = GetValue(Box16a);

                        record["StTax1"] = GetValue(Box17a);

                        var box15b = GetValue(Box15b);
                        // The index variable from box 15a is reused for box 15b, with the same
                        // first-space rule.
                        box15aSplit = box15b.IndexOf(' ');
                        if (box15aSplit > 0) box15b = box15b.Substring(0, box15aSplit);
                        record["St2"] = box15b;

                        record["StWage2"] = GetValue(Box16b);

                        record["StTax2"] = GetValue(Box17b);

                        result.Add(record);
                    }
                }

            }

            // A PDF with no pages, or with only empty slots, returns an empty list.
            return result;
        }
    }
}
