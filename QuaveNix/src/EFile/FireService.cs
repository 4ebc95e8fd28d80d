/*
 * Submits e-file records to a remote filing relay over HTTP and pulls their status back onto the
 * records. One shared HttpClient serves every call. SubmitAsync posts a multipart form with the
 * record's flags and a gzip-compressed copy of its "E-File" attachment. GetStatusAsync reads the
 * status and stores any returned screenshots as attachments. CheckEFilesToRefreshAsync sends the
 * ids of "MAG_FIRE" files and marks whichever ids the relay returns as "Waiting". Both per-file
 * methods set Processing for the length of the call, clear it in finally, show any error in a
 * message box and return false.
 */
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows;

namespace QuaveNix.EFile
{
	public class FireService
	{
		/// <summary>
		/// Relative paths such as "status/refresh" and "{id}/status" resolve against BaseAddress,
		/// and the empty path in SubmitAsync posts to the base itself. The five-minute timeout
		/// covers large uploads.
		/// </summary>
		public static readonly HttpClient httpClient = new HttpClient
		{
			BaseAddress = Settings.ServiceAddress("https://api.filing-relay.example/irs/fire/"),
			Timeout = TimeSpan.FromMinutes(5)
		};

		/// <summary>
		/// Matches the relay's JSON reply. Submit uses only the status fields, while GetStatusAsync
		/// also reads IRSFilename and both screenshots.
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

		public static async Task CheckEFilesToRefreshAsync(QuaveNixContext context)
		{
			try
			{
				// Loads every EFile and then filters in memory, so the interface test runs in C#,
				// not in SQL.
				var eFiles = (await context.EFiles.ToListAsync()).Where(e => (e.Interface == "MAG_FIRE"));
				// With no matching files, no request is sent.
				if (eFiles.Any())
				{
					var response = await httpClient.PostAsJsonAsync("status/refresh", eFiles.Select(e => e.Id).ToList());
					if (response.IsSuccessStatusCode && (await response.Content.ReadAsAsync<List<Guid>>()) is List<Guid> newIds)
					{
						foreach (var id in newIds)
						{
							// Record ids are strings, so each returned Guid is compared through
							// ToString.
							var match = context.EFiles.FirstOrDefault(e => (e.Id == id.ToString()));
							if (match != null)
							{
								// Only changes the tracked entity. Nothing is saved here, so the
								// change stays pending on the context.
								match.Status = "Waiting";
							}
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Compresses from the stream's current position to its end.
		/// </summary>
		static byte[] Compress(Stream data)
		{
			using (var output = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
				{
					data.CopyTo(gzip);
				}
				// Runs after the GZipStream is disposed so the gzip footer is written. ToArray
				// still works on the closed MemoryStream.
				return output.ToArray();
			}
		}

		public static async Task<bool> SubmitAsync(Data.EFile eFile)
		{
			try
			{
				eFile.Processing = true;
				// If there is no "E-File" attachment, efa is null. The Save call below then throws
				// and lands in the catch.
				var efa = eFile.Attachments.FirstOrDefault(a => (a.Kind == "E-File"));
				using (var content = new MultipartFormDataContent())
				{
					// The configured email wins, and the file's own contact email is the fallback
					// when it is blank.
					var contactEmail = MagIni.Email;
					if (string.IsNullOrWhiteSpace(contactEmail))
					{
						contactEmail = eFile.ContactEmail;
					}
					using (var ms = new MemoryStream())
					{
						efa.Save(ms);
						// Rewinds the stream, because Compress reads from the current position and
						// would otherwise get nothing.
						ms.Seek(0, SeekOrigin.Begin);
						content.Add(new StringContent(eFile.Id), "\"id\"");
						content.Add(new StringContent(contactEmail), "\"contactEmail\"");
						content.Add(new StringContent(eFile.Kind), "\"kind\"");
						// Each "Y" flag is sent as "True" and anything else as "False".
						content.Add(new StringContent((eFile.IsTest == "Y").ToString()), "\"isTest\"");
						content.Add(new StringContent((eFile.IsOriginal == "Y").ToString()), "\"isOriginal\"");
						content.Add(new StringContent((eFile.IsCorrection == "Y").ToString()), "\"isCorrection\"");
						content.Add(new StringContent((eFile.IsReplacement == "Y").ToString()), "\"isReplacement\"");
						if (!string.IsNullOrWhiteSpace(eFile.ReplacementId))
						{
							content.Add(new StringContent(eFile.ReplacementId), "\"replacementFilename\"");
						}
						var file = new ByteArrayContent(Compress(ms));
						// Tells the relay that this part's bytes are gzip data.
						file.Headers.Add("Content-Encoding", "gzip");
						content.Add(file, "\"file\"", efa.OriginalFilename);
						var response = await httpClient.PostAsync("", content);
						if (response.IsSuccessStatusCode)
						{
							var status = await response.Content.ReadAsAsync<EFileStatus>();
							eFile.Status = status.Status;
							eFile.StatusDescription = status.StatusDescription;
							// The relay's time is converted to local time, and a null date stays
							// null.
							eFile.StatusDate = status.StatusDate?.ToLocalTime();

							foreach (var payer in eFile.EFilePayers)
							{
								payer.Status = eFile.Status;
							}
						}
						else
						{
							// The error body becomes the exception text that the catch shows to
							// the user.
							throw new Exception(await response.Content.ReadAsStringAsync());
						}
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

		public static async Task<bool> GetStatusAsync(Data.EFile eFile)
		{
			try
			{
				eFile.Processing = true;
				var response = await httpClient.GetAsync(eFile.Id + "/status");
				if (response.IsSuccessStatusCode)
				{
					var status = await response.Content.ReadAsAsync<EFileStatus>();
					eFile.Status = status.Status;
					eFile.StatusDate = status.StatusDate?.ToLocalTime();
					eFile.StatusDescription = status.StatusDescription;
					// Stores the relay's IRS filename as the record's interface id.
					eFile.InterfaceId = status.IRSFilename;

					foreach (var payer in eFile.EFilePayers)
					{
						payer.Status = eFile.Status;
						// A "BAD" status, in any letter case, also clears that payer's payee
						// e-file statuses.
						if (string.Equals(payer.Status, "BAD", StringComparison.CurrentCultureIgnoreCase))
						{
							payer.ClearPayeeEFileStatuses();
						}
					}

					// Null or empty screenshots are skipped, because a null Length makes the
					// comparison false.
					if (status.FileScreenshot?.Length > 0)
					{
						// Reuses the attachment of this kind if there is one, so repeated status
						// checks overwrite it instead of adding duplicates.
						var efa = eFile.Attachments.FirstOrDefault(a => (a.Kind == "FIRE Submittal Audit Report"));
						if (efa == null)
						{
							efa = new EFileAttachment
							{
								Kind = "FIRE Submittal Audit Report",
								OriginalFilename = "FIRESubmittalAuditReport.png"
							};
							eFile.Attachments.Add(efa);
						}
						using (var ms = new MemoryStream(status.FileScreenshot))
						{
							efa.Load(ms);
						}
					}

					if (status.StatusScreenshot?.Length > 0)
					{
						var efa = eFile.Attachments.FirstOrDefault(a => (a.Kind == "FIRE Status Audit Report"));
						if (efa == null)
						{
							efa = new EFileAttachment
							{
								Kind = "FIRE Status Audit Report",
								OriginalFilename = "FIREStatusAuditReport.png"
							};
							eFile.Attachments.Add(efa);
						}
						using (var ms = new MemoryStream(status.StatusScreenshot))
						{
							efa.Load(ms);
						}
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
		/// Kept apart so that the service methods name no WPF type.
		/// </summary>
		static void ShowMessage(string messageBoxText, string caption = "") => MessageBox.Show(messageBoxText, caption);
	}
}
