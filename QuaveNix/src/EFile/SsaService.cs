/*
 * Sends a finished e-file to a remote wage-filing service and reads back its status, copying the
 * service's reply onto the EFile and each of its EFilePayers. Both calls share one static
 * HttpClient. Each sets EFile.Processing while it runs and clears it in finally. Any failure is
 * shown in a message box, and the call returns false instead of throwing.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public class SsaService
    {
        /// <summary>
        /// One client serves every call. Relative URIs resolve against BaseAddress, and a request
        /// that runs past five minutes fails with a timeout that the callers catch.
        /// </summary>
        public static readonly HttpClient httpClient = new HttpClient
        {
            BaseAddress = Settings.ServiceAddress("https://api.wage-filing-service.example/ssa/"),
            Timeout = TimeSpan.FromMinutes(5)
        };

        public static async Task<bool> SubmitAsync(Data.EFile eFile)
        {
            try
            {
                eFile.Processing = true;

                // Picks the attachment of kind "E-File", which EFileW2_PA creates; if there is
                // none, reading its data throws and the catch reports it.
                var fileAttachment = eFile.Attachments.FirstOrDefault(a => a.Kind == "E-File");

                using (var content = new MultipartFormDataContent())
                {
                    // The part names carry their own quotes for the Content-Disposition header.
                    content.Add(new StringContent(eFile.Id), "\"id\"");
                    content.Add(new StringContent(MagIni.Email), "\"contactEmail\"");
                    // "Y" sends "True"; any other value, including null, sends "False".
                    content.Add(new StringContent((eFile.IsTest == "Y").ToString()), "\"isTest\"");
                    using (var inputStream = new System.IO.MemoryStream(fileAttachment.Data.Data))
                    {
                        content.Add(new StreamContent(inputStream), "\"file\"", fileAttachment.OriginalFilename);

                        // An empty URI posts to the base address itself.
                        var response = await httpClient.PostAsync("", content);

                        if (response.IsSuccessStatusCode)
                        {
                            // The service's OriginalFilename, ConfirmationNumber and WfId go into
                            // OriginalId, InterfaceId and ReplacementId. StatusDate becomes local
                            // time and stays null when absent.
                            var eFileStatus = await response.Content.ReadAsAsync<EFileStatus>();
                            eFile.Status = eFileStatus.Status;
                            eFile.StatusDescription = eFileStatus.StatusDescription;
                            eFile.StatusDate = eFileStatus.StatusDate?.ToLocalTime();
                            eFile.OriginalId = eFileStatus.OriginalFilename;
                            eFile.InterfaceId = eFileStatus.ConfirmationNumber;
                            eFile.ReplacementId = eFileStatus.WfId;

                            // Every payer in the file takes the file's status.
                            foreach (var eFilePayer in eFile.EFilePayers)
                            {
                                eFilePayer.Status = eFile.Status;
                            }
                        }
                        else
                        {
                            // The response body becomes the exception message, so the catch below
                            // shows the service's own error text.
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
                // Runs on success and on failure alike, so Processing is cleared after every
                // outcome.
                eFile.Processing = false;
            }
        }

        public class SubmitEFileRequest
        {
            public Guid Id { get; set; }
            public string ContactEmail { get; set; }
            public string UniqueTransmissionId { get; set; }
            public bool IsTest { get; set; } = true;
        }

        /// <summary>
        /// Shape of the JSON read back from both calls; only some of its members are copied onto
        /// the EFile.
        /// </summary>
        public class EFileStatus
        {
            public Guid Id { get; set; }
            public DateTime CreatedDate { get; set; }
            public string ContactEmail { get; set; }
            public string OriginalFilename { get; set; }
            public string Status { get; set; }
            public string StatusDescription { get; set; }
            public DateTime? StatusDate { get; set; }
            public string ConfirmationNumber { get; set; }
            public string WfId { get; set; }
            public string AssignedFilename { get; set; }
            public bool IsTest { get; set; } = true;
        }

        /// <summary>
        /// Fetches "{Id}/status" and updates the EFile as SubmitAsync does, except that OriginalId
        /// is left unchanged.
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
                    eFile.StatusDescription = eFileStatus.StatusDescription;
                    eFile.StatusDate = eFileStatus.StatusDate?.ToLocalTime();
                    eFile.InterfaceId = eFileStatus.ConfirmationNumber;
                    eFile.ReplacementId = eFileStatus.WfId;

                    foreach (var eFilePayer in eFile.EFilePayers)
                    {
                        eFilePayer.Status = eFile.Status;
                    }

                    return true;
                }
                else
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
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
