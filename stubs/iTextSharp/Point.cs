// Replacement of iTextSharp 5 written for this project (only the members the PDF importers call);
// text extraction is handed on to PdfPig. This file: iTextSharp.awt.geom.Point, which the
// importers use only as a pair of doubles (form offsets in inches).
namespace iTextSharp.awt.geom
{
    public class Point
    {
        public double x;
        public double y;
    }
}
