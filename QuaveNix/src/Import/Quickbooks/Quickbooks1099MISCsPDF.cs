/*
 * Turns a PDF of miscellaneous-income forms, two per page, into one dictionary per filled form:
 * TIN, name lines, address parts, each income and tax amount, a sales flag, and one state's tax
 * and code. Each page's two slots are read box by box through the inherited GetValue. Name and
 * address come from separate boxes and are split into lines, with the last address line parsed
 * into city, state and zip. Records come back in page order, then slot order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using QuaveNix.Data;

namespace QuaveNix.Import.Quickbooks
{
    public class Quickbooks1099MISCsPDF : QuickbooksPDF
    {
        private const float lineHeight = 0.1f;

        /// <summary>
        /// The line constants match box rows: 0.7 Box1, 1.2 Box2, 1.65 Box3/4, 2.3 BoxTin and
        /// Box5/6, 2.5 BoxName, 3.0 Box7/8, 3.2 BoxAddress, 3.4 Box10, 4.3 Box13/14 and 4.7
        /// Box16a/17a. Box9 uses 3.5, which matches none.
        /// </summary>
        private const float line4y = 0.7f;
        private const float line6y = 1.2f;
        private const float line8y = 1.65f;

        private const float line10y = 2.3f;
        private const float line12y = 2.5f;
        private const float line14y = 3.0f;
        private const float line16y = 3.2f;
        private const float line17y = 3.4f;
        private const float line18y = 4.3f;
        private const float line19y = 4.7f;

        private Rectangle BoxTin = new Rectangle(2.0f, 2.3f, 1.3f, 0.2f);

        private Rectangle BoxName = new Rectangle(0, 2.5f, 3.8f, 0.5f);

        private Rectangle BoxAddress = new Rectangle(0, 3.2f, 3.8f, 1.0f);

        private Rectangle Box1 = new Rectangle(4.2f, 0.7f, 1.0f, 0.15f);

        private Rectangle Box2 = new Rectangle(4.2f, 1.2f, 1.0f, 0.15f);

        private Rectangle Box3 = new Rectangle(4.2f, 1.65f, 1.0f, 0.15f);

        private Rectangle Box4 = new Rectangle(5.6f, 1.65f, 1.0f, 0.15f);

        private Rectangle Box5 = new Rectangle(4.2f, 2.3f, 1.0f, 0.15f);

        private Rectangle Box6 = new Rectangle(5.6f, 2.3f, 1.05f, 0.15f);

        private Rectangle Box7 = new Rectangle(4.2f, 3.0f, 1.0f, 0.15f);

        private Rectangle Box8 = new Rectangle(5.6f, 3.0f, 1.0f, 0.15f);

        /// <summary>
        /// Its text matters only when it is exactly "X", which sets Sales to "Y".
        /// </summary>
        private Rectangle Box9 = new Rectangle(5.05f, 3.5f, 0.2f, 0.15f);

        private Rectangle Box10 = new Rectangle(5.6f, 3.4f, 1.05f, 0.15f);

        private Rectangle Box13 = new Rectangle(4.2f, 4.3f, 1.05f, 0.15f);

        private Rectangle Box14 = new Rectangle(5.6f, 4.3f, 1.05f, 0.15f);

        private Rectangle Box16a = new Rectangle(4.2f, 4.7f, 1.05f, 0.15f);

        private Rectangle Box17a = new Rectangle(5.6f, 4.7f, 1.05f, 0.15f);

        /// <summary>
        /// No slot count or offsets are set here; the loop below fixes two slots per page.
        /// </summary>
        public Quickbooks1099MISCsPDF(DC1 importLayout) : base(importLayout)
        {
        }

        protected override List<Dictionary<string, string>> ConvertToDictionaryRecords()
        {
            var result = new List<Dictionary<string, string>>();

            // iTextSharp does not allow reading and stamping with the same name, so we need to at least stream to another file
            using (Stream stream = GetDebugStream())
            using (PdfStamper stamper = base.stamper = new PdfStamper(reader, stream))
            {
                for (pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
                {
                    pageSize = reader.GetPageSize(pageNumber);

                    // Two slots per page are hard-coded here.
                    for (formNumber = 1; formNumber <= 2; formNumber++)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // Every box is read before the empty check below, so skipped slots are
                        // read in full too.
                        var tin = GetValue(BoxTin);
                        var name = GetValue(BoxName);
                        var address = GetValue(BoxAddress);
                        var rents = GetValue(Box1);
                        var royalties = GetValue(Box2);
                        var otherIncome = GetValue(Box3);
                        var fedTax = GetValue(Box4);
                        var boat = GetValue(Box5);
                        var med = GetValue(Box6);

                        var nqdc = GetValue(Box7);
                        var subPmt = GetValue(Box8);
                        var sales = GetValue(Box9);
                        var crop = GetValue(Box10);
                        var gPara = GetValue(Box13);
                        var pmtAttorney = GetValue(Box14);

                        var stTax1 = GetValue(Box16a);
                        var state1 = GetValue(Box17a);

                        // Unlike the payroll reader, this check uses IsNullOrWhiteSpace, so a TIN
                        // and name made only of spaces also count as empty.
                        if (string.IsNullOrWhiteSpace(tin) && string.IsNullOrWhiteSpace(name)) continue;

                        // Two filled slots add 0.5 each, so a full page advances the count by
                        // exactly 1.
                        CurrentRecordNumber += 0.5;

                        var record = new Dictionary<string, string>();
                        record["Tin"] = tin;

                        // Both "\r\n" and "\n" split lines, and empty entries are dropped.
                        // "NAME\r\n\r\nDBA" gives Name "NAME" and Name2 "DBA"; any third line is
                        // ignored. Name lines are not trimmed.
                        var nameLines = name.Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        string nameValue = string.Empty;
                        if (nameLines.Length >= 1) nameValue = nameLines[0];
                        record["Name"] = nameValue;

                        string nameValue2 = string.Empty;
                        if (nameLines.Length >= 2) nameValue2 = nameLines[1];
                        record["Name2"] = nameValue2;

                        // Uses the same Address, Address2 and city rules as the payroll reader,
                        // but blank lines are dropped first, so a blank middle line does not shift
                        // the city line.
                        var addressLines = address.Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        string addressValue = string.Empty;
                        if (addressLines.Length >= 1) addressValue = addressLines[0].Trim();
                        record["Address"] = addressValue;

                        string addressValue2 = string.Empty;
                        if (addressLines.Length >= 3) addressValue2 = addressLines[1].Trim();
                        record["Address2"] = addressValue2;

                        if (addressLines.Length >= 2)
                        {
                            string city, state, zip;
                            city = state = zip = string.Empty;
                            Utilities.ParseCityToCityStateZip(addressLines[addressLines.Length - 1].Trim(), out city, out state, out zip);
                            record["City"] = city;
                            record["State"] = state;
                            record["Zip"] = zip;
                        }

                        record["Rents"] = rents;
                        record["Royalties"] = royalties;
                        record["OtherIncome"] = otherIncome;
                        record["FedTax"] = fedTax;
                        record["Boat"] = boat;
                        record["Med"] = med;
                        record["NQDC"] = nqdc;
                        record["SubPmt"] = subPmt;
                        // Any text other than exactly "X", including an "x" or an empty box,
                        // leaves the Sales key out of the record.
                        if (sales == "X") record["Sales"] = "Y";
                        record["Crop"] = crop;
                        record["GPara"] = gPara;
                        record["PmtAttorney"] = pmtAttorney;
                        record["StTax1"] = stTax1;
                        // The state code is its first two characters, for example "CA 123" gives
                        // "CA". A value of fewer than two characters, or null, leaves St1 unset.
                        if (state1?.Length >= 2) record["St1"] = state1.Substring(0, 2);

                        result.Add(record);
                    }
                }
            }

            return result;
        }
    }
}
