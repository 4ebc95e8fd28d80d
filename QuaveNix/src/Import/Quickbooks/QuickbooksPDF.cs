/*
 * Reads payee form fields out of PDF pages by region. Open creates the reader; a subclass's loop
 * then sets pageNumber, pageSize, marginLeft, formNumber and stamper before each GetValue call,
 * which uses all of them to place and read a box.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

using QuaveNix.Data;

namespace QuaveNix.Import.Quickbooks
{
	public abstract class QuickbooksPDF : ImportBase
	{
		/// <summary>
		/// Field positions are in inches; multiplying by this gives PDF points.
		/// </summary>
		protected const int DPI = 72;

		protected PdfReader reader;
		protected PdfStamper stamper;
		protected int pageNumber;
		protected iTextSharp.text.Rectangle pageSize;
		protected int formNumber;
		protected float marginLeft;
		protected iTextSharp.awt.geom.Point[] payeeOffsets;

		private bool debug;
		public  bool Debug
		{
			get
			{
				return debug;
			}
			set
			{
				if (debug == value)
				{
					return;
				}
				debug = value;
				OnPropertyChanged(nameof(Debug));
			}
		}

		/// <summary>
		/// If a subclass changes this, payeeOffsets needs at least this many entries, because
		/// GetValue indexes it by formNumber - 1.
		/// </summary>
		protected int payeesPerPage = 2;

		public QuickbooksPDF(DC1 dc1) : base(dc1)
		{
			payeeOffsets = new iTextSharp.awt.geom.Point[] {
					new iTextSharp.awt.geom.Point() { x = 0.0, y = 0.0 },
					new iTextSharp.awt.geom.Point() { x = 0.0, y = 5.5 }
			};
		}

		/// <summary>
		/// With Debug on, the marked-up copy goes to a fixed file; otherwise it is written to
		/// memory and dropped.
		/// </summary>
		protected Stream GetDebugStream()
		{
			return Debug ? new FileStream(@"c:\temp\debug.pdf", FileMode.Create) : new MemoryStream();
		}

		protected override void Open()
		{
			base.Open();
			reader = new PdfReader(sourceFilename);
		}

		protected override void Close()
		{
			reader?.Close();
			base.Close();
		}

		/// <summary>
		/// Counts every form slot, so blank forms on the last page make this an overestimate.
		/// </summary>
		protected override int GetEstimatedNumberOfPayees()
		{
			return reader.NumberOfPages * payeesPerPage;
		}

		/// <summary>
		/// Inch units with y measured downward from the page top, unlike PDF coordinates.
		/// </summary>
		protected struct Rectangle
		{
			private float x;
			private float y;
			private float width;
			private float height;

			public Rectangle(float x, float y, float width, float height)
			{
				this.x = x;
				this.y = y;
				this.width = width;
				this.height = height;
			}

			public float Left { get { return x; } }
			public float Right { get { return x + width; } }
			public float Top { get { return y; } }
			public float Bottom { get { return y + height; } }
		}

		/*
		 * Returns the text of the rectangle, shifted by the left margin and the offset of the current form.
		 */

		protected string GetValue(Rectangle rectangle)
		{
			var offsetx = (float)payeeOffsets[formNumber - 1].x * DPI;
			var offsety = (float)payeeOffsets[formNumber - 1].y * DPI;
			// Flips y because PDF y grows upward. Example: form 2 (offset y 2.7), box at y 2.08
			// with height 0.11 gives lower edge Top - 352.08 and upper edge Top - 344.16.
			var rect = new iTextSharp.text.Rectangle(
				(rectangle.Left + marginLeft) * DPI + offsetx,
				pageSize.Top - rectangle.Bottom * DPI - offsety,
				(rectangle.Right + marginLeft) * DPI + offsetx,
				pageSize.Top - rectangle.Top * DPI - offsety);
			RenderFilter[] renderFilters = { new RegionTextRenderFilter(rect) };
			var strategy = new FilteredTextRenderListener(new LocationTextExtractionStrategy(), renderFilters);
			var value = PdfTextExtractor.GetTextFromPage(this.reader, pageNumber, strategy);

			// Needs an open stamper; outlines empty regions red and filled ones green.
			if (Debug)
			{
				var cb = stamper.GetOverContent(pageNumber);
				if (string.IsNullOrEmpty(value))
				{
					rect.BorderColor = BaseColor.RED;
				}
				else
				{
					rect.BorderColor = BaseColor.GREEN;
				}
				rect.BorderWidth = 1;
				rect.Border = iTextSharp.text.Rectangle.BOX;
				cb.Rectangle(rect);
			}
			return value;
		}


	}
}
