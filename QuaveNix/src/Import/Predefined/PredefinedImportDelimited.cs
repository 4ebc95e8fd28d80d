namespace QuaveNix.Import.Predefined {
  using System;
  using System.Collections.Generic;
  using System.IO;

  using CsvHelper;

  using QuaveNix.Data;

  /// <summary>
  /// Predefined importer for Delimited data.
  /// </summary>
  public class PredefinedImportDelimited : ImportBase {

    /// <summary>
    /// File reader.
    /// </summary>
    private StreamReader reader;

    /// <summary>
    /// CSV file parser.
    /// </summary>
    private CsvParser parser;

    /// <summary>
    /// Initializes a new instance of the <see cref="PredefinedImportDelimited"/> class.
    /// </summary>
    /// <param name="importLayout">The <see cref="DC1"/>.</param>
    public PredefinedImportDelimited(DC1 importLayout)
      : base(importLayout) {
    }

    /// <summary>
    /// Open the file source and target.
    /// </summary>
    protected override void Open() {
      base.Open();
      this.reader = new StreamReader(this.sourceFilename);
      // BufferSize is 1 so the parser holds no read-ahead data. GetEstimatedNumberOfPayees shares
      // this reader and rewinds its stream.
      var configuration = new CsvHelper.Configuration.Configuration() { BufferSize = 1 };
      this.parser = new CsvParser(reader, configuration);
    }

    /// <summary>
    /// Closes the file source and target.
    /// </summary>
    protected override void Close() {
      this.parser?.Dispose();
      this.reader?.Close();
    }

    /// <summary>
    /// Gets the estimated number of payees in the source file.
    /// </summary>
    /// <returns>Estimated number of payees.</returns>
    protected override int GetEstimatedNumberOfPayees() {
      var count = 0;
      // The estimate counts physical lines, including any header rows and blank lines.
      while (this.reader.ReadLine() != null) {
        count += 1;
      }
      // Only the base stream is rewound here. This works only while nothing is buffered in the
      // StreamReader, which holds when the count runs before any parsing, since ReadLine has then
      // reached end of file.
      this.reader.BaseStream.Position = 0;
      return count;
    }

    /// <summary>
    /// Convert to dictionary records.
    /// </summary>
    /// <returns>Collection of dictionary records.</returns>
    protected override List<Dictionary<string, string>> ConvertToDictionaryRecords() {
      var records = new List<Dictionary<string, string>>();
      var fs = this.dc1.Fields;
      string[] fields;
      int num = 0;
      while ((fields = this.parser.Read()) != null) {
        // An empty row is skipped without advancing num, so the header checks still apply to the
        // first non-empty row.
        if (fields.Length == 0) continue;
        // A first row starting with "RecordInd" marks a three-row preamble. Two more rows are
        // read, and the third row is the one processed. If the file ends there, fields is null.
        if (num == 0 && string.Equals(fields[0], "RecordInd", StringComparison.CurrentCultureIgnoreCase)) {
          fields = this.parser.Read();
          fields = this.parser.Read();
        }
        if (num == 0) {
          // A Qualify value of 999 always discards the first row. The values 1000 and 1003 discard
          // it only when it holds the first mapping's field name in that mapping's column.
          if (this.dc1.Qualify == 999) {
            // skip first row
            num++;
            continue;
          }
          if (this.dc1.Qualify == 1000 || this.dc1.Qualify == 1003) {
            if (string.Equals(fields[(int)(fs[0].Pos1 ?? 0) - 1], fs[0].Fld, StringComparison.CurrentCultureIgnoreCase)) {
              // skip headers
              num++;
              continue;
            }
          }
        }
        var record = new Dictionary<string, string>();
        foreach (var f in fs) {
          // Values are built in layout order, and ProcessField may also write "Name" into the same
          // record. A later mapping whose key converts to "Name" overwrites it.
          record[Utilities.ConvertToNewFieldName(f.Fld)] = this.ProcessField(f, fields, record);
        }
        records.Add(record);
        this.CurrentRecordNumber += 0.5;
        num++;
      }
      return records;
    }

    /// <summary>
    /// Processes the field.
    /// </summary>
    /// <param name="fieldMapping">The <see cref="QuaveNix.Data.DC2" /> which defines the field.</param>
    /// <param name="fields">The list of fields in a row.</param>
    /// <param name="record">Custom record.</param>
    /// <returns>Value of the field.</returns>
    private string ProcessField(DC2 fieldMapping, string[] fields, Dictionary<string, string> record) {
      string value = string.Empty;
      // Positions are 1-based, and zero, null or a column beyond the row is ignored. Pos1, Pos2
      // and Pos3 results are concatenated.
      if ((fieldMapping.Pos1 ?? 0) > 0 && (fieldMapping.Pos1 ?? 0) <= fields.Length) {
        if (!((fieldMapping.Func1 == 777) || (fieldMapping.Func1 == 778))) {
          value = ProcessFunction(fields[(int)(fieldMapping.Pos1 ?? 0) - 1], fieldMapping.Func1);
        } else {
          // For Func1 777 or 778, the name is assembled from neighbouring columns, relative to
          // Pos1 as p. The result is column p, then p+3, a comma, then p+1, and for 777 also p+2.
          // For example, "Smith", "John", "Q", "Jr" gives "Smith Jr, John Q".
          string x = ProcessFunction(fields[(int)(fieldMapping.Pos1 ?? 0) - 1], 0).Trim();
          if (fields.Length > (fieldMapping.Pos1 ?? 0) + 2)
            x += " " + ProcessFunction(fields[(int)(fieldMapping.Pos1 ?? 0) + 2], 0).Trim();
          x = x?.Trim() + ",";
          if (fields.Length > (fieldMapping.Pos1 ?? 0))
            x += " " + ProcessFunction(fields[(int)(fieldMapping.Pos1 ?? 0)], 0).Trim();
          if (fieldMapping.Func1 == 777) {
            if (fields.Length > (fieldMapping.Pos1 ?? 0) + 1)
              x += " " + ProcessFunction(fields[(int)(fieldMapping.Pos1 ?? 0) + 1], 0).Trim();
          }
          // x always ends with at least a comma, so it is never blank, and Name is always
          // overwritten. The field's own value stays empty unless Pos2 or Pos3 add to it.
          if (!string.IsNullOrWhiteSpace(x)) {
            record["Name"] = x.Trim();
          }
        }

      }
      if ((fieldMapping.Pos2 ?? 0) > 0 && (fieldMapping.Pos2 ?? 0) <= fields.Length) {
        value += ProcessFunction(fields[(int)(fieldMapping.Pos2 ?? 0) - 1], fieldMapping.Func2);
      }
      if ((fieldMapping.Pos3 ?? 0) > 0 && (fieldMapping.Pos3 ?? 0) <= fields.Length) {
        value += ProcessFunction(fields[(int)(fieldMapping.Pos3 ?? 0) - 1], fieldMapping.Func3);
      }
      return value;
    }
  }
}
