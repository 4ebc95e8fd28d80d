// Replacement of iTextSharp 5 written for this project (only the members the PDF importers call);
// text extraction is handed on to PdfPig. This file: the text extraction of a region of a page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UglyToad.PdfPig.Content;

namespace iTextSharp.text.pdf.parser
{
    /// <summary>One letter of a page as PdfPig reads it: baseline from X0 to X1 at height Y, in points.</summary>
    internal struct TextGlyph
    {
        public string Text;
        public double X0, X1, Y, Size;

        public static TextGlyph From(Letter letter)
        {
            var size = letter.PointSize > 0 ? letter.PointSize : letter.FontSize;
            return new TextGlyph
            {
                Text = letter.Value ?? string.Empty,
                X0 = Math.Min(letter.StartBaseLine.X, letter.EndBaseLine.X),
                X1 = Math.Max(letter.StartBaseLine.X, letter.EndBaseLine.X),
                Y = letter.StartBaseLine.Y,
                Size = size > 0 ? size : 10,
            };
        }
    }

    /// <summary>Receives the letters of a page, in the order PdfPig gives them.</summary>
    internal interface IGlyphListener
    {
        void RenderGlyph(TextGlyph glyph);
    }

    public interface ITextExtractionStrategy
    {
        string GetResultantText();
    }

    /// <summary>Decides whether a letter is passed on.</summary>
    public abstract class RenderFilter
    {
        internal abstract bool Allows(TextGlyph glyph);
    }

    /// <summary>
    /// Passes the letters whose position (the middle of the letter's baseline) lies inside the
    /// rectangle, edges included. The rectangle's corners may be given in either order.
    /// </summary>
    public class RegionTextRenderFilter : RenderFilter
    {
        private readonly double left, right, bottom, top;

        public RegionTextRenderFilter(Rectangle filterRect)
        {
            left = Math.Min(filterRect.Left, filterRect.Right);
            right = Math.Max(filterRect.Left, filterRect.Right);
            bottom = Math.Min(filterRect.Bottom, filterRect.Top);
            top = Math.Max(filterRect.Bottom, filterRect.Top);
        }

        internal override bool Allows(TextGlyph glyph)
        {
            var x = (glyph.X0 + glyph.X1) / 2;
            return x >= left && x <= right && glyph.Y >= bottom && glyph.Y <= top;
        }
    }

    /// <summary>Passes on to the strategy only the letters that every filter allows.</summary>
    public class FilteredTextRenderListener : ITextExtractionStrategy, IGlyphListener
    {
        private readonly ITextExtractionStrategy deleg;
        private readonly RenderFilter[] filters;

        public FilteredTextRenderListener(ITextExtractionStrategy deleg, params RenderFilter[] filters)
        {
            this.deleg = deleg ?? throw new ArgumentNullException(nameof(deleg));
            this.filters = filters ?? new RenderFilter[0];
        }

        void IGlyphListener.RenderGlyph(TextGlyph glyph)
        {
            if (filters.All(f => f.Allows(glyph)))
            {
                PdfTextExtractor.Listener(deleg).RenderGlyph(glyph);
            }
        }

        public string GetResultantText() => deleg.GetResultantText();
    }

    /// <summary>
    /// Lays the letters out by position: lines from top to bottom (letters whose baselines are
    /// within about a third of the font size share a line), each line left to right, a space where
    /// the gap between two letters is wider than half a space (taken as a quarter of the font size)
    /// or where the PDF draws a space there. Lines are joined with '\n'; blank lines are dropped,
    /// so a region without text gives "". Horizontal text only.
    /// </summary>
    public class LocationTextExtractionStrategy : ITextExtractionStrategy, IGlyphListener
    {
        private readonly List<TextGlyph> glyphs = new List<TextGlyph>();

        void IGlyphListener.RenderGlyph(TextGlyph glyph) => glyphs.Add(glyph);

        public string GetResultantText()
        {
            var lines = new List<List<TextGlyph>>();
            double lineY = 0;
            foreach (var glyph in glyphs.OrderByDescending(g => g.Y).ThenBy(g => g.X0))
            {
                if (lines.Count == 0 || lineY - glyph.Y > Math.Max(1.0, glyph.Size / 3))
                {
                    lines.Add(new List<TextGlyph>());
                    lineY = glyph.Y;
                }
                lines[lines.Count - 1].Add(glyph);
            }

            var text = new List<string>();
            foreach (var line in lines)
            {
                var sb = new StringBuilder();
                var space = false;
                double lastX1 = 0;
                foreach (var glyph in line.OrderBy(g => g.X0))
                {
                    if (string.IsNullOrWhiteSpace(glyph.Text))
                    {
                        space = true;
                        continue;
                    }
                    if (sb.Length > 0 && (space || glyph.X0 - lastX1 > glyph.Size / 8))
                    {
                        sb.Append(' ');
                    }
                    sb.Append(glyph.Text);
                    space = false;
                    lastX1 = glyph.X1;
                }
                if (sb.Length > 0)
                {
                    text.Add(sb.ToString());
                }
            }
            return string.Join("\n", text);
        }
    }

    public static class PdfTextExtractor
    {
        /// <summary>Extracts the text of a page (numbered from 1) through the given strategy.</summary>
        public static string GetTextFromPage(PdfReader reader, int pageNumber, ITextExtractionStrategy strategy)
        {
            var listener = Listener(strategy);
            foreach (var glyph in reader.GetGlyphs(pageNumber))
            {
                listener.RenderGlyph(glyph);
            }
            return strategy.GetResultantText();
        }

        internal static IGlyphListener Listener(ITextExtractionStrategy strategy) =>
            strategy as IGlyphListener
            ?? throw new NotSupportedException("Only the strategies of this library can be used: " + strategy?.GetType());
    }
}
