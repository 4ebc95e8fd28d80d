using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The support ticket of the System Information window, posted to a helpdesk service on this
    /// machine.
    /// </summary>
    public class SupportTicketTests
    {
        [Fact]
        public async Task TicketIsPostedWithItsAttachmentAndARefusalIsReported()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/api/v2/");
            server.Start();
            Settings.SupportServiceAddress = $"http://127.0.0.1:{port}/api/v2/";
            try
            {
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

                var received = server.GetContextAsync();
                var posted = FreshdeskService.PostTicketAsync(ticket);
                Assert.Same(received, await Task.WhenAny(received, posted));
                var context = await received;
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.StatusCode = 201;
                context.Response.Close();

                Assert.True(await posted);
                Assert.Equal("POST", context.Request.HttpMethod);
                Assert.Equal("/api/v2/tickets", context.Request.Url.AbsolutePath);
                Assert.Contains("user@example.com", body);
                Assert.Contains("CC Support Post from QuaveNix", body);
                Assert.Contains("name=status", body.Replace("\"", ""));
                Assert.Contains("System Information.txt", body);
                Assert.Contains("OS: test", body);

                posted = FreshdeskService.PostTicketAsync(ticket);
                context = await server.GetContextAsync();
                context.Response.StatusCode = 500;
                context.Response.Close();
                Assert.False(await posted);
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
