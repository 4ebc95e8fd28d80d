using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using iTextSharp.text;
using iTextSharp.text.pdf.parser;
using QuaveNix.Data;

namespace QuaveNix.Import.Quickbooks
{
	// Quickbooks Online W2s, 4 to a page
	// Positions of fields are in inches from the top left of the first W-2 on the page (72 = one inch)

	public class QuickbooksOnlineW2sPDF : QuickbooksPDF
	{
		// Where field values will be found
		const float lineHeight = 0.11f;
		/// <summary>
		/// Baseline of each row of boxes, in inches from the top of the first form; used as the Top
		/// of the rectangles below.
		/// </summary>
		const float line1y = 0.31f;
		const float line2y = 0.54f;
		const float line3y = 0.77f;
		const float line4y = 1.0f;
		const float line5y = 1.30f;
		const float line6y = 1.50f;
		const float line7y = 1.71f;
		const float line10y = 2.08f;
		const float line11y = 2.30f;
		const float line12y = 2.45f;

		/// <summary>
		/// Each rectangle is (left, top, width, height) in inches relative to the first form.
		/// GetValue adds the left margin and the form's offset.
		/// </summary>
		QuickbooksPDF.Rectangle BoxA = new Rectangle(4.1f, 2.08f, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle BoxD = new Rectangle(1.6f, 1.30f, 1.1f, lineHeight);
		/// <summary>
		/// Box C is tall enough to hold the name plus several address lines, returned as
		/// newline-separated text.
		/// </summary>
		QuickbooksPDF.Rectangle BoxC = new Rectangle(0.05f, 1.50f, 3.0f, .68f);
		QuickbooksPDF.Rectangle Box1 = new Rectangle(5.6f, line1y, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box2 = new Rectangle(6.9f, line1y, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box3 = new Rectangle(5.6f, line2y, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box4 = new Rectangle(6.9f, line2y, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box5 = new Rectangle(5.6f, line3y, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box6 = new Rectangle(6.9f, line3y, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box7 = new Rectangle(5.6f, line4y, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box12a = new Rectangle(4.1f, line1y, 1.3f, lineHeight);
		QuickbooksPDF.Rectangle Box12b = new Rectangle(4.1f, line2y, 1.3f, lineHeight);
		QuickbooksPDF.Rectangle Box12c = new Rectangle(4.1f, line3y, 1.3f, lineHeight);
		QuickbooksPDF.Rectangle Box12d = new Rectangle(4.1f, line4y, 1.3f, lineHeight);
		QuickbooksPDF.Rectangle Box13a = new Rectangle(6.86f, 1.5f, 0.2f, lineHeight);
		QuickbooksPDF.Rectangle Box13b = new Rectangle(7.30f, 1.5f, 0.2f, lineHeight);
		QuickbooksPDF.Rectangle Box13c = new Rectangle(7.70f, 1.5f, 0.2f, lineHeight);
		QuickbooksPDF.Rectangle Box14a1 = new Rectangle(5.4f, 1.71f, 1.3f, lineHeight);
		QuickbooksPDF.Rectangle Box14b1 = new Rectangle(6.9f, 1.71f, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box14a2 = new Rectangle(5.4f, 1.84f, 1.3f, lineHeight);
		QuickbooksPDF.Rectangle Box14b2 = new Rectangle(6.9f, 1.84f, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box14a3 = new Rectangle(5.4f, 1.97f, 1.3f, lineHeight);
		QuickbooksPDF.Rectangle Box14b3 = new Rectangle(6.9f, 1.97f, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box14a4 = new Rectangle(5.4f, 2.10f, 1.3f, lineHeight);
		QuickbooksPDF.Rectangle Box14b4 = new Rectangle(6.9f, 2.10f, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box15a = new Rectangle(0.05f, 2.30f, 0.5f, lineHeight);
		QuickbooksPDF.Rectangle Box15b = new Rectangle(0.05f, 2.45f, 0.5f, lineHeight);
		QuickbooksPDF.Rectangle Box16a = new Rectangle(1.6f, 2.30f, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box16b = new Rectangle(1.6f, 2.45f, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box17a = new Rectangle(3.0f, 2.30f, 1.1f, lineHeight);
		QuickbooksPDF.Rectangle Box17b = new Rectangle(3.0f, 2.45f, 1.1f, lineHeight);

		// Constructor
		public QuickbooksOnlineW2sPDF(DC1 dc1) : base(dc1)
		{
			// Four w2s per page
			payeesPerPage = 4;

			// Offsets relative to field positions of the first of the w2s on the page.
			payeeOffsets = new iTextSharp.awt.geom.Point[] {
				new iTextSharp.awt.geom.Point() { x = 0.0, y = 0.0 },
				new iTextSharp.awt.geom.Point() { x = 0.0, y = 2.7 },
				new iTextSharp.awt.geom.Point() { x = 0.0, y = 5.47 },
				new iTextSharp.awt.geom.Point() { x = 0.0, y = 8.18 }
			};
		}

		protected override List<Dictionary<string, string>> ConvertToDictionaryRecords()
		{
			// Records to return
			List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();

			// Open a stream for saving debug information, page border marking
			using (Stream stream = GetDebugStream())

			// Stamper for drawing borders onto the output not for saving.
			using (stamper = new PdfStamper(reader, stream))
			{
				// For each page of the source PDF
				for (pageNumber = 1; pageNumber <= this.reader.NumberOfPages; pageNumber++)
				{
					// Get the size of the page
					pageSize = reader.GetPageSize(pageNumber);

					// Some of the fields are positioned relative to margin
					marginLeft = (pageSize.Left / DPI) + 0.25f;

					// For each W-2 in the four on a page
					for (formNumber = 1; formNumber <= payeesPerPage; formNumber++)
					{
						// Give code calling cancel the opportunity
						cancellationToken.ThrowIfCancellationRequested();

						// Get the TIN (SSN) from the pdf
						string tin = GetValue(BoxA);

						// Get payee name and street address
						// Note that there are examples where the name is in the first field but the address
						// overflows into the second and potentially third field.
						// This processes the overflow in combination with the street address.
						string nameAddress = GetValue(BoxC);
						// Split always returns at least one element, so names[0] exists below even
						// when the box is empty; an empty first line together with an empty TIN
						// marks a blank form.
						var names = nameAddress.Split(new string[] { "\n" }, StringSplitOptions.None);

						// The next record of the source PDF.
						// If we do not have either TIN or Name and Address then this is a blank form and there are no more.
						if (!string.IsNullOrEmpty(tin) || (names.Length > 0 && !string.IsNullOrEmpty(names[0])))
						{
							// Give estiamte of progress
							CurrentRecordNumber += (1.0d / payeesPerPage);

							// A fresh dictionary for storing the next person's data
							var record = new Dictionary<string, string>();

							// The employee number (SSN) 
							record["Tin"] = tin;

							// Name and address are different when street address is split into two low boxes
							record["Name"] = names[0].Trim();
							// Lines after the name: with one line it is taken as the street and no
							// city fields are set; with two, the second is city/state/zip; with
							// three or more, the second becomes Address2 and the last is
							// city/state/zip. Any lines between those are dropped.
							var lines = names.Skip(1).ToArray();
							var address1 = string.Empty;
							if (lines.Length > 0)
							{
								address1 = lines[0].Trim();
							}
							record["Address"] = address1;
							var address2 = string.Empty;
							// Needs more than two lines so that a two-line address is not read
							// with its city line as Address2.
							if (lines.Length > 2)
							{
								address2 = lines[1].Trim();
							}
							record["Address2"] = address2;
							// City, State and Zip are only added when there is a separate last
							// line; with fewer lines those keys are absent from the record rather
							// than empty.
							if (lines.Length > 1)
							{
								var city=string.Empty;
								var state=string.Empty;
								var zip=string.Empty;
								Utilities.ParseCityToCityStateZip(lines[lines.Length - 1].Trim(), out city, out state, out zip);
								record["City"] = city;
								record["State"] = state;
								record["Zip"] = zip;
							}

							// The employee's account number
							record["Account"] = GetValue(BoxD);

							// Get statutory, pension plan, sick pay flags from boxes 13a, 13b, 13c
							record["Stat"] = GetValue(Box13a);
							record["PPlan"] = GetValue(Box13b);
							record["SickPay"] = GetValue(Box13c);

							// Federal tax paid
							record["FedTax"] = GetValue(Box2);

							// Wages, social security wages and taxes, social security tips, medicare wages and taxes
							record["Wages"] = GetValue(Box1);
							record["SSTax"] = GetValue(Box4);
							record["SSWage"] = GetValue(Box3);
							record["SSTip"] = GetValue(Box7);
							record["MediWage"] = GetValue(Box5);
							record["MediTax"] = GetValue(Box6);

							// Box 12 of the W-2
							// Each box holds a code and an amount.
							// The amount is taken as the last space separated field and the remainder is used
							// for the code. A single value is an amount when it parses as a number, otherwise a code.
							var box = GetValue(Box12a).Trim().Replace("$", "");
							if (!string.IsNullOrEmpty(box))
							{
								string boxcode = string.Empty;
								string boxamt = string.Empty;
								var x = box.LastIndexOf(' ');
								// The text was trimmed, so a space at index 0 cannot occur; x > 0
								// means a code and an amount are both present.
								if (x > 0)
								{
									boxcode = box.Substring(0, x);
									boxamt = box.Substring(x + 1);
								}
								else
								{
									decimal v;
									// A lone number is an amount with no code; anything else is a
									// code with no amount. Keys for an empty box are never added
									// to the record.
									if (decimal.TryParse(box, out v))
										boxamt = box;
									else
										boxcode = box;
								}
								record["BoxCode1"] = boxcode.Trim();
								record["BoxAmt1"] = boxamt.Trim();
							}
							box = GetValue(Box12b).Trim().Replace("$", "");
							if (!string.IsNullOrEmpty(box))
							{
								string boxcode = string.Empty;
								string boxamt = string.Empty;
								var x = box.LastIndexOf(' ');
								if (x > 0)
								{
									boxcode = box.Substring(0, x);
									boxamt = box.Substring(x + 1);
								}
								else
								{
									decimal v;
									if (decimal.TryParse(box, out v))
										boxamt = box;
									else
										boxcode = box;
								}
								record["BoxCode2"] = boxcode.Trim();
								record["BoxAmt2"] = boxamt.Trim();
							}
							box = GetValue(Box12c).Trim().Replace("$", "");
							if (!string.IsNullOrEmpty(box))
							{
								string boxcode = string.Empty;
								string boxamt = string.Empty;
								var x = box.LastIndexOf(' ');
								if (x > 0)
								{
									boxcode = box.Substring(0, x);
									boxamt = box.Substring(x + 1);
								}
								else
								{
									decimal v;
									if (decimal.TryParse(box, out v))
										boxamt = box;
									else
										boxcode = box;
								}
								record["BoxCode3"] = boxcode.Trim();
								record["BoxAmt3"] = boxamt.Trim();
							}
							box = GetValue(Box12d).Trim().Replace("$", "");
							if (!string.IsNullOrEmpty(box))
							{
								string boxcode = string.Empty;
								string boxamt = string.Empty;
								var x = box.LastIndexOf(' ');
								if (x > 0)
								{
									boxcode = box.Substring(0, x);
									boxamt = box.Substring(x + 1);
								}
								else
								{
									decimal v;
									if (decimal.TryParse(box, out v))
										boxamt = box;
									else
										boxcode = box;
								}
								record["BoxCode4"] = boxcode.Trim();
								record["BoxAmt4"] = boxamt.Trim();
							}

							// Box 14, four lines of code and amount
							// The first "OR STT W" code becomes "OR STT TW" and the second "OR STT WH".
							// Remaining "OR STT W" or "OR STT T" codes without an amount are cleared.
							record["OtherCode1"] = GetValue(Box14a1);
							record["OtherAmt1"] = GetValue(Box14b1);
							record["OtherCode2"] = GetValue(Box14a2);
							record["OtherAmt2"] = GetValue(Box14b2);
							record["OtherCode3"] = GetValue(Box14a3);
							record["OtherAmt3"] = GetValue(Box14b3);
							record["OtherCode4"] = GetValue(Box14a4);
							record["OtherAmt4"] = GetValue(Box14b4);
							// Collect every line whose code reads exactly "OR STT W" and that has an
							// amount, in box order, before any of them are renamed.
							var orTransitCodeFields = new List<string>();
							if (string.Equals(record["OtherCode1"], "OR STT W") && !string.IsNullOrWhiteSpace(record["OtherAmt1"]))
							{
								orTransitCodeFields.Add("OtherCode1");
							}
							if (string.Equals(record["OtherCode2"], "OR STT W") && !string.IsNullOrWhiteSpace(record["OtherAmt2"]))
							{
								orTransitCodeFields.Add("OtherCode2");
							}
							if (string.Equals(record["OtherCode3"], "OR STT W") && !string.IsNullOrWhiteSpace(record["OtherAmt3"]))
							{
								orTransitCodeFields.Add("OtherCode3");
							}
							if (string.Equals(record["OtherCode4"], "OR STT W") && !string.IsNullOrWhiteSpace(record["OtherAmt4"]))
							{
								orTransitCodeFields.Add("OtherCode4");
							}
							// The first match becomes "OR STT TW" and the second "OR STT WH"; a
							// third or fourth keeps "OR STT W".
							if (orTransitCodeFields.Count >= 1)
							{
								record[orTransitCodeFields[0]] = "OR STT TW";
							}
							if (orTransitCodeFields.Count >= 2)
							{
								record[orTransitCodeFields[1]] = "OR STT WH";
							}
							// Only lines with an amount were renamed, so these checks clear every
							// "OR STT W" or "OR STT T" whose amount is blank. The amount key itself
							// is left as read.
							if (string.Equals(record["OtherCode1"], "OR STT W") || string.Equals(record["OtherCode1"], "OR STT T"))
							{
								if (string.IsNullOrWhiteSpace(record["OtherAmt1"]))
								{
									record["OtherCode1"] = string.Empty;
								}
							}
							if (string.Equals(record["OtherCode2"], "OR STT W") || string.Equals(record["OtherCode2"], "OR STT T"))
							{
								if (string.IsNullOrWhiteSpace(record["OtherAmt2"]))
								{
									record["OtherCode2"] = string.Empty;
								}
							}
							if (string.Equals(record["OtherCode3"], "OR STT W") || string.Equals(record["OtherCode3"], "OR STT T"))
							{
								if (string.IsNullOrWhiteSpace(record["OtherAmt3"]))
								{
									record["OtherCode3"] = string.Empty;
								}
							}
							if (string.Equals(record["OtherCode4"], "OR STT W") || string.Equals(record["OtherCode4"], "OR STT T"))
							{
								if (string.IsNullOrWhiteSpace(record["OtherAmt4"]))
								{
									record["OtherCode4"] = string.Empty;
								}
							}

							// Get state information 
							var st = GetValue(Box15a);
							// Keep only the text before the first space, so "OR 123456789" gives
							// "OR". With no space, or a leading space, the value is kept whole.
							var idx = st.IndexOf(' ');
							if (idx > 0) st = st.Substring(0, idx);
							record["St1"] = st;
							record["StWage1"] = GetValue(Box16a);
							record["StTax1"] = GetValue(Box17a);
							var st2 = GetValue(Box15b);
							idx = st2.IndexOf(' ');
							if (idx > 0) st2 = st2.Substring(0, idx);
							record["St2"] = st2;
							record["StWage2"] = GetValue(Box16b);
							record["StTax2"] = GetValue(Box17b);

							// Save the record.
							records.Add(record);
						}
					}
				}
			}

			return records;
		}

	}
}
