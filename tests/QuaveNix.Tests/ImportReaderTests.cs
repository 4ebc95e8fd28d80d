/*
 * Tests the import side by building input files on disk and reading them back into records, along
 * with the value transforms the layouts apply. Each test first builds a DC1 layout with Layout
 * and, where it needs one, a file in the per-instance temp folder, made with Line for fixed-width
 * lines or with WriteQuickbooksOnlineW2s for a PDF. It then calls Read, which drives the
 * importer's non-public open, convert and close steps by reflection and returns one string
 * dictionary per record. The asserts check the record keys the importer produces, and those keys
 * are not always the Fld names given in the layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QuaveNix.Data;
using QuaveNix.Import;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The import readers the factory makes for a layout, run on files made here, as ImportBase
    /// runs them (open, read into records, close), and the function codes the layouts apply.
    /// </summary>
    public class ImportReaderTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each test's files apart, because xUnit creates a new
        /// instance of the class for every test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "QuaveNixImportTests-" + Guid.NewGuid().ToString("N"));

        public ImportReaderTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes every file a test wrote into the folder.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Fields are added in the order they are passed.
        /// </summary>
        internal static DC1 Layout(string fType, float? formNum, float? qualify, params DC2[] fields)
        {
            var dc1 = new DC1() { FType = fType, FormNum = formNum, Qualify = qualify };
            foreach (var field in fields)
            {
                dc1.Fields.Add(field);
            }
            return dc1;
        }

        internal static List<Dictionary<string, string>> Read(DC1 dc1, string filename)
        {
            // Create receives the filename by ref, so the value stored below is whatever the
            // factory left in it.
            var importer = ImportFactory.Create(dc1, ref filename);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // The source path goes into the private field on ImportBase, so the importer reads it
            // as though ImportBase had set it.
            typeof(ImportBase).GetField("sourceFilename", flags).SetValue(importer, filename);
            importer.GetType().GetMethod("Open", flags).Invoke(importer, null);
            try
            {
                return (List<Dictionary<string, string>>)importer.GetType().GetMethod("ConvertToDictionaryRecords", flags).Invoke(importer, null);
            }
            finally
            {
                // Close sits in the finally block so the file handle is released even when
                // conversion throws, which lets Dispose delete the folder.
                importer.GetType().GetMethod("Close", flags).Invoke(importer, null);
            }
        }

        /// <summary>Text laid at 0-based offsets of a fixed-width line.</summary>
        internal static string Line(int length, params object[] offsetsAndTexts)
        {
            // Arguments come as offset and text pairs. For example, Line(10, 2, "AB") returns two
            // spaces, then AB, then six spaces. CopyTo throws if a text runs past the given
            // length.
            var line = new string(' ', length).ToCharArray();
            for (int i = 0; i < offsetsAndTexts.Length; i += 2)
            {
                var text = (string)offsetsAndTexts[i + 1];
                text.CopyTo(0, line, (int)offsetsAndTexts[i], text.Length);
            }
            return new string(line);
        }

        /// <summary>
        /// Each row gives a function code, a raw value and the expected result. Code 0 returns the
        /// value exactly as given, spaces included. Codes 61 and 72 map the same input to different
        /// codes, and 61 maps an all-zero amount to an empty string.
        /// </summary>
        [Theory]
        [InlineData(1, "01/31-2025", "01312025")]
        [InlineData(4, "20250131", "01312025")]
        [InlineData(11, "00000123456", "1234.56")]
        [InlineData(11, "12.5", "12.5")]
        [InlineData(13, "1", "Y")]
        [InlineData(13, "0", "N")]
        [InlineData(21, "12-3456789", "1")]
        [InlineData(21, "123-45-6789", "2")]
        [InlineData(30, "x", "Y")]
        [InlineData(35, "Portland OR 97201", "Portland")]
        [InlineData(36, "Portland OR 97201", "OR")]
        [InlineData(39, "$1,234.56", "1234.56")]
        [InlineData(41, " JOHN   Q   SMITH ", "JOHN Q SMITH")]
        [InlineData(42, "JOHN           Q              SMITH               JR  ", "SMITH JR, JOHN Q")]
        [InlineData(43, "ACME", "*ACME")]
        [InlineData(61, "00000000100", "D")]
        [InlineData(72, "00000000100", "BB")]
        [InlineData(61, "00000000000", "")]
        [InlineData(130, "41", "OR")]
        [InlineData(0, " as is ", " as is ")]
        public void FunctionCodesTransformTheValuesRead(int function, string value, string expected)
        {
            Assert.Equal(expected, ImportBase.ProcessFunction(value, function));
        }

        [Fact]
        public void DelimitedLayoutSkipsItsHeaderAndJoinsNameColumns()
        {
            // The layout names columns by 1-based position. Fld "Last" with Func1 777 produces a
            // "Name" key made from columns 2 to 5. Fld "Addr" joins columns 7 and 8 through Func2
            // and comes out under "Address".
            var dc1 = Layout("D", DC1.FormNums.Payee1099MISC, 999,
                new DC2() { Pos1 = 1, Fld = "Tin", Func1 = 20 },
                new DC2() { Pos1 = 2, Fld = "Last", Func1 = 777 },
                new DC2() { Pos1 = 6, Fld = "Rents", Func1 = 8 },
                new DC2() { Pos1 = 7, Fld = "Addr", Pos2 = 8, Func2 = 6 });
            var file = Path.Combine(folder, "payees.csv");
            File.WriteAllText(file, "TIN,LAST,FIRST,MIDDLE,SUFFIX,RENTS,ADDRESS,UNIT\r\n" +
                "123-45-6789,Smith,John,Q,Jr,\"1,200.00\",1 Main St,Apt 2\r\n");

            // Assert.Single shows that the header line did not become a record.
            var record = Assert.Single(Read(dc1, file));
            Assert.Equal("123456789", record["Tin"]);
            Assert.Equal("Smith Jr, John Q", record["Name"]);
            // The quoted "1,200.00" stays one column despite its comma, and the comma is removed
            // in the stored value.
            Assert.Equal("1200.00", record["Rents"]);
            Assert.Equal("1 Main StApt 2 ", record["Address"]);

            // A file that Export wrote for one payer: the payer rows are passed over and, under
            // "skip the first header line", the payee header too.
            File.WriteAllText(file, "\"RecordInd\",\"PayerFormat\",\"PayeeFormat\",\"Payer\"\r\n\"0\",\"1\",\"1\",\"ACME\"\r\n" +
                "\"Tin\",\"Last\"\r\n\"111-22-3333\",\"Doe\"\r\n");
            // The same layout is reused, and only the qualifier changes for the second read.
            dc1.Qualify = 1003;
            Assert.Equal("111223333", Assert.Single(Read(dc1, file))["Tin"]);
        }

        [Fact]
        public void SystemLayoutReadsW2RecordsWithTheirStateAndBox12Lines()
        {
            // Fields here are placed by position and length in 512-character lines. Box12 is read
            // with Func1 91.
            var dc1 = Layout("S", DC1.FormNums.PayeeW2, 1005,
                new DC2() { Fld_Number = 1, Fld = "Tin", Pos1 = 3, Len1 = 9 },
                new DC2() { Fld_Number = 2, Fld = "Payee", Pos1 = 12, Len1 = 54, Func1 = 42 },
                new DC2() { Fld_Number = 3, Fld = "Wages", Pos1 = 188, Len1 = 11, Func1 = 11 },
                new DC2() { Fld_Number = 4, Fld = "Box12", Pos1 = 1, Len1 = 2, Func1 = 91 });
            var file = Path.Combine(folder, "W2REPORT");
            File.WriteAllLines(file, new[]
            {
                Line(512, 0, "RA123456789"),
                Line(512, 0, "RW123456789JOHN", 26, "Q", 41, "SMITH", 61, "JR", 187, "00005000000", 286, "00000150000"),
                Line(512, 0, "RO", 22, "00000002500"),
                Line(512, 0, "RS41", 275, "00005000000", 286, "00000200000"),
                Line(512, 0, "RW987654321ANN", 41, "LEE", 187, "00000100000"),
                Line(512, 0, "RT0000002"),
            });

            // Each RW line starts a record. The RO and RS lines after it add to that record. RA
            // and RT lines produce no record of their own, as the count of two shows.
            var records = Read(dc1, file);

            Assert.Equal(2, records.Count);
            Assert.Equal("123456789", records[0]["Tin"]);
            Assert.Equal("SMITH JR, JOHN Q", records[0]["Name"]);
            Assert.Equal("50000.00", records[0]["Wages"]);
            // The first box 12 pair ("D", 1500.00) comes from the RW line at offset 286, and the
            // second ("A", 25.00) from the RO line. Implied-decimal amounts gain two places.
            Assert.Equal(new[] { "D", "A" }, new[] { records[0]["BoxCode1"], records[0]["BoxCode2"] });
            Assert.Equal(new[] { "1500.00", "25.00" }, new[] { records[0]["BoxAmt1"], records[0]["BoxAmt2"] });
            Assert.Equal(new[] { "OR", "50000.00", "2000.00" }, new[] { records[0]["St1"], records[0]["StWage1"], records[0]["StTax1"] });
            Assert.Equal("LEE, ANN", records[1]["Name"]);
            // The second RW has no RS line after it, so its record has no state keys at all.
            Assert.False(records[1].ContainsKey("St1"));
        }

        /// <summary>
        /// A page of QuickBooks Online W-2s (four to a page) with the given forms, each a map of
        /// the reader's box rectangles (left, top in inches from the first form) to the text.
        /// </summary>
        internal static void WriteQuickbooksOnlineW2s(string filename, params Dictionary<(double left, double top), string>[] forms)
        {
            // The page is 612 by 792 points, that is letter size at 72 points per inch. PDF y
            // values rise from the bottom, so tops measured in inches are subtracted from 792.
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            var page = builder.AddPage(612, 792);
            for (int form = 0; form < forms.Length; form++)
            {
                // This gives vertical offsets for up to four forms, so more than four forms would
                // index past the array.
                var offsetY = new[] { 0.0, 2.7, 5.47, 8.18 }[form];
                foreach (var box in forms[form])
                {
                    var lines = box.Value.Split('\n');
                    for (int line = 0; line < lines.Length; line++)
                    {
                        // 0.25 inch margin, then a little inside the box; baselines 0.07 inch below
                        // the box's top, then one line (9 points) apart.
                        var x = (box.Key.left + 0.25 + 0.02) * 72;
                        // Example: the TIN box (4.1, 2.08) on the first form gives x = (4.1 +
                        // 0.27) * 72 = 314.64 and y = 792 - 2.15 * 72 = 637.2. A second line in
                        // the same box would sit 9 points lower.
                        var y = 792 - (box.Key.top + offsetY + 0.07) * 72 - line * 9;
                        page.AddText(lines[line], 7, new PdfPoint(x, y), font);
                    }
                }
            }
            File.WriteAllBytes(filename, builder.Build());
        }

        internal static Dictionary<(double, double), string> QuickbooksOnlineW2(string tin, string nameAndAddress, string wages, string box12a, string state)
        {
            // The account "E100" and the federal tax "512.00" are fixed. Wages are written twice,
            // in the wages box and again in the state wages box beside the state entry.
            return new Dictionary<(double, double), string>
            {
                [(4.1, 2.08)] = tin,
                [(0.05, 1.50)] = nameAndAddress,
                [(1.6, 1.30)] = "E100",
                [(5.6, 0.31)] = wages,
                [(6.9, 0.31)] = "512.00",
                [(4.1, 0.31)] = box12a,
                [(0.05, 2.30)] = state,
                [(1.6, 2.30)] = wages,
            };
        }

        [Fact]
        public void QuickbooksOnlineW2PdfIsReadFormByForm()
        {
            var file = Path.Combine(folder, "w2s.pdf");
            var second = QuickbooksOnlineW2("987-65-4321", "ANN LEE\nPO BOX 9\nSTE 4\nSALEM OR 97301", "1000.00", "", "OR 123456789");
            // box 14: a transit code with no amount beside it
            second[(5.4, 1.71)] = "OR STT W";
            WriteQuickbooksOnlineW2s(file,
                QuickbooksOnlineW2("123-45-6789", "JOHN SMITH\n1 MAIN ST\nPORTLAND OR 97201", "4321.00", "DD 250.00", "OR 123456789"),
                second);
            // Only FDescription identifies this layout. It sets no FType, qualifier or fields.
            var dc1 = Layout(null, DC1.FormNums.PayeeW2, null);
            dc1.FDescription = "QuickBooks Online W-2s (PDF)";

            var records = Read(dc1, file);

            Assert.Equal(2, records.Count);
            var first = records[0];
            // The name and address box is split line by line. Its last line is broken into city,
            // state and zip.
            Assert.Equal(new[] { "123-45-6789", "JOHN SMITH", "1 MAIN ST", "PORTLAND", "OR", "97201", "E100" },
                new[] { first["Tin"], first["Name"], first["Address"], first["City"], first["State"], first["Zip"], first["Account"] });
            Assert.Equal(new[] { "4321.00", "512.00", "DD", "250.00", "OR", "4321.00" },
                new[] { first["Wages"], first["FedTax"], first["BoxCode1"], first["BoxAmt1"], first["St1"], first["StWage1"] });
            // A four-line block puts the two middle lines into Address and Address2.
            Assert.Equal(new[] { "PO BOX 9", "STE 4", "SALEM" }, new[] { records[1]["Address"], records[1]["Address2"], records[1]["City"] });
            // An empty box 12a produces no BoxCode1 key.
            Assert.False(records[1].ContainsKey("BoxCode1"));
            // The box 14 code without an amount still produces an OtherCode1 key, with an empty
            // value.
            Assert.Equal("", records[1]["OtherCode1"]);
        }
    }
}
