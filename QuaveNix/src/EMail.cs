using System;
using System.Configuration;
using System.Net;
using System.Net.Mail;

namespace QuaveNix {
    /// <summary>This has an email send function</summary>
    public static class EMail {
        /// <summary>Sends the message through the mail server on port 8080, signed in with the
        /// SmtpUser and SmtpPassword of the program's appSettings</summary>
        public static bool SendEmail(MailMessage mailMessage) {
            try {
                // Timeout is in milliseconds, so a send taking over one second fails.
                using (var client = new SmtpClient("smtp.mailhost.example", 8080) {
                    Timeout = 1000,
                    Credentials = new NetworkCredential(ConfigurationManager.AppSettings["SmtpUser"], ConfigurationManager.AppSettings["SmtpPassword"]),
                }) {client.Send(mailMessage);
                }
                return true;
            }
            catch (Exception ex) {
                // Errors are written to the console and reported only through the false return.
                Console.WriteLine( ex.ToString());
                return false;
            }
        }

        public static bool SendEmail(string from, string to, string subject, string body) {
            // Sender is fixed while replies go back to the given from address.
            using (var mailMessage = new MailMessage(
	            from, 
	            to,
	            subject,
	            body
			){
				Sender = new MailAddress("support@mailhost.example"),
				ReplyToList = {from},
			}){
                // The message is disposed after sending, whether or not the send succeeded.
                return SendEmail(mailMessage);
            }
        }
    }
}
