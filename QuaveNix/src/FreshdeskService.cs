/*
 * Sends one support ticket to the helpdesk's tickets endpoint as a multipart form. The caller
 * fills a Ticket, and PostTicketAsync turns its text fields and attachments into form parts and
 * posts them with basic authorization. The caller gets back only a success flag.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace QuaveNix
{
    /// <summary>
    /// Posts support tickets to the helpdesk service (through Settings.ServiceAddress).
    /// </summary>
    public static class FreshdeskService
    {
        /// <summary>
        /// Email, Subject and Description must not be null: StringContent throws on a null string,
        /// and the catch below turns that into false.
        /// </summary>
        public class Ticket
        {
            public string Email { get; set; }
            public string Subject { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// This is sent only when it has a value, as its decimal text; for example, 2 goes as
            /// "2".
            /// </summary>
            public int? Status { get; set; }
            public List<Attachment> Attachments { get; set; }

            public class Attachment
            {
                public string Name { get; set; }
                public byte[] Contents { get; set; }
            }
        }

        /// <summary>
        /// The ticket goes as a form, so that attachments can go with it. False when the service
        /// cannot be reached or refuses the ticket.
        /// </summary>
        public static async Task<bool> PostTicketAsync(Ticket ticket)
        {
            try
            {
                using (var client = new HttpClient() { BaseAddress = Settings.ServiceAddress("https://helpdesk.example/api/v2/") })
                using (var content = new MultipartFormDataContent())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", "YOUR_API_CREDENTIALS");

                    content.Add(new StringContent(ticket.Email), "email");
                    content.Add(new StringContent(ticket.Subject), "subject");
                    content.Add(new StringContent(ticket.Description), "description");
                    if (ticket.Status.HasValue)
                    {
                        content.Add(new StringContent(ticket.Status.Value.ToString()), "status");
                    }
                    // A null list sends no attachments. Each attachment becomes its own part under
                    // the same attachments[] name, with its Name as the file name.
                    foreach (var attachment in ticket.Attachments ?? new List<Ticket.Attachment>())
                    {
                        content.Add(new ByteArrayContent(attachment.Contents), "attachments[]", attachment.Name);
                    }

                    var response = await client.PostAsync("tickets", content);
                    return response.IsSuccessStatusCode;
                }
            }
            catch
            {
                // Every exception ends here, whether it comes from building the form or from the
                // network, so false does not say why the post failed.
                return false;
            }
        }
    }
}
