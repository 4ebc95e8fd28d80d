// Replacement of iTextSharp 5 written for this project (only the members the PDF importers call);
// text extraction is handed on to PdfPig. This file: PdfReader, PdfStamper, PdfContentByte.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf.parser;
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    /// <summary>Reads a PDF file (wholly into memory, so the file is not held open). Pages count from 1.</summary>
    public class PdfReader : IDisposable
    {
        private PdfDocument document;
        private int cachedPage;
        private IReadOnlyList<TextGlyph> cachedGlyphs;

        public PdfReader(string filename)
        {
            Bytes = File.ReadAllBytes(filename);
            document = PdfDocument.Open(Bytes);
        }

        /// <summary>The file as read, for PdfStamper.</summary>
        internal byte[] Bytes { get; }

        public int NumberOfPages => Document.NumberOfPages;

        /// <summary>The page's media box, unrotated, in points.</summary>
        public Rectangle GetPageSize(int index)
        {
            var box = Document.GetPage(index).MediaBox.Bounds;
            return new Rectangle((float)box.Left, (float)box.Bottom, (float)box.Right, (float)box.Top);
        }

        /// <summary>
        /// The page's letters. The importers extract the same page once per box, so the last page
        /// read is kept.
        /// </summary>
        internal IReadOnlyList<TextGlyph> GetGlyphs(int pageNumber)
        {
            if (cachedGlyphs == null || cachedPage != pageNumber)
            {
                cachedGlyphs = Document.GetPage(pageNumber).Letters.Select(TextGlyph.From).ToList();
                cachedPage = pageNumber;
            }
            return cachedGlyphs;
        }

        private PdfDocument Document => document ?? throw new ObjectDisposedException(nameof(PdfReader));

        public void Close()
        {
            document?.Dispose();
            document = null;
            cachedGlyphs = null;
        }

        public void Dispose() => Close();
    }

    /// <summary>
    /// Stands in for the stamper the importers use only to outline the boxes they read when
    /// debugging. Nothing is drawn: on Close the original PDF bytes are copied unchanged to the
    /// output stream, which is then closed. Debug stamping never affected the extracted text, so
    /// results are the same; only the debug PDF lacks the red/green outlines.
    /// </summary>
    public class PdfStamper : IDisposable
    {
        private readonly PdfReader reader;
        private Stream output;

        public PdfStamper(PdfReader reader, Stream os)
        {
            this.reader = reader ?? throw new ArgumentNullException(nameof(reader));
            output = os ?? throw new ArgumentNullException(nameof(os));
        }

        public PdfContentByte GetOverContent(int pageNum)
        {
            if (pageNum < 1 || pageNum > reader.NumberOfPages)
            {
                throw new ArgumentOutOfRangeException(nameof(pageNum));
            }
            return new PdfContentByte();
        }

        public void Close()
        {
            if (output == null)
            {
                return;
            }
            output.Write(reader.Bytes, 0, reader.Bytes.Length);
            output.Flush();
            output.Dispose();
            output = null;
        }

        public void Dispose() => Close();
    }

    /// <summary>Page content for the debug outlines; drawing is ignored (see PdfStamper).</summary>
    public class PdfContentByte
    {
        public void Rectangle(Rectangle rectangle)
        {
        }
    }
}
