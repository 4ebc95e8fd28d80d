// Replacement of iTextSharp 5 written for this project (only the members the PDF importers call);
// text extraction is handed on to PdfPig. This file: iTextSharp.text.Rectangle and BaseColor.
namespace iTextSharp.text
{
    /// <summary>
    /// A rectangle in PDF points, origin bottom-left, y growing upward: Left = llx, Bottom = lly,
    /// Right = urx, Top = ury, stored as given (not normalised).
    /// </summary>
    public class Rectangle
    {
        /// <summary>Border flag: all four sides.</summary>
        public const int BOX = 15;

        public Rectangle(float llx, float lly, float urx, float ury)
        {
            Left = llx;
            Bottom = lly;
            Right = urx;
            Top = ury;
        }

        public float Left { get; set; }
        public float Bottom { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }

        // Border settings are kept only for the debug stamping, which draws nothing here.
        public BaseColor BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public int Border { get; set; }
    }

    /// <summary>An RGB colour; only the two colours the debug stamping uses are named.</summary>
    public class BaseColor
    {
        public static readonly BaseColor RED = new BaseColor(255, 0, 0);
        public static readonly BaseColor GREEN = new BaseColor(0, 255, 0);

        public BaseColor(int red, int green, int blue)
        {
            R = red;
            G = green;
            B = blue;
        }

        public int R { get; }
        public int G { get; }
        public int B { get; }
    }
}
