// A plain stand-in for Microsoft.ReportViewer.WinForms, written for this project (no real report layout
// rendering): writes the lines LocalReport collects as a plain-text PDF (PdfPig, standard Courier font)
// or a one-sheet xlsx.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Pdf and Xlsx take the same Line list. Pdf joins a heading's cells with spaces and sets it in
    /// 11-point bold Courier; other lines get 8-point regular Courier. Every line is wrapped at a
    /// fixed character count: (612 − 72) / (0.6 × 8) gives 112 characters per 8-point line and 81
    /// per heading line. Xlsx writes five XML parts into a zip, making a one-sheet workbook whose
    /// cells are all inline strings.
    /// </summary>
    internal static class PlainDocument
    {
        /// <summary>One line of output: a heading, or cells (parameter text, field names, one data row).</summary>
        internal sealed class Line
        {
            public Line(bool heading, params string[] cells) { Heading = heading; Cells = cells; }
            public bool Heading { get; }
            public string[] Cells { get; }
        }

        private const double PageWidth = 612, PageHeight = 792, Margin = 36;

        /// <summary>US Letter pages; cells joined by " | "; long lines wrapped; a new page when one is full.</summary>
        public static byte[] Pdf(string title, List<Line> lines)
        {
            var builder = new PdfDocumentBuilder();
            builder.DocumentInformation.Title = Clean(title, true);
            var font = builder.AddStandard14Font(Standard14Font.Courier);
            var bold = builder.AddStandard14Font(Standard14Font.CourierBold);
            PdfPageBuilder page = null;
            double y = 0;
            foreach (var line in lines)
            {
                double size = line.Heading ? 11 : 8;
                var text = Clean(string.Join(line.Heading ? " " : " | ", line.Cells), true);
                int perLine = (int)((PageWidth - 2 * Margin) / (0.6 * size)); // Courier is 600/1000 em wide
                for (int start = 0; start == 0 || start < text.Length; start += perLine)
                {
                    if (page == null || y - size * 1.3 < Margin)
                    {
                        page = builder.AddPage(PageSize.Letter);
                        y = PageHeight - Margin;
                    }
                    y -= size * 1.3;
                    var piece = text.Substring(start, System.Math.Min(perLine, text.Length - start));
                    if (piece.Trim().Length > 0)
                        page.AddText(piece, size, new PdfPoint(Margin, y), line.Heading ? bold : font);
                }
            }
            if (page == null) builder.AddPage(PageSize.Letter);
            return builder.Build();
        }

        /// <summary>A minimal xlsx: one row per line, one inline-string cell per value.</summary>
        public static byte[] Xlsx(List<Line> lines)
        {
            XNamespace m = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            XNamespace r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            XNamespace pr = "http://schemas.openxmlformats.org/package/2006/relationships";
            XNamespace ct = "http://schemas.openxmlformats.org/package/2006/content-types";
            const string type = "application/vnd.openxmlformats-officedocument.spreadsheetml.";
            var parts = new Dictionary<string, XElement>
            {
                ["[Content_Types].xml"] = new XElement(ct + "Types",
                    new XElement(ct + "Default", new XAttribute("Extension", "rels"), new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
                    new XElement(ct + "Default", new XAttribute("Extension", "xml"), new XAttribute("ContentType", "application/xml")),
                    new XElement(ct + "Override", new XAttribute("PartName", "/xl/workbook.xml"), new XAttribute("ContentType", type + "sheet.main+xml")),
                    new XElement(ct + "Override", new XAttribute("PartName", "/xl/worksheets/sheet1.xml"), new XAttribute("ContentType", type + "worksheet+xml"))),
                ["_rels/.rels"] = Relationship(pr, "officeDocument", "xl/workbook.xml"),
                ["xl/_rels/workbook.xml.rels"] = Relationship(pr, "worksheet", "worksheets/sheet1.xml"),
                ["xl/workbook.xml"] = new XElement(m + "workbook", new XAttribute(XNamespace.Xmlns + "r", r.NamespaceName),
                    new XElement(m + "sheets", new XElement(m + "sheet", new XAttribute("name", "Report"), new XAttribute("sheetId", "1"), new XAttribute(r + "id", "rId1")))),
                ["xl/worksheets/sheet1.xml"] = new XElement(m + "worksheet", new XElement(m + "sheetData",
                    lines.Select(line => new XElement(m + "row", line.Cells.Select(cell => new XElement(m + "c", new XAttribute("t", "inlineStr"),
                        new XElement(m + "is", new XElement(m + "t", Clean(cell, false)))))))))
            };
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    foreach (var part in parts)
                        using (var stream = zip.CreateEntry(part.Key).Open())
                            new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), part.Value).Save(stream);
                return ms.ToArray();
            }
        }

        private static XElement Relationship(XNamespace pr, string kind, string target) =>
            new XElement(pr + "Relationships", new XElement(pr + "Relationship", new XAttribute("Id", "rId1"),
                new XAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/" + kind), new XAttribute("Target", target)));

        /// <summary>Line breaks and tabs become spaces; for the PDF's standard font, accents are dropped and other non-ASCII becomes '?'.</summary>
        private static string Clean(string text, bool ascii)
        {
            var sb = new StringBuilder();
            foreach (var c in (text ?? "").Normalize(ascii ? NormalizationForm.FormD : NormalizationForm.FormC))
            {
                if (c < ' ') sb.Append(' ');
                else if (!ascii || c < 127) sb.Append(c);
                else if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) sb.Append('?');
            }
            return sb.ToString();
        }
    }
}
