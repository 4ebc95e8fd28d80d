/*
 * Sends an e-file and its manifest to a remote AIR service, polls it for status, applies a local
 * IRS acknowledgement XML file, and copies the results onto the e-file, its payers and their
 * payees. All requests go through one shared static HttpClient. The payee step builds payee ids
 * from the e-file's InterfaceId, so it does nothing until that id is set by a status poll, a
 * manual status entry or an ack. Acks later find payees by those same ids. Failures are shown in a
 * message box instead of being thrown.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.IO;
using QuaveNix.Data;
using CsvHelper;

namespace QuaveNix.EFile.IRS
{
	public class AirService
	{
		/// <summary>
		/// Requests use relative paths resolved against this base address: the empty path for
		/// submission and "{id}/status" for polling. Each request may run for up to five minutes.
		/// </summary>
		public static readonly HttpClient httpClient = new HttpClient {	BaseAddress = Settings.ServiceAddress("https://api.tax-service.example/irs/air/"), Timeout = TimeSpan.FromMinutes(5) };

		/// <summary>
		/// Shape of the service's status reply, read with ReadAsAsync. Non-empty screenshot bytes
		/// are stored as PNG attachments by GetStatusAsync.
		/// </summary>
		public class EFileStatus
		{
			public Guid Id { get; set; }
			public DateTime CreatedDate { get; set; }
			public string ContactEmail { get; set; }

			public string Status { get; set; }
			public DateTime? StatusDate { get; set; }
			public string StatusDescription { get; set; }
			public byte[] StatusScreenshot { get; set; }

			public string OriginalFilename { get; set; }
			public string IRSFilename { get; set; }
			public long FileLength { get; set; }
			public DateTime FileDate { get; set; }
			public byte[] FileScreenshot { get; set; }
		}

		/// <summary>
		/// Returns true once the service accepts the upload and its status has been copied onto the
		/// e-file and every payer. On any failure it shows the exception text and returns false.
		/// The finally block clears Processing on both paths.
		/// </summary>
		public static async Task<bool> SubmitAsync(Data.EFile eFile)
		{
			try
			{
				eFile.Processing = true;

				using (var content = new MultipartFormDataContent())
				{
					// The quotes are part of each form name, so the Content-Disposition header
					// carries each name as a quoted string.
					content.Add(new StringContent(eFile.Id), "\"id\"");
					content.Add(new StringContent(MagIni.Email), "\"contactEmail\"");
					content.Add(new StringContent(eFile.Kind), "\"kind\"");
					// Each flag is sent as bool text: IsTest "Y" gives "True", and any other
					// value, including null or "y", gives "False".
					content.Add(new StringContent((eFile.IsTest == "Y").ToString()), "\"isTest\"");
					content.Add(new StringContent((eFile.IsOriginal == "Y").ToString()), "\"isOriginal\"");
					content.Add(new StringContent((eFile.IsCorrection == "Y").ToString()), "\"isCorrection\"");
					content.Add(new StringContent((eFile.IsReplacement == "Y").ToString()), "\"isReplacement\"");
					if (!String.IsNullOrWhiteSpace(eFile.ReplacementId))
					{
						content.Add(new StringContent(eFile.ReplacementId), "\"replacementFilename\"");
					}

					// If no attachment has this Kind, file is null and the next line throws
					// NullReferenceException. The catch below shows it and returns false. The
					// manifest lookup works the same way.
					var file = eFile.Attachments.FirstOrDefault(a => a.Kind == "E-File");
					content.Add(new ByteArrayContent(file.Data.Data), "\"file\"", file.OriginalFilename);

					EFileAttachment manifest = eFile.Attachments.FirstOrDefault(a => a.Kind == "E-File Manifest");
					content.Add(new ByteArrayContent(manifest.Data.Data), "\"manifest\"", manifest.OriginalFilename);

					var response = await httpClient.PostAsync("", content);
					if (response.IsSuccessStatusCode)
					{
						var jsonStr = await response.Content.ReadAsStringAsync();
						var eFileStatus = await response.Content.ReadAsAsync<EFileStatus>();
						eFile.Status = eFileStatus.Status;
						eFile.StatusDescription = eFileStatus.StatusDescription;
						// The service date is converted to local time. A null date stays null.
						eFile.StatusDate = eFileStatus.StatusDate?.ToLocalTime();
						foreach (EFilePayer eFilePayer in eFile.EFilePayers)
							eFilePayer.Status = eFile.Status;
					}
					else
					{
						// The response body becomes the exception message. It is shown to the user
						// by the catch below.
						throw new Exception(await response.Content.ReadAsStringAsync());
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				ShowMessage(ex.ToString(), "Error");
				return false;
			}
			finally
			{
				eFile.Processing = false;
			}
		}

		/// <summary>
		/// Polls "{Id}/status" and copies status, date and description onto the e-file and its
		/// payers. It also stores IRSFilename as the e-file's InterfaceId, which
		/// SetPayeeInterfaceIdsAsync needs. It returns true on success and false after showing any
		/// error.
		/// </summary>
		public static async Task<bool> GetStatusAsync(Data.EFile eFile)
		{
			try
			{
				eFile.Processing = true;

				var response = await httpClient.GetAsync(eFile.Id + "/status");
				if (response.IsSuccessStatusCode)
				{
					var eFileStatus = await response.Content.ReadAsAsync<EFileStatus>();
					eFile.Status = eFileStatus.Status;
					eFile.StatusDate = eFileStatus.StatusDate?.ToLocalTime();
					eFile.StatusDescription = eFileStatus.StatusDescription;
					eFile.InterfaceId = eFileStatus.IRSFilename;
					foreach (EFilePayer eFilePayer in eFile.EFilePayers)
						eFilePayer.Status = eFile.Status;

					// A null array makes the lifted comparison false, so only non-empty
					// screenshots are saved.
					if (eFileStatus.FileScreenshot?.Length > 0)
					{
						// An existing attachment of this Kind is reused, so repeated polls
						// overwrite the image instead of adding copies.
						EFileAttachment ack = eFile.Attachments.FirstOrDefault(a => a.Kind == "AIR Submittal Audit Report");
						if (ack == null)
						{
							ack = new EFileAttachment()
							{
								Kind = "AIR Submittal Audit Report",
								OriginalFilename = "AIRSubmittalAuditReport.png",
							};
							eFile.Attachments.Add(ack);
						}
						using (var stream = new MemoryStream(eFileStatus.FileScreenshot))
							ack.Load(stream);
					}

					if (eFileStatus.StatusScreenshot?.Length > 0)
					{
						EFileAttachment report = eFile.Attachments.FirstOrDefault(a => a.Kind == "AIR Status Audit Report");
						if (report == null)
						{
							report = new EFileAttachment()
							{
								Kind = "AIR Status Audit Report",
								OriginalFilename = "AIRStatusAuditReport.png",
							};
							eFile.Attachments.Add(report);
						}
						using (var stream = new MemoryStream(eFileStatus.StatusScreenshot))
							report.Load(stream);
					}
				}
				else
				{
					throw new Exception(await response.Content.ReadAsStringAsync());
				}
				return true;
			}
			catch (Exception ex)
			{
				ShowMessage(ex.ToString(), "Error");
				return false;
			}
			finally
			{
				eFile.Processing = false;
			}
		}

		/// <summary>
		/// Reads the payer's "Payee Details Report" CSV attachment. For each row whose first field
		/// is an integer record number, it gives the matching 1095B or 1095C payee an InterfaceId
		/// of "file|payer|record" and clears that payee's error text. It returns false only when
		/// the e-file has no InterfaceId. A missing report still returns true. The work runs
		/// synchronously; Task.FromResult only wraps the result.
		/// </summary>
		public static async Task<bool> SetPayeeInterfaceIdsAsync(EFilePayer eFilePayer)
		{
			if (!String.IsNullOrWhiteSpace(eFilePayer.EFile.InterfaceId))
			{
				// set the payee record interfaceIds
				EFileAttachment payeeDetailsReport = eFilePayer.Attachments.FirstOrDefault(a => a.Kind == "Payee Details Report");
				if (payeeDetailsReport != null)
				{
					using (var stream = new MemoryStream())
					{
						payeeDetailsReport.Save(stream);
						// Save leaves the stream at its end. Rewinding is needed, or the reader
						// would see no rows.
						stream.Position = 0;

						using (var sr = new StreamReader(stream))
						using (var parser = new CsvParser(sr))
						{
							string[] line = parser.Read();
							while (line != null)
							{
								// Rows whose first field is not an integer, such as a header, are
								// skipped.
								if (Int32.TryParse(line[0], out int payeeRecordNumber))
								{
									Payee payee = null;
									// Any other file type leaves payee null, so the row is
									// ignored.
									if (eFilePayer.Payer.FileType == "1095B")
										payee = eFilePayer.Payer.Payee1095Bs.FirstOrDefault(p => p.RecordNumber == payeeRecordNumber);
									else if (eFilePayer.Payer.FileType == "1095C")
										payee = eFilePayer.Payer.Payee1095Cs.FirstOrDefault(p => p.RecordNumber == payeeRecordNumber);
									if (payee != null)
									{
										// Example: file id "1234", payer id "5" and record 7 give
										// "1234|5|7". ProcessAckAsync splits the payer part out of
										// UniqueRecordId values and matches payees on this whole
										// string.
										payee.InterfaceId = $"{eFilePayer.EFile.InterfaceId}|{eFilePayer.InterfaceId}|{payee.RecordNumber}";
										payee.EfileDescription = null;
									}
								}
								line = parser.Read();
							}
						}
					}
				}
				return await Task.FromResult(true);
			}
			return await Task.FromResult(false);
		}

		/// <summary>
		/// Applies a status and submission id entered by hand. A blank status leaves the current
		/// one in place. A blank submissionId also skips updating the payers and payees.
		/// </summary>
		public static async Task<bool> SetEFileStatusAsync(Data.EFile eFile, string status, string submissionId)
		{
			if (!String.IsNullOrWhiteSpace(status))
			{
				eFile.Status = status;
			}
			if (!String.IsNullOrWhiteSpace(submissionId))
			{
				int dash = submissionId.IndexOf('|');
				// Only the part before the first '|' is kept: "1234|5" becomes "1234". A leading
				// '|' gives index 0, so "|5" is kept unchanged.
				if (dash > 0)
					submissionId = submissionId.Substring(0, dash);
				eFile.InterfaceId = submissionId;

				foreach (EFilePayer eFilePayer in eFile.EFilePayers)
				{
					// Every payer gets the given status unless it is blank, matching eFile.Status.
					if (!String.IsNullOrWhiteSpace(status))
						eFilePayer.Status = status;
					await SetPayeeInterfaceIdsAsync(eFilePayer);
				}
			}
			return await Task.FromResult(true);
		}

		/// <summary>
		/// Applies an ack file to the e-file. Only an XML root named FormBCTransmitterSubmissionDtl
		/// is accepted. Any other root, or any exception while loading or walking the file, shows
		/// one generic message. The method returns true in every case.
		/// </summary>
		public static async Task<bool> ProcessAckAsync(Data.EFile eFile, string filename)
		{
			try
			{
				XNamespace irsNamespace = "urn:us:gov:treasury:irs:common";
				var doc = XDocument.Load(filename);
				// The ack is in the namespace of its tax year (ty23, ty24, ...), as its root is.
				XNamespace ns = doc.Root.Name.Namespace;
				if (doc.Root.Name.LocalName == "FormBCTransmitterSubmissionDtl")
				{
					bool errors = false;
					XElement acaTransmitterSubmissionDetail = doc.Root.Element(ns + "ACATransmitterSubmissionDetail");

					// Payer statuses and the payees' error texts are cleared first so that only what
					// this ack reports, or the defaulting below, decides them.
					foreach (EFilePayer eFilePayer in eFile.EFilePayers)
					{
						eFilePayer.Status = null;
						eFilePayer.StatusDescription = null;
						// Rebuilding the payee ids here also clears payee error texts. It needs
						// eFile.InterfaceId to be set already. Otherwise payees keep their old ids
						// and descriptions.
						await SetPayeeInterfaceIdsAsync(eFilePayer);
					}

					// Each error group is handled at one of three levels: submission
					// (UniqueSubmissionId names a payer), record (UniqueRecordId names a payee),
					// or, with neither, the whole file.
					foreach (XElement transmitterErrorDetailGrpElement in acaTransmitterSubmissionDetail.Descendants(ns + "TransmitterErrorDetailGrp"))
					{
						XElement uniqueSubmissionIdElement = transmitterErrorDetailGrpElement.Element(ns + "UniqueSubmissionId");
						if (uniqueSubmissionIdElement != null)
						{
							// Example: "1234|5" sets the e-file's InterfaceId to "1234" and
							// selects the payer whose InterfaceId is "5".
							string[] ids = uniqueSubmissionIdElement.Value.Split('|');
							eFile.InterfaceId = ids[0];

							EFilePayer eFilePayer = eFile.EFilePayers.FirstOrDefault(p => p.InterfaceId == ids[1]);
							var subStatusElement = transmitterErrorDetailGrpElement.Element(ns + "SubmissionLevelStatusCd");
							if (subStatusElement != null)
							{
								eFilePayer.Status = subStatusElement.Value;
							}
							// Passing null collects only this group's messages. These are added
							// onto text left by earlier groups for the same payer.
							eFilePayer.StatusDescription += AppendErrorMessages(null);
						}
						else
						{
							XElement uniqueRecordIdElement = transmitterErrorDetailGrpElement.Element(ns + "UniqueRecordId");
							if (uniqueRecordIdElement != null)
							{
								// ids[1] is the payer part of "file|payer|record". The payee is
								// matched on the full string built by SetPayeeInterfaceIdsAsync.
								string[] ids = uniqueRecordIdElement.Value.Split('|');

								EFilePayer eFilePayer = eFile.EFilePayers.FirstOrDefault(p => p.InterfaceId == ids[1]);
								Payee payee = null;
								if (eFilePayer.Payer.FileType == "1095B")
									payee = eFilePayer.Payer.Payee1095Bs.FirstOrDefault(p => p.InterfaceId == uniqueRecordIdElement.Value);
								else if (eFilePayer.Payer.FileType == "1095C")
									payee = eFilePayer.Payer.Payee1095Cs.FirstOrDefault(p => p.InterfaceId == uniqueRecordIdElement.Value);
								if (payee != null)
								{
									payee.EfileDescription = AppendErrorMessages(payee.EfileDescription);
								}
							}
							else
							{
								eFile.StatusDescription = AppendErrorMessages(eFile.StatusDescription);
							}
						}

						// Local function that captures the current group and the errors flag.
						// Error details use the common IRS namespace, not the tax-year one. Any
						// detail sets errors, even one without text. Texts are joined by newlines
						// with no leading newline: "A" plus "B" and "C" gives "A\nB\nC".
						string AppendErrorMessages(string currentMessage)
						{
							// If there are no error messages, this will return the original (current) message
							string message = currentMessage;
							foreach (XElement errorMessageDetailElement in transmitterErrorDetailGrpElement.Descendants(irsNamespace + "ErrorMessageDetail"))
							{
								errors = true;
								XElement errorMessageTxtElement = errorMessageDetailElement.Element(irsNamespace + "ErrorMessageTxt");
								if (errorMessageTxtElement != null)
								{
									if (!String.IsNullOrWhiteSpace(message))
										message += Environment.NewLine;
									message += errorMessageTxtElement.Value;
								}
							}
							return message;
						}
					}

					// Contains matches any status with "Accepted" in it, such as "Partially
					// Accepted". Rejection needs the exact text.
					var anyAccepted = eFile.EFilePayers.Any(p => p.Status != null && p.Status.Contains("Accepted"));
					var anyRejected = eFile.EFilePayers.Any(p => p.Status == "Rejected");

					foreach (EFilePayer eFilePayer in eFile.EFilePayers)
					{
						if (String.IsNullOrWhiteSpace(eFilePayer.Status))
						{
							// Payers the ack did not name are treated as accepted when at least
							// one payer got an explicit status of either kind. When no payer got
							// one, all are rejected. Example: A "Rejected" and B blank makes B
							// "Accepted".
							eFilePayer.Status = anyAccepted || anyRejected ? "Accepted" : "Rejected";
						}
					}

					// These are recomputed because the defaulting loop above may have added accepted
					// or rejected payers.
					anyAccepted = eFile.EFilePayers.Any(p => p.Status != null && p.Status.Contains("Accepted"));
					anyRejected = eFile.EFilePayers.Any(p => p.Status == "Rejected");
					// Example: A "Rejected" and B "Accepted" give "Partially Accepted". If no
					// payer status contains "Accepted" or equals "Rejected", including when there
					// are no payers, eFile.Status stays as it was.
					if (anyAccepted && anyRejected)
					{
						eFile.Status = "Partially Accepted";
					}
					else if (anyRejected)
					{
						eFile.Status = "Rejected";
					}
					else if (anyAccepted)
					{
						eFile.Status = "Accepted";
						if (errors)
							eFile.Status += " with errors";
					}

					// This date is stored in UTC.
					eFile.StatusDate = DateTime.UtcNow;

					// File-level messages were added onto any earlier description. A single
					// payer's text is promoted only when the file has none.
					if (String.IsNullOrWhiteSpace(eFile.StatusDescription) && eFile.EFilePayers.Count == 1)
					{
						eFile.StatusDescription = eFile.EFilePayers.First().StatusDescription;
					}

					EFileAttachment ack = eFile.Attachments.FirstOrDefault(a => a.Kind == "E-File Ack");
					if (ack == null)
					{
						ack = new EFileAttachment() { Kind = "E-File Ack" };
						eFile.Attachments.Add(ack);
					}
					ack.OriginalFilename = Path.GetFileName(filename);
					// The ack is stored as an attachment only after the whole file has been
					// parsed.
					ack.Load(filename);
				}
				else
				{
					// Sends an unexpected root to the catch, which shows the generic message.
					throw new Exception();
				}
			}
			catch
			{
				ShowMessage("This does not appear to be a valid AIR Ack XML file");
			}

			return await Task.FromResult(true);
		}

		/// <summary>
		/// Kept apart so that the service methods name no WPF type.
		/// </summary>
		static void ShowMessage(string messageBoxText, string caption = "") => MessageBox.Show(messageBoxText, caption);
	}
}
