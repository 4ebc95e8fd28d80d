/*
 * Posts a ticket with one attachment through FreshdeskService.PostTicketAsync to the local relay
 * started by TestRelay, then reads back what the relay wrote to disk. The relay keeps each ticket
 * in its own folder under tickets, as ticket.json plus one file per attachment, and the test
 * checks both; a second post with a bad e-mail address must come back false.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The support ticket of the System Information window, posted to the relay service
    /// replacement on this machine.
    /// </summary>
    public class SupportTicketTests
    {
        [Fact]
        public async Task TicketIsPostedWithItsAttachmentAndARefusalIsReported()
        {
            // Naming TestRelay.Relay first starts the relay and points the service address at it
            // before the post.
            var relay = TestRelay.Relay;
            var ticket = new FreshdeskService.Ticket()
            {
                Email = "user@example.com",
                Subject = "CC Support Post from QuaveNix",
                Description = "It stopped.",
                Status = 5,
                Attachments = new List<FreshdeskService.Ticket.Attachment>()
                {
                    new FreshdeskService.Ticket.Attachment() { Name = "System Information.txt", Contents = Encoding.ASCII.GetBytes("OS: test") }
                }
            };

            Assert.True(await FreshdeskService.PostTicketAsync(ticket));

            // Single expects exactly one ticket folder under the relay's tickets folder.
            var folder = Directory.GetDirectories(Path.Combine(relay.Folder, "tickets")).Single();
            var stored = JObject.Parse(File.ReadAllText(Path.Combine(folder, "ticket.json")));
            Assert.Equal("user@example.com", (string)stored["email"]);
            Assert.Equal("CC Support Post from QuaveNix", (string)stored["subject"]);
            Assert.Equal("It stopped.", (string)stored["description"]);
            // The numeric status 5 is read back from the JSON as the string "5".
            Assert.Equal("5", (string)stored["status"]);
            // The attachment's name becomes its file name and its bytes the file's contents.
            Assert.Equal("OS: test", File.ReadAllText(Path.Combine(folder, "System Information.txt")));

            // the helpdesk refuses a ticket without a valid e-mail address
            ticket.Email = "user";
            // The refusal shows up as a false result from PostTicketAsync.
            Assert.False(await FreshdeskService.PostTicketAsync(ticket));
        }
    }
}
