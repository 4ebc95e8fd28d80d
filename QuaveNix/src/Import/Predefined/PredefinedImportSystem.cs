/*
 * Reads a source file as fixed-length or newline-delimited text lines and turns each accepted line
 * into a dictionary of field name to string value. ConvertToDictionaryRecords filters lines by
 * dc1.Qualify, then builds a new record from the mapped fields in Fld_Number order; each field's
 * text comes from up to three position/length slices, each passed through
 * ImportBase.ProcessFunction. Two mapping function codes instead write box-code or address entries
 * straight into the record being built. RS or RO lines of exactly 512 characters add state,
 * other-code or box-code values to the last record built rather than starting a new one. Open must
 * run before any reading, since it creates the reader that every read method shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using QuaveNix.Data;

namespace QuaveNix.Import.Predefined
{
    public class PredefinedImportSystem : ImportBase
    {
        /// <summary>
        /// Shared by every read method and null until Open runs, which is why Close uses a
        /// null-conditional call.
        /// </summary>
        private StreamReader reader = null;

        public PredefinedImportSystem(DC1 dc1) : base(dc1)
        {
        }

        protected override void Open()
        {
            base.Open();
            this.reader = new StreamReader(this.sourceFilename);
        }

        protected override void Close()
        {
            this.reader?.Close();
        }

        /// <summary>
        /// Counts every line as one payee, so blank, unqualified, RS and RO lines all add to the
        /// figure.
        /// </summary>
        protected override int GetEstimatedNumberOfPayees()
        {
            int numberOfPayees = 0;
            while (reader.ReadLine() is string)
            {
                numberOfPayees++;
            }
            // Puts the underlying stream back at position 0 after the count has read it to the
            // end.
            reader.BaseStream.Position = 0;
            return numberOfPayees;
        }

        protected override List<Dictionary<string, string>> ConvertToDictionaryRecords()
        {
            var records = new List<Dictionary<string, string>>();
            // Fields are written into a record in Fld_Number order. The order matters because
            // fields with function 91 or 92 read or add keys that other fields also write.
            var fields = this.dc1.Fields.OrderBy(f => f.Fld_Number);
            while (!reader.EndOfStream)
            {
                string line;
                // With a positive FLen, each record is exactly FLen characters read straight from
                // the stream, newlines included; otherwise one line is one record. For example,
                // FLen 512 reads 512 characters per pass.
                if (dc1.FLen > 0)
                {
                    var buffer = new char[(int)dc1.FLen.Value];
                    reader.Read(buffer, 0, buffer.Length);
                    line = new string(buffer);
                }
                else
                {
                    line = reader.ReadLine();
                }

                // Checked before the nulls are replaced below, because Qualify 1000 accepts only
                // lines that began with four null characters.
                bool startsWithNulls = line.StartsWith("\0\0\0\0");
                line = line.Replace("\0", " ");
                // Lines that are empty or only spaces, including blocks made entirely of nulls,
                // are skipped without changing CurrentRecordNumber.
                if (!string.IsNullOrWhiteSpace(line))
                {
                    // Qualify values other than 1000, 1001, 1002, 1004 and 1005 accept every
                    // non-blank line.
                    bool qualifies = true;
                    if (dc1.Qualify == 1000)
                    {
                        qualifies = startsWithNulls;
                    }
                    else if (dc1.Qualify == 1001)
                    {
                        qualifies = line.StartsWith("B");
                    }
                    else if (dc1.Qualify == 1002)
                    {
                        qualifies = line.StartsWith("1W");
                    }
                    else if (dc1.Qualify == 1004 || dc1.Qualify == 1005)
                    {
                        qualifies = line.StartsWith("RW") || line.StartsWith("RS") || line.StartsWith("RO");
                    }

                    if (qualifies)
                    {
                        // Only 512-character RS and RO lines merge into records.Last(), so they
                        // must follow the line that built that record. RS or RO lines of any other
                        // length fall through and become records of their own.
                        if (line.StartsWith("RS") && line.Length == 512)
                        {
                            this.ProcessRSRecord(line, records.Last());
                        }
                        else if (line.StartsWith("RO") && line.Length == 512)
                        {
                            this.ProcessRORecord(line, records.Last());
                        }
                        else
                        {
                            // If DoNotImportException escapes while fields are processed, the
                            // partly built record is dropped, but the count below still advances.
                            try
                            {
                                var record = new Dictionary<string, string>();
                                foreach (var field in fields)
                                {
                                    // ProcessField may add other keys to the record itself. The
                                    // returned value then overwrites this field's own key, so a
                                    // field with function 91 or 92 gets an empty string plus any
                                    // Pos2/Pos3 text.
                                    record[Utilities.ConvertToNewFieldName(field.Fld)] = this.ProcessField(field, line, record);
                                }
                                records.Add(record);
                            }
                            catch (DoNotImportException)
                            {
                            }
                            // Advances by half for each line that reaches the record path, so two
                            // such lines add 1.
                            this.CurrentRecordNumber += 0.5;
                        }
                    }
                }
            }
            return records;
        }

        /// <summary>
        /// An RS line whose two characters at offset 2 read 99 fills four other-code/amount pairs.
        /// Any other RS line is treated as a state line and fills the first free of two state
        /// slots; a third such line for the same record is ignored.
        /// </summary>
        private void ProcessRSRecord(string rs, Dictionary<string, string> record)
        {
            if (Utilities.Substring(rs, 2, 2) == "99")
            {
                record["OtherCode1"] = Utilities.Substring(rs, 337, 5).Trim();
                // OtherAmt keys are set only when the 11-character slice, after function 11,
                // parses as a decimal; the code keys are set every time, possibly to an empty
                // string.
                if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rs, 342, 11), 11), out decimal? amount))
                {
                    record["OtherAmt1"] = amount.ToString();
                }
                record["OtherCode2"] = Utilities.Substring(rs, 353, 5).Trim();
                if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rs, 358, 11), 11), out amount))
                {
                    record["OtherAmt2"] = amount.ToString();
                }
                record["OtherCode3"] = Utilities.Substring(rs, 369, 5).Trim();
                if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rs, 374, 11), 11), out amount))
                {
                    record["OtherAmt3"] = amount.ToString();
                }
                record["OtherCode4"] = Utilities.Substring(rs, 385, 5).Trim();
                if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rs, 390, 11), 11), out amount))
                {
                    record["OtherAmt4"] = amount.ToString();
                }
            }
            else
            {
                string stateCode = null;
                decimal? stateWage = null, stateTax = null, localWage = null, localTax = null;
                // The state code is the same offset-2 slice, passed through function 130.
                stateCode = ImportBase.ProcessFunction(Utilities.Substring(rs, 2, 2), 130);
                Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rs, 275, 11), 11), out stateWage);
                Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rs, 286, 11), 11), out stateTax);
                Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rs, 308, 11), 11), out localWage);
                Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rs, 319, 11), 11), out localTax);
                // A slot counts as free when its key is absent or blank. Amounts that failed to
                // parse are stored as null.
                if (!record.ContainsKey("St1") || string.IsNullOrWhiteSpace(record["St1"]))
                {
                    record["St1"] = stateCode;
                    record["StWage1"] = stateWage?.ToString();
                    record["StTax1"] = stateTax?.ToString();
                    record["LocWage1"] = localWage?.ToString();
                    record["LocTax1"] = localTax?.ToString();
                }
                else if (!record.ContainsKey("St2") || string.IsNullOrWhiteSpace(record["St2"]))
                {
                    record["St2"] = stateCode;
                    record["StWage2"] = stateWage?.ToString();
                    record["StTax2"] = stateTax?.ToString();
                    record["LocWage2"] = localWage?.ToString();
                    record["LocTax2"] = localTax?.ToString();
                }
            }
        }

        /// <summary>
        /// Reads eight 11-character slices starting at offset 22, skipping offset 99. Each becomes
        /// a code entry only when it parses to a positive amount, so zero or blank amounts add
        /// nothing.
        /// </summary>
        private void ProcessRORecord(string ro, Dictionary<string, string> record)
        {
            var codes = new Dictionary<string, decimal?>();
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(ro, 22, 11), 11), out decimal? amount) && amount > 0)
            {
                codes["A"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(ro, 33, 11), 11), out amount) && amount > 0)
            {
                codes["R"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(ro, 44, 11), 11), out amount) && amount > 0)
            {
                codes["S"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(ro, 55, 11), 11), out amount) && amount > 0)
            {
                codes["T"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(ro, 66, 11), 11), out amount) && amount > 0)
            {
                codes["M"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(ro, 77, 11), 11), out amount) && amount > 0)
            {
                codes["N"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(ro, 88, 11), 11), out amount) && amount > 0)
            {
                codes["Z"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(ro, 110, 11), 11), out amount) && amount > 0)
            {
                codes["EE"] = amount;
            }
            this.SaveBox12Codes(codes, record);
        }

        /// <summary>
        /// Follows the same pattern over the line passed in from a field with function 91, using
        /// fixed offsets from 286 to 473 with gaps where no code is read; only positive amounts are
        /// kept.
        /// </summary>
        private void ProcessRWBox12Codes(string rw, Dictionary<string, string> record)
        {
            var codes = new Dictionary<string, decimal?>();
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 286, 11), 11), out decimal? amount) && amount > 0)
            {
                codes["D"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 297, 11), 11), out amount) && amount > 0)
            {
                codes["E"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 308, 11), 11), out amount) && amount > 0)
            {
                codes["F"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 319, 11), 11), out amount) && amount > 0)
            {
                codes["G"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 330, 11), 11), out amount) && amount > 0)
            {
                codes["H"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 363, 11), 11), out amount) && amount > 0)
            {
                codes["W"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 385, 11), 11), out amount) && amount > 0)
            {
                codes["Q"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 407, 11), 11), out amount) && amount > 0)
            {
                codes["C"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 418, 11), 11), out amount) && amount > 0)
            {
                codes["V"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 429, 11), 11), out amount) && amount > 0)
            {
                codes["Y"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 440, 11), 11), out amount) && amount > 0)
            {
                codes["AA"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 451, 11), 11), out amount) && amount > 0)
            {
                codes["BB"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 462, 11), 11), out amount) && amount > 0)
            {
                codes["DD"] = amount;
            }
            if (Decimal.TryParse(ImportBase.ProcessFunction(Utilities.Substring(rw, 473, 11), 11), out amount) && amount > 0)
            {
                codes["FF"] = amount;
            }
            this.SaveBox12Codes(codes, record);
        }

        /// <summary>
        /// Places each code, in the dictionary's enumeration order, into the first of BoxCode1-4
        /// that is missing or blank, and puts its amount in the matching BoxAmt key. Slots filled
        /// by an earlier RW or RO pass are kept, so codes beyond the free slots are dropped. For
        /// example, with BoxCode1 already D and codes A and R, A goes to slot 2 and R to slot 3.
        /// </summary>
        private void SaveBox12Codes(Dictionary<string, decimal?> codes, Dictionary<string, string> record)
        {
            foreach (var code in codes)
            {
                if (!record.ContainsKey("BoxCode1") || string.IsNullOrWhiteSpace(record["BoxCode1"]))
                {
                    record["BoxCode1"] = code.Key;
                    record["BoxAmt1"] = code.Value.ToString();
                }
                else if (!record.ContainsKey("BoxCode2") || string.IsNullOrWhiteSpace(record["BoxCode2"]))
                {
                    record["BoxCode2"] = code.Key;
                    record["BoxAmt2"] = code.Value.ToString();
                }
                else if (!record.ContainsKey("BoxCode3") || string.IsNullOrWhiteSpace(record["BoxCode3"]))
                {
                    record["BoxCode3"] = code.Key;
                    record["BoxAmt3"] = code.Value.ToString();
                }
                else if (!record.ContainsKey("BoxCode4") || string.IsNullOrWhiteSpace(record["BoxCode4"]))
                {
                    record["BoxCode4"] = code.Key;
                    record["BoxAmt4"] = code.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Merges the record's existing Address with three 40-character slices at offsets 748, 788
        /// and 828, skipping blanks and case-insensitive repeats. The first survivor becomes
        /// Address, the second Address2, and a third is appended to Address2 after a space; a
        /// fourth is discarded.
        /// </summary>
        private void ProcessAgvanceAddress(string rw, Dictionary<string, string> record)
        {
            var addresses = new List<string>();
            string address;
            // Reading Address here only finds a value if the Address field has a lower Fld_Number
            // than the field with function 92, since fields are filled in that order.
            if (record.ContainsKey("Address"))
            {
                address = record["Address"]?.Trim();
                if (!string.IsNullOrWhiteSpace(address))
                {
                    addresses.Add(address);
                }
            }

            address = Utilities.Substring(rw, 748, 40)?.Trim();
            // For example, an existing Address "X1" with slices "x1", "Y2" and blank gives Address
            // "X1" and Address2 "Y2", because "x1" matches "X1" ignoring case.
            if (!string.IsNullOrWhiteSpace(address) && !addresses.Exists(a => string.Equals(a, address, StringComparison.CurrentCultureIgnoreCase)))
            {
                addresses.Add(address);
            }
            address = Utilities.Substring(rw, 788, 40)?.Trim();
            if (!string.IsNullOrWhiteSpace(address) && !addresses.Exists(a => string.Equals(a, address, StringComparison.CurrentCultureIgnoreCase)))
            {
                addresses.Add(address);
            }
            address = Utilities.Substring(rw, 828, 40)?.Trim();
            if (!string.IsNullOrWhiteSpace(address) && !addresses.Exists(a => string.Equals(a, address, StringComparison.CurrentCultureIgnoreCase)))
            {
                addresses.Add(address);
            }

            if (addresses.Count > 0)
            {
                record["Address"] = addresses[0];
            }
            if (addresses.Count > 1)
            {
                record["Address2"] = addresses[1];
            }
            if (addresses.Count > 2)
            {
                record["Address2"] = record["Address2"] + " " + addresses[2];
            }
        }

        /// <summary>
        /// Builds a field's text from up to three slices. Each Pos is one-based, hence the -1, and
        /// a slice is used only when its Pos and Len are positive and the line reaches Pos. For
        /// example, Pos1 1/Len1 3 and Pos2 10/Len2 2 on a 20-character line join characters 0-2 and
        /// 9-10, each after its own function.
        /// </summary>
        private string ProcessField(DC2 mapping, string line, Dictionary<string, string> record)
        {
            var retVal = string.Empty;
            if (mapping.Pos1 > 0 && (mapping.Len1 > 0 && line.Length >= mapping.Pos1))
            {
                // Function codes 91 and 92 on the first slice write into the record directly and
                // add no text; the slice's position and length only decide whether they run.
                if (mapping.Func1 == 91)
                {
                    this.ProcessRWBox12Codes(line, record);
                }
                else if (mapping.Func1 == 92)
                {
                    this.ProcessAgvanceAddress(line, record);
                }
                else
                {
                    retVal = ImportBase.ProcessFunction(Utilities.Substring(line, (int)mapping.Pos1 - 1, (int)mapping.Len1), mapping.Func1);
                }
            }
            if (mapping.Pos2 > 0 && (mapping.Len2 > 0 && line.Length >= mapping.Pos2))
            {
                retVal += ImportBase.ProcessFunction(Utilities.Substring(line, (int)mapping.Pos2 - 1, (int)mapping.Len2), mapping.Func2);
            }
            if (mapping.Pos3 > 0 && (mapping.Len3 > 0 && line.Length >= mapping.Pos3))
            {
                retVal += ImportBase.ProcessFunction(Utilities.Substring(line, (int)mapping.Pos3 - 1, (int)mapping.Len3), mapping.Func3);
            }
            return retVal;
        }

        /// <summary>
        /// Caught in ConvertToDictionaryRecords, which then skips the record being built.
        /// </summary>
        private class DoNotImportException : Exception
        {
            public DoNotImportException() : base()
            {
            }
        }
    }
}
