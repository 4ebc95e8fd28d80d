using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix.EFile.IRS
{
	/// <summary>
	/// Sends IRIS e-files (the IRTransmission XML) through the relay service to the IRS IRIS system
	/// and copies the status, receipt id and transmission id it returns onto the record and its
	/// payers.
	/// </summary>
	public class IrisService
	{
		public static readonly HttpClient httpClient = new HttpClient { BaseAddress = Settings.ServiceAddress("https://api.tax-service.example/irs/iris/"), Timeout = TimeSpan.FromMinutes(5) };

		public class EFileStatus
		{
			public Guid Id { get; set; }
			public DateTime CreatedDate { get; set; }
			public string ContactEmail { get; set; }

			public string Status { get; set; }
			public DateTime? StatusDate { get; set; }
			public string StatusDescription { get; set; }

			/// <summary>
			/// The id IRIS gives the transmission on receipt.
			/// </summary>
			public string ReceiptId { get; set; }
			/// <summary>
			/// The UniqueTransmissionId of the transmission's manifest.
			/// </summary>
			public string UniqueTransmissionId { get; set; }
		}

		public static async Task<bool> SubmitAsync(Data.EFile eFile)
		{
			try
			{
				eFile.Processing = true;

				using (var content = new MultipartFormDataContent())
				{
					content.Add(new StringContent(eFile.Id), "\"id\"");
					content.Add(new StringContent(MagIni.Email), "\"contactEmail\"");
					content.Add(new StringContent(eFile.Kind), "\"kind\"");
					content.Add(new StringContent((eFile.IsTest == "Y").ToString()), "\"isTest\"");
					content.Add(new StringContent((eFile.IsOriginal == "Y").ToString()), "\"isOriginal\"");
					content.Add(new StringContent((eFile.IsCorrection == "Y").ToString()), "\"isCorrection\"");
					content.Add(new StringContent((eFile.IsReplacement == "Y").ToString()), "\"isReplacement\"");
					if (!String.IsNullOrWhiteSpace(eFile.ReplacementId))
					{
						content.Add(new StringContent(eFile.ReplacementId), "\"replacementFilename\"");
					}

					var file = eFile.Attachments.FirstOrDefault(a => a.Kind == "E-File");
					content.Add(new ByteArrayContent(file.Data.Data), "\"file\"", file.OriginalFilename);

					var response = await httpClient.PostAsync("", content);
					if (response.IsSuccessStatusCode)
					{
						var eFileStatus = await response.Content.ReadAsAsync<EFileStatus>();
						eFile.Status = eFileStatus.Status;
						eFile.StatusDescription = eFileStatus.StatusDescription;
						eFile.StatusDate = eFileStatus.StatusDate?.ToLocalTime();
						// The receipt id is shown as the Confirmation Id and the transmission id as
						// the Transmission Id; only submission sets the transmission id.
						eFile.InterfaceId = eFileStatus.ReceiptId;
						eFile.OriginalId = eFileStatus.UniqueTransmissionId;
						foreach (EFilePayer eFilePayer in eFile.EFilePayers)
							eFilePayer.Status = eFile.Status;
					}
					else
					{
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

		public static async Task<bool> GetStatusAsync(Data.EFile eFile)
		{
			try
			{
				eFile.Processing = true;

				var response = await httpClient.GetAsync(eFile.Id + "/status");
				if (response.IsSuccessStatusCode)
				{
					// A Rejected status whose description names the TCC leads to the help article.
					var eFileStatus = await response.Content.ReadAsAsync<EFileStatus>();
					eFile.Status = eFileStatus.Status;
					eFile.StatusDate = eFileStatus.StatusDate?.ToLocalTime();
					eFile.StatusDescription = eFileStatus.StatusDescription;
					eFile.InterfaceId = eFileStatus.ReceiptId;
					foreach (EFilePayer eFilePayer in eFile.EFilePayers)
						eFilePayer.Status = eFile.Status;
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
