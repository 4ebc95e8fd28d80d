namespace QuaveNix.Import.Quickbooks {
  using System;
  using System.Collections.Generic;

  using QuaveNix.Data;

  /// <summary>
  /// Quickbooks W-2s PDF importer.
  /// </summary>
  public class QuickbooksW2sPDF : QuickbooksPDF {
    /// <summary>
    /// The height of a row.
    /// </summary>
    private const float lineHeight = 0.1f;

    /// <summary>
    /// The y coordinate of the first line.
    /// </summary>
    private const float line1y = 0.7f;

    /// <summary>
    /// The y coordinate of the third line.
    /// </summary>
    private const float line3y = 1.03f;

    /// <summary>
    /// The y coordinate of the fifth line.
    /// </summary>
    private const float line5y = 1.36f;

    /// <summary>
    /// The y coordinate of the seventh line.
    /// </summary>
    private const float line7y = 1.68f;

    /// <summary>
    /// The y coordinate of the ninth line.
    /// </summary>
    private const float line9y = 2.02f;

    /// <summary>
    /// The y coordinate of the eleventh line.
    /// </summary>
    private const float line11y = 2.36f;

    /// <summary>
    /// The y coordinate of the thirteenth line.
    /// </summary>
    private const float line13y = 2.7f;

    /// <summary>
    /// The y coordinate of the fourteenth line.
    /// </summary>
    private const float line14y = 2.9f;

    /// <summary>
    /// The y coordinate of the fifteenth line.
    /// </summary>
    private const float line15y = 3.02f;

    /// <summary>
    /// The y coordinate of the seventeenth line.
    /// </summary>
    private const float line17y = 3.35f;

    /// <summary>
    /// The y coordinate of the eighteenth line.
    /// </summary>
    private const float line18y = 3.51f;

    /// <summary>
    /// The y coordinate of the nineteenth line.
    /// </summary>
    private const float line19y = 3.68f;

    /// <summary>
    /// The y coordinate of the twentieth line.
    /// </summary>
    private const float line20y = 3.85f;

    /// <summary>
    /// The y coordinate of the twenty-second line.
    /// </summary>
    private const float line22y = 4.2f;

    /// <summary>
    /// The y coordinate of the twenty-third line.
    /// </summary>
    private const float line23y = 4.55f;

    /// <summary>
    /// Box A rectangle.
    /// </summary>
    private Rectangle BoxA = new Rectangle(2.2f, line1y, 1.1f, lineHeight);

    /// <summary>
    /// Box B rectangle.
    /// </summary>
    private Rectangle BoxB = new Rectangle(0.5f, line3y, 1.1f, lineHeight);

    /// <summary>
    /// Box D rectangle.
    /// </summary>
    private Rectangle BoxD = new Rectangle(0.5f, line11y, 3.7f, lineHeight);

    /// <summary>
    /// Box E1 rectangle.
    /// </summary>
    private Rectangle BoxE1 = new Rectangle(0.5f, line13y, 1.5f, lineHeight);

    /// <summary>
    /// Box E2 rectangle.
    /// </summary>
    private Rectangle BoxE2 = new Rectangle(2.3f, line13y, 1.1f, lineHeight);

    /// <summary>
    /// Box E3 rectangle.
    /// </summary>
    private Rectangle BoxE3 = new Rectangle(4.0f, line13y, 0.25f, lineHeight);

    /// <summary>
    /// Box F rectangle.
    /// </summary>
    private Rectangle BoxF = new Rectangle(0.5f, line14y, 3.5f, 0.9f);

    /// <summary>
    /// Box 1 rectangle.
    /// </summary>
    private Rectangle Box1 = new Rectangle(4.8f, line3y, 1.3f, lineHeight);

    /// <summary>
    /// Box 2 rectangle.
    /// </summary>
    private Rectangle Box2 = new Rectangle(6.5f, line3y, 1.3f, lineHeight);

    /// <summary>
    /// Box 3 rectangle.
    /// </summary>
    private Rectangle Box3 = new Rectangle(4.8f, line5y, 1.3f, lineHeight);

    /// <summary>
    /// Box 4 rectangle.
    /// </summary>
    private Rectangle Box4 = new Rectangle(6.5f, line5y, 1.3f, lineHeight);

    /// <summary>
    /// Box 5 rectangle.
    /// </summary>
    private Rectangle Box5 = new Rectangle(4.8f, line7y, 1.3f, lineHeight);

    /// <summary>
    /// Box 6 rectangle.
    /// </summary>
    private Rectangle Box6 = new Rectangle(6.5f, line7y, 1.3f, lineHeight);

    /// <summary>
    /// Box 7 rectangle.
    /// </summary>
    private Rectangle Box7 = new Rectangle(4.8f, line9y, 1.3f, lineHeight);

    /// <summary>
    /// Box 8 rectangle.
    /// </summary>
    private Rectangle Box8 = new Rectangle(6.5f, line9y, 1.3f, lineHeight);

    /// <summary>
    /// Box 10 rectangle.
    /// </summary>
    private Rectangle Box10 = new Rectangle(6.5f, line11y, 1.3f, lineHeight);

    /// <summary>
    /// Box 11 rectangle.
    /// </summary>
    private Rectangle Box11 = new Rectangle(4.8f, line13y, 1.3f, lineHeight);

    /// <summary>
    /// Box 12a rectangle.
    /// </summary>
    private Rectangle Box12a = new Rectangle(6.21f, line13y, 1.6f, lineHeight);

    /// <summary>
    /// Box 12b rectangle.
    /// </summary>
    private Rectangle Box12b = new Rectangle(6.21f, line15y, 1.6f, lineHeight);

    /// <summary>
    /// Box 12c rectangle.
    /// </summary>
    private Rectangle Box12c = new Rectangle(6.21f, line17y, 1.6f, lineHeight);

    /// <summary>
    /// Box 12d rectangle.
    /// </summary>
    private Rectangle Box12d = new Rectangle(6.21f, line19y, 1.6f, lineHeight);

    /// <summary>
    /// Box 13a rectangle.
    /// </summary>
    private Rectangle Box13a = new Rectangle(4.5f, 3.07f, 0.3f, lineHeight);

    /// <summary>
    /// Box 13b rectangle.
    /// </summary>
    private Rectangle Box13b = new Rectangle(4.9f, 3.07f, 0.3f, lineHeight);

    /// <summary>
    /// Box 13c rectangle.
    /// </summary>
    private Rectangle Box13c = new Rectangle(5.4f, 3.07f, 0.3f, lineHeight);

    /// <summary>
    /// Box 14a #1 rectangle.
    /// </summary>
    private Rectangle Box14a1 = new Rectangle(4.4f, line17y, 0.5f, lineHeight);

    /// <summary>
    /// Box 14b #1 rectangle.
    /// </summary>
    private Rectangle Box14b1 = new Rectangle(5.5f, line17y, 0.5f, lineHeight);

    /// <summary>
    /// Box 14a #2 rectangle.
    /// </summary>
    private Rectangle Box14a2 = new Rectangle(4.4f, line18y, 0.5f, lineHeight);

    /// <summary>
    /// Box 14b #2 rectangle.
    /// </summary>
    private Rectangle Box14b2 = new Rectangle(5.5f, line18y, 0.5f, lineHeight);

    /// <summary>
    /// Box 14a #3 rectangle.
    /// </summary>
    private Rectangle Box14a3 = new Rectangle(4.4f, line19y, 0.5f, lineHeight);

    /// <summary>
    /// Box 14b #3 rectangle.
    /// </summary>
    private Rectangle Box14b3 = new Rectangle(5.5f, line19y, 0.5f, lineHeight);

    /// <summary>
    /// Box 14a #4 rectangle.
    /// </summary>
    private Rectangle Box14a4 = new Rectangle(4.4f, line20y, 0.5f, lineHeight);

    /// <summary>
    /// Box 14b #4 rectangle.
    /// </summary>
    private Rectangle Box14b4 = new Rectangle(5.5f, line20y, 0.5f, lineHeight);

    /// <summary>
    /// Box 15a rectangle.
    /// </summary>
    private Rectangle Box15a = new Rectangle(0.3f, line22y, 0.5f, lineHeight);

    /// <summary>
    /// Box 15b rectangle.
    /// </summary>
    private Rectangle Box15b = new Rectangle(0.3f, line23y, 0.5f, lineHeight);

    /// <summary>
    /// Box 16a rectangle.
    /// </summary>
    private Rectangle Box16a = new Rectangle(2.5f, line22y, 1.0f, lineHeight);

    /// <summary>
    /// Box 16b rectangle.
    /// </summary>
    private Rectangle Box16b = new Rectangle(2.5f, line23y, 1.0f, lineHeight);

    /// <summary>
    /// Box 17a rectangle.
    /// </summary>
    private Rectangle Box17a = new Rectangle(3.85f, line22y, 0.85f, lineHeight);

    /// <summary>
    /// Box 17b rectangle.
    /// </summary>
    private Rectangle Box17b = new Rectangle(3.85f, line23y, 0.85f, lineHeight);

    /// <summary>
    /// Box 18a rectangle.
    /// </summary>
    private Rectangle Box18a = new Rectangle(5.0f, line22y, 0.85f, lineHeight);

    /// <summary>
    /// Box 18b rectangle.
    /// </summary>
    private Rectangle Box18b = new Rectangle(5.0f, line23y, 0.85f, lineHeight);

    /// <summary>
    /// Box 19a rectangle.
    /// </summary>
    private Rectangle Box19a = new Rectangle(6.0f, line22y, 0.85f, lineHeight);

    /// <summary>
    /// Box 19b rectangle.
    /// </summary>
    private Rectangle Box19b = new Rectangle(6.0f, line23y, 0.85f, lineHeight);

    /// <summary>
    /// Box 20a rectangle.
    /// </summary>
    private Rectangle Box20a = new Rectangle(7.2f, line22y, 0.6f, lineHeight);

    /// <summary>
    /// Box 20b rectangle.
    /// </summary>
    private Rectangle Box20b = new Rectangle(7.2f, line23y, 0.6f, lineHeight);

    /// <summary>
    /// Initializes a new instance of the <see cref="QuickbooksW2sPDF" /> class.
    /// </summary>
    /// <param name="importLayout">The <see cref="DC1" />.</param>
    public QuickbooksW2sPDF(DC1 importLayout)
      : base(importLayout) {
    }

    /// <summary>
    /// Convert to dictionary records.
    /// </summary>
    /// <returns>Collection of dictionary records.</returns>
    protected override List<Dictionary<string, string>> ConvertToDictionaryRecords() {
      // Each page holds two forms, so every form found adds 0.5 to CurrentRecordNumber, and a full
      // page counts as one.
      var records = new List<Dictionary<string, string>>();
      using (var ms = this.GetDebugStream()) {
        using (this.stamper = new iTextSharp.text.pdf.PdfStamper(this.reader, ms)) {
          for (this.pageNumber = 1; this.pageNumber <= this.reader.NumberOfPages; this.pageNumber++) {
            this.pageSize = this.reader.GetPageSize(this.pageNumber);
            // Page coordinates are in points, 72 to the inch, while the box rectangles are in
            // inches. The page's left edge plus a 0.25 inch inset gives the margin the boxes are
            // offset from.
            this.marginLeft = (this.pageSize.Left / DPI) + 0.25f;
            // formNumber picks the upper or lower form on the page; GetValue is expected to shift
            // each box by it.
            for (this.formNumber = 1; this.formNumber <= 2; this.formNumber++) {
              // Cancellation is checked once per form, so a long export can be stopped between
              // forms.
              this.cancellationToken.ThrowIfCancellationRequested();
              var tin = this.GetValue(this.BoxA);
              var l1 = this.GetValue(this.BoxE1);
              var l2 = this.GetValue(this.BoxE2);
              var l3 = this.GetValue(this.BoxE3);
              // A form slot counts as empty only when the TIN and all three name parts are blank.
              // A blank lower half of a last page is skipped this way.
              if (!(string.IsNullOrEmpty(tin) && string.IsNullOrEmpty(l1) && string.IsNullOrEmpty(l2) && string.IsNullOrEmpty(l3))) {
                this.CurrentRecordNumber += 0.5;
                var record = new Dictionary<string, string>();
                record["Tin"] = tin;
                // Trimming in two steps keeps a missing middle part from leaving a double space.
                // For example, "Ann", "" and "Lee" give "Ann Lee".
                record["Name"] = ((l1 + " " + l2).Trim() + " " + l3).Trim();
                // Both CRLF and bare LF are used as separators, since extracted text may use
                // either. Blank lines are dropped so the counts below reflect real address lines.
                var l4s = this.GetValue(this.BoxF).Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
                var l4 = string.Empty;
                if (l4s.Length >= 1) {
                  l4 = l4s[0].Trim();
                }
                record["Address"] = l4;
                var l5 = string.Empty;
                // A second address line exists only when there are at least three lines. With two
                // lines, the second is the city line, not Address2.
                if (l4s.Length >= 3) {
                  l5 = l4s[1].Trim();
                }
                record["Address2"] = l5;
                // The last line is always treated as city, state and zip. With a single line,
                // City, State and Zip stay unset, and that line becomes Address.
                if (l4s.Length >= 2) {
                  var city = string.Empty;
                  var state = string.Empty;
                  var zip = string.Empty;
                  Utilities.ParseCityToCityStateZip(l4s[l4s.Length - 1].Trim(), out city, out state, out zip);
                  record["City"] = city;
                  record["State"] = state;
                  record["Zip"] = zip;
                }
                record["Account"] = this.GetValue(this.BoxD);
                record["Stat"] = this.GetValue(this.Box13a);
                record["PPlan"] = this.GetValue(this.Box13b);
                record["AllocTip"] = this.GetValue(this.Box8);
                record["FedTax"] = this.GetValue(this.Box2);
                record["Wages"] = this.GetValue(this.Box1);
                record["SSTax"] = this.GetValue(this.Box4);
                record["SSWage"] = this.GetValue(this.Box3);
                record["SSTip"] = this.GetValue(this.Box7);
                record["MediWage"] = this.GetValue(this.Box5);
                record["MediTax"] = this.GetValue(this.Box6);
                record["NQP457"] = this.GetValue(this.Box11);
                record["DCB"] = this.GetValue(this.Box10);
                // Box 12 text is split at the last space into code and amount. For example, "DD
                // 1234.56" gives code "DD" and amount "1234.56". Any earlier spaces stay in the
                // code.
                var b12a = this.GetValue(this.Box12a).Trim();
                var b12ac = string.Empty;
                var b12aa = string.Empty;
                // An empty box leaves the BoxCode and BoxAmt keys out of the record entirely,
                // rather than setting them blank.
                if (!string.IsNullOrEmpty(b12a)) {
                  var index = b12a.LastIndexOf(' ');
                  // index is 0 cannot happen after Trim. Text with no space is classed as an
                  // amount if it parses as a decimal, and as a code otherwise.
                  if (index > 0) {
                    b12ac = b12a.Substring(0, index);
                    b12aa = b12a.Substring(index + 1);
                  }
                  else {
                    decimal de;
                    if (decimal.TryParse(b12a, out de)) {
                      b12aa = b12a;
                    }
                    else {
                      b12ac = b12a;
                    }
                  }
                  record["BoxCode1"] = b12ac;
                  record["BoxAmt1"] = b12aa;
                }
                var b12b = this.GetValue(this.Box12b).Trim();
                var b12bc = string.Empty;
                var b12ba = string.Empty;
                if (!string.IsNullOrEmpty(b12b)) {
                  var index = b12b.LastIndexOf(' ');
                  if (index > 0) {
                    b12bc = b12b.Substring(0, index);
                    b12ba = b12b.Substring(index + 1);
                  }
                  else {
                    decimal de;
                    if (decimal.TryParse(b12b, out de)) {
                      b12ba = b12b;
                    }
                    else {
                      b12bc = b12b;
                    }
                  }
                  record["BoxCode2"] = b12bc;
                  record["BoxAmt2"] = b12ba;
                }
                var b12c = this.GetValue(this.Box12c).Trim();
                var b12cc = string.Empty;
                var b12ca = string.Empty;
                if (!string.IsNullOrEmpty(b12c)) {
                  var index = b12c.LastIndexOf(' ');
                  if (index > 0) {
                    b12cc = b12c.Substring(0, index);
                    b12ca = b12c.Substring(index + 1);
                  }
                  else {
                    decimal de;
                    if (decimal.TryParse(b12c, out de)) {
                      b12ca = b12c;
                    }
                    else {
                      b12cc = b12c;
                    }
                  }
                  record["BoxCode3"] = b12cc;
                  record["BoxAmt3"] = b12ca;
                }
                var b12d = this.GetValue(this.Box12d).Trim();
                var b12dc = string.Empty;
                var b12da = string.Empty;
                if (!string.IsNullOrEmpty(b12d)) {
                  var index = b12d.LastIndexOf(' ');
                  if (index > 0) {
                    b12dc = b12d.Substring(0, index);
                    b12da = b12d.Substring(index + 1);
                  }
                  else {
                    decimal de;
                    if (decimal.TryParse(b12d, out de)) {
                      b12da = b12d;
                    }
                    else {
                      b12dc = b12d;
                    }
                  }
                  record["BoxCode4"] = b12dc;
                  record["BoxAmt4"] = b12da;
                }

                // Box 14
                record["OtherCode1"] = this.GetValue(this.Box14a1);
                record["OtherAmt1"] = this.GetValue(this.Box14b1);
                record["OtherCode2"] = this.GetValue(this.Box14a2);
                record["OtherAmt2"] = this.GetValue(this.Box14b2);
                record["OtherCode3"] = this.GetValue(this.Box14a3);
                record["OtherAmt3"] = this.GetValue(this.Box14b3);
                record["OtherCode4"] = this.GetValue(this.Box14a4);
                record["OtherAmt4"] = this.GetValue(this.Box14b4);
                // Collects the Box 14 slots that begin with the "OR STT W" prefix and have an
                // amount, in slot order, so they can be renamed by position.
                var otherIndexes = new List<string>();
                if (record["OtherCode1"].StartsWith("OR STT W", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrWhiteSpace(record["OtherAmt1"]))
                  otherIndexes.Add("OtherCode1");
                if (record["OtherCode2"].StartsWith("OR STT W", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrWhiteSpace(record["OtherAmt2"]))
                  otherIndexes.Add("OtherCode2");
                if (record["OtherCode3"].StartsWith("OR STT W", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrWhiteSpace(record["OtherAmt3"]))
                  otherIndexes.Add("OtherCode3");
                if (record["OtherCode4"].StartsWith("OR STT W", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrWhiteSpace(record["OtherAmt4"]))
                  otherIndexes.Add("OtherCode4");
                // The first matching slot becomes "OR STT TW" and the second becomes "OR STT WH".
                // A third or fourth match keeps its extracted text.
                if (otherIndexes.Count >= 1)
                  record[otherIndexes[0]] = "OR STT TW";
                if (otherIndexes.Count >= 2)
                  record[otherIndexes[1]] = "OR STT WH";
                // This runs after the renaming, so it only affects entries still exactly "OR STT
                // W" or "OR STT T", with a case-sensitive match. Such a code is cleared when no
                // amount sits beside it.
                if (string.Equals(record["OtherCode1"], "OR STT W") || string.Equals(record["OtherCode1"], "OR STT T")) {
                  if (string.IsNullOrWhiteSpace(record["OtherAmt1"])) {
                    record["OtherCode1"] = string.Empty;
                  }
                }
                if (string.Equals(record["OtherCode2"], "OR STT W") || string.Equals(record["OtherCode2"], "OR STT T")) {
                  if (string.IsNullOrWhiteSpace(record["OtherAmt2"])) {
                    record["OtherCode2"] = string.Empty;
                  }
                }
                if (string.Equals(record["OtherCode3"], "OR STT W") || string.Equals(record["OtherCode3"], "OR STT T")) {
                  if (string.IsNullOrWhiteSpace(record["OtherAmt3"])) {
                    record["OtherCode3"] = string.Empty;
                  }
                }
                if (string.Equals(record["OtherCode4"], "OR STT W") || string.Equals(record["OtherCode4"], "OR STT T")) {
                  if (string.IsNullOrWhiteSpace(record["OtherAmt4"])) {
                    record["OtherCode4"] = string.Empty;
                  }
                }

                // Box 15
                var st1 = this.GetValue(this.Box15a);
                // Only the text before the first space is kept as the state code, so anything
                // after it, such as an ID, is dropped. For example, "OR 12345" gives "OR".
                var index1 = st1.IndexOf(' ');
                if (index1 > 0) {
                  st1 = st1.Substring(0, index1);
                }
                record["St1"] = st1;
                record["StWage1"] = this.GetValue(this.Box16a);
                record["StTax1"] = this.GetValue(this.Box17a);
                var st2 = this.GetValue(this.Box15b);
                var index2 = st2.IndexOf(' ');
                if (index2 > 0) {
                  st2 = st2.Substring(0, index2);
                }
                record["St2"] = st2;
                record["StWage2"] = this.GetValue(this.Box16b);
                record["StTax2"] = this.GetValue(this.Box17b);
                record["Loc1"] = this.GetValue(this.Box20a);
                record["LocWage1"] = this.GetValue(this.Box18a);
                record["LocTax1"] = this.GetValue(this.Box19a);
                record["Loc2"] = this.GetValue(this.Box20b);
                record["LocWage2"] = this.GetValue(this.Box18b);
                record["LocTax2"] = this.GetValue(this.Box19b);

                // Box 13
                record["SickPay"] = this.GetValue(this.Box13c);
                records.Add(record);
              }
            }
          }
        }
      }
      return records;
    }
  }
}
