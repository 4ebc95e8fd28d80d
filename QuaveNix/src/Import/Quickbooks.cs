/*
 * Extracts fields from a PDF in which each page carries up to two forms, one in the top half and
 * one in the bottom half, and writes one CSV row per filled form. ConvertW2PdfToCsv writes a fixed
 * header, then loops over pages and the two half-page positions, reading each field's text from a
 * fixed rectangle through GetValue. GetValue reads the shared fields reader, stamper, pageNumber,
 * pageSize and formNumber, which only that loop sets, so it must not be called outside it. A form
 * yields a row only when its TIN box or any of its three name boxes has text. When Debug is set,
 * every sampled region is outlined on a copy saved beside the input as "-debug.pdf"; otherwise
 * that copy is deleted at the end.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

namespace QuaveNix.Import
{
	/// <summary>
	/// Exposed to COM under this ProgId and Guid; a caller sets Debug, if wanted, and then calls
	/// ConvertW2PdfToCsv with the PDF path.
	/// </summary>
	[ComVisible(true)]
	[ProgId("QuaveNix.Import.Quickbooks")]
	[Guid("B09F4A06-4BA1-4A0A-83E7-1461508D637C")]
	public class Quickbooks
	{
		/// <summary>
		/// PDF user-space units per inch; box coordinates below are in inches and are multiplied by
		/// this in GetValue.
		/// </summary>
		const int DPI = 72;
		/// <summary>
		/// Standard box height of 0.1 inch, which is 7.2 points.
		/// </summary>
		const float lineHeight = 0.1f;
		/// <summary>
		/// The lineNy constants are distances in inches from the top of a form to the top of a row
		/// of boxes.
		/// </summary>
		const float line1y = 0.7f;
		const float line3y = 1.03f;
		const float line5y = 1.36f;
		const float line7y = 1.68f;
		const float line9y = 2.02f;
		const float line11y = 2.36f;
		const float line13y = 2.7f;
		const float line14y = 2.9f;
		const float line15y = 3.02f;
		const float line17y = 3.35f;
		const float line18y = 3.51f;
		const float line19y = 3.68f;
		const float line20y = 3.85f;
		const float line22y = 4.2f;
		const float line23y = 4.55f;
		/// <summary>
		/// Shared state set by ConvertW2PdfToCsv before each GetValue call: the source PDF, the
		/// debug copy, the current page and its size, and which half of the page is being read.
		/// </summary>
		PdfReader reader;
		PdfStamper stamper;
		int pageNumber;
		iTextSharp.text.Rectangle pageSize;
		/// <summary>
		/// 1 means the top half of the page; 2 means the bottom half, which GetValue shifts down by
		/// 396 points.
		/// </summary>
		int formNumber;

		/// <summary>
		/// Each box is the nested Rectangle struct as (left, top, width, height) in inches from the
		/// form's top-left corner; for example, BoxA spans 2.2 to 3.3 inches across, which is 158.4
		/// to 237.6 points.
		/// </summary>
		Rectangle BoxA = new Rectangle(2.2f, line1y, 1.1f, lineHeight);
		Rectangle BoxB = new Rectangle(0.5f, line3y, 1.1f, lineHeight);
		Rectangle BoxD = new Rectangle(0.5f, line11y, 3.7f, lineHeight);
		Rectangle BoxE1 = new Rectangle(0.5f, line13y, 1.5f, lineHeight);
		Rectangle BoxE2 = new Rectangle(2.3f, line13y, 1.1f, lineHeight);
		Rectangle BoxE3 = new Rectangle(4f, line13y, 0.25f, lineHeight);
		/// <summary>
		/// Taller than the other boxes (0.9 inch) so that several address lines fall inside it.
		/// </summary>
		Rectangle BoxF = new Rectangle(0.5f, line14y, 3.5f, 0.9f);
		Rectangle Box1 = new Rectangle(4.8f, line3y, 1.3f, lineHeight);
		Rectangle Box2 = new Rectangle(6.5f, line3y, 1.3f, lineHeight);
		Rectangle Box3 = new Rectangle(4.8f, line5y, 1.3f, lineHeight);
		Rectangle Box4 = new Rectangle(6.5f, line5y, 1.3f, lineHeight);
		Rectangle Box5 = new Rectangle(4.8f, line7y, 1.3f, lineHeight);
		Rectangle Box6 = new Rectangle(6.5f, line7y, 1.3f, lineHeight);
		Rectangle Box7 = new Rectangle(4.8f, line9y, 1.3f, lineHeight);
		Rectangle Box8 = new Rectangle(6.5f, line9y, 1.3f, lineHeight);
		Rectangle Box10 = new Rectangle(6.5f, line11y, 1.3f, lineHeight);
		Rectangle Box11 = new Rectangle(4.8f, line13y, 1.3f, lineHeight);
		Rectangle Box12a = new Rectangle(6.15f, line13y, 1.6f, lineHeight);
		Rectangle Box12b = new Rectangle(6.15f, line15y, 1.6f, lineHeight);
		Rectangle Box12c = new Rectangle(6.15f, line17y, 1.6f, lineHeight);
		Rectangle Box12d = new Rectangle(6.15f, line19y, 1.6f, lineHeight);
		Rectangle Box13a = new Rectangle(4.5f, line15y + 0.05f, 0.3f, lineHeight);
		Rectangle Box13b = new Rectangle(4.9f, line15y + 0.05f, 0.3f, lineHeight);
		Rectangle Box13c = new Rectangle(5.4f, line15y + 0.05f, 0.3f, lineHeight);
		Rectangle Box14a1 = new Rectangle(4.4f, line17y, 0.5f, lineHeight);
		Rectangle Box14b1 = new Rectangle(5.5f, line17y, 0.5f, lineHeight);
		Rectangle Box14a2 = new Rectangle(4.4f, line18y, 0.5f, lineHeight);
		Rectangle Box14b2 = new Rectangle(5.5f, line18y, 0.5f, lineHeight);
		Rectangle Box14a3 = new Rectangle(4.4f, line19y, 0.5f, lineHeight);
		Rectangle Box14b3 = new Rectangle(5.5f, line19y, 0.5f, lineHeight);
		Rectangle Box14a4 = new Rectangle(4.4f, line20y, 0.5f, lineHeight);
		Rectangle Box14b4 = new Rectangle(5.5f, line20y, 0.5f, lineHeight);
		Rectangle Box15a = new Rectangle(0.3f, line22y, 0.5f, lineHeight);
		Rectangle Box15b = new Rectangle(0.3f, line23y, 0.5f, lineHeight);
		Rectangle Box16a = new Rectangle(2.5f, line22y, 1f, lineHeight);
		Rectangle Box16b = new Rectangle(2.5f, line23y, 1f, lineHeight);
		Rectangle Box17a = new Rectangle(3.85f, line22y, 0.85f, lineHeight);
		Rectangle Box17b = new Rectangle(3.85f, line23y, 0.85f, lineHeight);
		Rectangle Box18a = new Rectangle(5f, line22y, 0.85f, lineHeight);
		Rectangle Box18b = new Rectangle(5f, line23y, 0.85f, lineHeight);
		Rectangle Box19a = new Rectangle(6f, line22y, 0.85f, lineHeight);
		Rectangle Box19b = new Rectangle(6f, line23y, 0.85f, lineHeight);
		Rectangle Box20a = new Rectangle(7.2f, line22y, 0.6f, lineHeight);
		Rectangle Box20b = new Rectangle(7.2f, line23y, 0.6f, lineHeight);

		/// <summary>
		/// Converts an inch box to a PDF region in points, flipping the y axis because PDF space
		/// grows upward from the bottom. Example on a 792-point page, BoxA on form 1: lower y = 792
		/// - 0.8*72 = 734.4 and upper y = 792 - 0.7*72 = 741.6. On form 2 both are a further 396
		/// lower, giving 338.4 to 345.6.
		/// </summary>
		private string GetValue(Rectangle rectangle)
		{
			// 396 points is half of a 792-point page, so the second form is read with the same
			// boxes.
			float offset = formNumber == 1 ? 0 : 396; // 5.5 inches
			var region = new iTextSharp.text.Rectangle(rectangle.Left * DPI, pageSize.Top - rectangle.Bottom * DPI - offset, rectangle.Right * DPI, pageSize.Top - rectangle.Top * DPI - offset);
			// Only text chunks inside the region pass the filter; the location strategy orders
			// them by position, so multi-line boxes come back as newline-separated lines.
			var filters = new RenderFilter[] { new RegionTextRenderFilter(region) };
			var strategy = new FilteredTextRenderListener(new LocationTextExtractionStrategy(), filters);
			string value = PdfTextExtractor.GetTextFromPage(reader, pageNumber, strategy);

			// Debug
			if (Debug)
			{
				// Draws on the over-content of the stamped copy, so outlines appear above the page
				// text: red where the region returned nothing, green where it found text.
				PdfContentByte content = stamper.GetOverContent(pageNumber);
				if (String.IsNullOrEmpty(value))
				{
					region.BorderColor = BaseColor.RED;
				}
				else
				{
					region.BorderColor = BaseColor.GREEN;
				}
				region.BorderWidth = 1;
				region.Border = iTextSharp.text.Rectangle.BOX;
				content.Rectangle(region);
			}
			return value;
		}

		/// <summary>
		/// Doubles embedded quotes so that a value wrapped in quotes stays one CSV field; it
		/// expects a non-null string, since Replace on null throws.
		/// </summary>
		private string FormatValue(string value)
		{
			return value.Replace("\"", "\"\"");
		}

		/// <summary>
		/// When true, region outlines are drawn and the "-debug.pdf" copy is kept.
		/// </summary>
		public bool Debug { get; set; }

		/// <summary>
		/// The output path is the input path with a .csv extension, and any existing file there is
		/// deleted first. Returns true whenever it finishes without an exception.
		/// </summary>
		public bool ConvertW2PdfToCsv(string filename)
		{
			string output = Path.ChangeExtension(filename, "csv");
			if (File.Exists(output))
			{
				File.Delete(output);
			}
			using (StreamWriter fs = new StreamWriter(output))
			{
				// Column order here must match the order of the writes inside the loop; moving
				// either one shifts every later column.
				fs.Write("\"Tin\",\"TinType\",\"Corrected\",\"Payee\",\"Payee2\",\"Addr\",\"Addr2\",\"City\",\"State\",\"Zip\",\"Account\",\"Stat\",\"Deceased\",\"LegRep\",\"EMP942\",\"PPlan\",\"DefComp\",\"AllocTip\",");
				fs.Write("\"FedTax\",\"Wages\",\"SSTax\",\"SSWage\",\"SSTip\",\"MediWage\",\"MediTax\",\"NQP457\",\"NQPNon457\",\"DCB\",\"Fringe\",\"BoxCode1\",\"BoxAmt1\",\"BoxCode2\",\"BoxAmt2\",\"BoxCode3\",\"BoxAmt3\",");
				fs.Write("\"BoxCode4\",\"BoxAmt4\",\"OtherCode1\",\"OtherAmt1\",\"OtherCode2\",\"OtherAmt2\",\"OtherCode3\",\"OtherAmt3\",\"St1\",\"StWage1\",\"StTax1\",\"St2\",\"StWage2\",\"StTax2\",\"Loc1\",\"LocWage1\",");
				fs.Write("\"LocTax1\",\"Loc2\",\"LocWage2\",\"LocTax2\",\"SickPay\",\"OtherCode4\",\"OtherAmt4\"");
				fs.Write(Environment.NewLine);

				using (var pdfReader = new PdfReader(filename))
				{
					// Stored in the field so that GetValue reads from the same open document.
					reader = pdfReader;
					string debugFilename = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "-debug.pdf");
					// The stamped debug copy is written through this stream and completed when the
					// stamper is disposed.
					using (FileStream stream = new FileStream(debugFilename, FileMode.OpenOrCreate))
					{
						using (var pdfStamper = new PdfStamper(reader, stream))
						{
							stamper = pdfStamper;

							// The loop uses the pageNumber field itself, so GetValue always
							// samples the current page.
							for (pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
							{
								pageSize = reader.GetPageSize(pageNumber);
								// Two forms per page, top then bottom.
								for (formNumber = 1; formNumber <= 2; formNumber++)
								{
									string Tin = GetValue(BoxA);
									string CompanyName = GetValue(BoxE1);
									string CompanyName2 = GetValue(BoxE2);
									string CompanyName3 = GetValue(BoxE3);
									// Skips blank halves, such as an empty bottom form on the last
									// page.
									if (!String.IsNullOrEmpty(Tin) || !String.IsNullOrEmpty(CompanyName) || !String.IsNullOrEmpty(CompanyName2) || !String.IsNullOrEmpty(CompanyName3))
									{
										fs.Write("\"" + this.FormatValue(Tin) + "\",");
										// TinType is "2" when a hyphen is at index 3, as in
										// "123-45-6789"; "12-3456789" has its hyphen at index 2,
										// and a TIN without a hyphen gives -1, so both of these
										// yield "1".
										fs.Write("\""+ (Tin.IndexOf("-") == 3 ? "2" : "1") + "\","); // TinType
										fs.Write("\"\","); // Corrected
										// E1 and E2 are joined and trimmed, then E3 is appended
										// and the whole is trimmed; for example, "ACME", "" and
										// "INC" give "ACME INC".
										fs.Write("\"" + this.FormatValue((CompanyName + " " + CompanyName2).Trim() + " " + CompanyName3).Trim() + "\","); // Payee name

										fs.Write("\"\","); // Payee name 2

										// Empty lines are dropped, so blank rows in the box do not
										// count as address lines.
										string[] addressLines = GetValue(BoxF).Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
										string address1 = string.Empty;
										if (addressLines.Length > 0)
										{
											address1 = addressLines[0].Trim();
										}
										fs.Write("\"" + this.FormatValue(address1) + "\",");

										string address2 = string.Empty;
										// A second street line is taken only when there are at
										// least three lines; with two lines, the second is the
										// city line.
										if (addressLines.Length > 2)
										{
											address2 = addressLines[1].Trim();
										}
										fs.Write("\"" + this.FormatValue(address2) + "\",");

										// City
										string city = String.Empty;
										string state = String.Empty;
										string zip = String.Empty;
										if (addressLines.Length > 1)
										{
											// The last line is parsed from the right. For
											// "SPRINGFIELD IL 62704-1234", the last word without
											// its hyphen parses as a decimal, so it becomes the
											// zip and "SPRINGFIELD IL" remains; then a space three
											// characters from the end marks a two-letter state,
											// "IL", leaving "SPRINGFIELD". A last word that is not
											// numeric leaves the zip empty, and the state check
											// runs on the whole line.
											city = addressLines[addressLines.Length - 1].Trim();
											int pos = city.LastIndexOf(' ');
											decimal dummy;
											if (pos > 0 && decimal.TryParse(city.Substring(pos + 1).Replace("-", ""), out dummy))
											{
												zip = city.Substring(pos + 1);
												city = city.Substring(0, pos).TrimEnd();
											}
											pos = city.LastIndexOf(' ');
											if (pos > 0 && pos == city.Length - 3)
											{
												state = city.Substring(pos + 1);
												city = city.Substring(0, pos).TrimEnd();
											}
										}
										fs.Write("\"" + this.FormatValue(city) + "\",");
										fs.Write("\"" + this.FormatValue(state) + "\",");
										fs.Write("\"" + this.FormatValue(zip) + "\",");

										// Fields with no box on the form are written as empty
										// quoted values so that the column count stays fixed.
										fs.Write("\"" + this.FormatValue(GetValue(BoxD)) + "\","); //Account
										fs.Write("\"" + this.FormatValue(GetValue(Box13a)) + "\","); // Stat
										fs.Write("\"\","); // Deceased
										fs.Write("\"\","); // LegRep
										fs.Write("\"\","); // EMP942
										fs.Write("\"" + this.FormatValue(GetValue(Box13b)) + "\","); // PPlan
										fs.Write("\"\","); // DefComp
										fs.Write("\"" + this.FormatValue(GetValue(Box8)) + "\","); // AllocTip
										fs.Write("\"" + this.FormatValue(GetValue(Box2)) + "\","); // FedTax
										fs.Write("\"" + this.FormatValue(GetValue(Box1)) + "\","); // Wages
										fs.Write("\"" + this.FormatValue(GetValue(Box4)) + "\","); // SSTax
										fs.Write("\"" + this.FormatValue(GetValue(Box3)) + "\","); // SSWage
										fs.Write("\"" + this.FormatValue(GetValue(Box7)) + "\","); // SSTip
										fs.Write("\"" + this.FormatValue(GetValue(Box5)) + "\","); // MediWage
										fs.Write("\"" + this.FormatValue(GetValue(Box6)) + "\","); // MediTax
										fs.Write("\"" + this.FormatValue(GetValue(Box11)) + "\","); // NQP457
										fs.Write("\"\","); // NQPNon457
										fs.Write("\"" + this.FormatValue(GetValue(Box10)) + "\","); // DCB
										fs.Write("\"\","); // Fringe

										// BoxCode1
										string box12a = GetValue(Box12a).Trim();
										string boxCode1 = string.Empty;
										string boxAmt1 = string.Empty;
										// Splits at the last space: "D 1500.00" gives code "D" and
										// amount "1500.00". Text with no space goes to the amount
										// when it parses as a decimal, otherwise to the code.
										if (!String.IsNullOrEmpty(box12a))
										{
											int pos = box12a.LastIndexOf(' ');
											if (pos > 0)
											{
												boxCode1 = box12a.Substring(0, pos);
												boxAmt1 = box12a.Substring(pos + 1);
											}
											else
											{
												decimal dummy;
												if (decimal.TryParse(box12a, out dummy))
												{
													boxAmt1 = box12a;
												}
												else
												{
													boxCode1 = box12a;
												}
											}
										}
										fs.Write("\"" + FormatValue(boxCode1) + "\",");
										fs.Write("\"" + FormatValue(boxAmt1) + "\",");
										//BoxCode2
										string box12b = GetValue(Box12b).Trim();
										string boxCode2 = string.Empty;
										string boxAmt2 = string.Empty;
										// Same split as box 12a, applied to the second box 12 row.
										if (!String.IsNullOrEmpty(box12b))
										{
											int pos = box12b.LastIndexOf(' ');
											if (pos > 0)
											{
												boxCode2 = box12b.Substring(0, pos);
												boxAmt2 = box12b.Substring(pos + 1);
											}
											else
											{
												decimal dummy;
												if (decimal.TryParse(box12b, out dummy))
												{
													boxAmt2 = box12b;
												}
												else
												{
													boxCode2 = box12b;
												}
											}
										}
										fs.Write("\"" + FormatValue(boxCode2) + "\",");
										fs.Write("\"" + FormatValue(boxAmt2) + "\",");
										// BoxCode3
										string box12c = GetValue(Box12c).Trim();
										string boxCode3 = string.Empty;
										string boxAmt3 = string.Empty;
										// Same split as box 12a, applied to the third box 12 row.
										if (!String.IsNullOrEmpty(box12c))
										{
											int pos = box12c.LastIndexOf(' ');
											if (pos > 0)
											{
												boxCode3 = box12c.Substring(0, pos);
												boxAmt3 = box12c.Substring(pos + 1);
											}
											else
											{
												decimal dummy;
												if (decimal.TryParse(box12c, out dummy))
												{
													boxAmt3 = box12c;
												}
												else
												{
													boxCode3 = box12c;
												}
											}
										}
										fs.Write("\"" + FormatValue(boxCode3) + "\",");
										fs.Write("\"" + FormatValue(boxAmt3) + "\",");
										// BoxCode4
										string box12d = GetValue(Box12d).Trim();
										string boxCode4 = string.Empty;
										string boxAmt4 = string.Empty;
										// Same split as box 12a, applied to the fourth box 12 row.
										if (!String.IsNullOrEmpty(box12d))
										{
											int pos = box12d.LastIndexOf(' ');
											if (pos > 0)
											{
												boxCode4 = box12d.Substring(0, pos);
												boxAmt4 = box12d.Substring(pos + 1);
											}
											else
											{
												decimal dummy;
												if (decimal.TryParse(box12d, out dummy))
												{
													boxAmt4 = box12d;
												}
												else
												{
													boxCode4 = box12d;
												}
											}
										}
										fs.Write("\"" + FormatValue(boxCode4) + "\",");
										fs.Write("\"" + FormatValue(boxAmt4) + "\",");

										// The first three box 14 rows are written here; the fourth
										// row goes at the end of the row to match the header.
										fs.Write("\"" + FormatValue(GetValue(Box14a1)) + "\","); // OtherCode1
										fs.Write("\"" + FormatValue(GetValue(Box14b1)) + "\","); // OtherAmt1
										fs.Write("\"" + FormatValue(GetValue(Box14a2)) + "\","); // OtherCode2
										fs.Write("\"" + FormatValue(GetValue(Box14b2)) + "\","); // OtherAmt2
										fs.Write("\"" + FormatValue(GetValue(Box14a3)) + "\","); // OtherCode3
										fs.Write("\"" + FormatValue(GetValue(Box14b3)) + "\","); // OtherAmt3

										// St1
										string St1 = GetValue(Box15a);
										// Keeps only the text before the first space, so "IL
										// 12-3456789" becomes "IL".
										var pos3 = St1.IndexOf(' ');
										if (pos3 > 0)
										{
											St1 = St1.Substring(0, pos3);
										}
										fs.Write("\"" + this.FormatValue(St1) + "\",");
										fs.Write("\"" + FormatValue(GetValue(Box16a)) + "\","); // StWage1
										fs.Write("\"" + FormatValue(GetValue(Box17a)) + "\","); // StTax1
													// St2
										string St2 = GetValue(Box15b);
										pos3 = St2.IndexOf(' ');
										if (pos3 > 0)
										{
											St2 = St2.Substring(0, pos3);
										}
										fs.Write("\"" + FormatValue(St2) + "\",");
										fs.Write("\"" + FormatValue(GetValue(Box16b)) + "\","); // StWage2
										fs.Write("\"" + FormatValue(GetValue(Box17b)) + "\","); // StTax2

										// Loc1
										fs.Write("\"" + FormatValue(GetValue(Box20a)) + "\","); // Loc1
										// Local columns are written in header order: locality name
										// from box 20, then wages from box 18 and tax from box 19.
										fs.Write("\"" + FormatValue(GetValue(Box18a)) + "\","); // LocWage1
										fs.Write("\"" + FormatValue(GetValue(Box19a)) + "\","); // LocTax1
																								// Loc2
										fs.Write("\"" + FormatValue(GetValue(Box20b)) + "\","); // Loc2
										fs.Write("\"" + FormatValue(GetValue(Box18b)) + "\","); // LocWage2
										fs.Write("\"" + FormatValue(GetValue(Box19b)) + "\","); // LocTax2
										// These trailing columns follow the header's final fields,
										// not the box order on the form.
										fs.Write("\"" + FormatValue(GetValue(Box13c)) + "\","); // SickPay
										fs.Write("\"" + FormatValue(GetValue(Box14a4)) + "\","); // OtherCode4
										fs.Write("\"" + FormatValue(GetValue(Box14b4)) + "\""); // OtherAmt4
										// Ends this form's row; each form with text produces
										// exactly one line.
										fs.Write(Environment.NewLine);
									}
								}
							}
						}
					}
					// Reached after the stamper has been disposed and the debug copy closed, so
					// the file can be deleted here.
					if (!Debug)
					{
						File.Delete(debugFilename);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Inch-based box with y growing downward, so Bottom (y + height) is larger than Top; it is
		/// separate from iTextSharp.text.Rectangle, which the class always names fully qualified.
		/// </summary>
		struct Rectangle
		{
			float x;
			float y;
			float width;
			float height;

			public Rectangle(float x, float y, float width, float height)
			{
				this.x = x;
				this.y = y;
				this.width = width;
				this.height = height;
			}

			public float Left
			{
				get
				{
					return x;
				}
			}

			public float Right
			{
				get
				{
					return x + width;
				}
			}

			public float Top
			{
				get
				{
					return y;
				}
			}

			public float Bottom
			{
				get
				{
					return y + height;
				}
			}
		}
	}
}
