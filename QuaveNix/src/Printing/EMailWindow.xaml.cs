/*
 * Collects a sender address, subject and message for one payer and remembers them per payer record
 * number. It then emails each payee with a valid address a PDF of their tax form. ShowDialog must
 * be called first, because the email button relies on the context, payer and payees it stores. The
 * button asks the remote service whether the sender address is verified. If it is, the window
 * closes and EmailPayees runs on a background task behind a progress window; otherwise an
 * invitation is requested for that address. EmailPayees refills a one-row DataTable per payee,
 * renders it to a temporary PDF on the UI thread, uploads the file and then posts the message.
 */
using QuaveNix.Data;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using MessageBox = System.Windows.MessageBox;

namespace QuaveNix.Printing
{
    /// <summary>
    /// Interaction logic for EMailWindow.xaml
    /// </summary>
    public partial class EMailWindow : Window
    {
        /// <summary>
        /// Base address from which every status, invite, upload and send request URL in this class
        /// is built.
        /// </summary>
        private const string BASEURL = "https://api.quavenix.example";

        /// <summary>
        /// Set by ShowDialog; EmailPayees takes its connection string from here and calls
        /// SaveChanges on it after each sent email.
        /// </summary>
        private QuaveNixContext context;
        private Payer payer;
        private IEnumerable<Payee> payees;
        private ConcurrentDictionary<int, ReportViewer> cache = new ConcurrentDictionary<int, ReportViewer>();

        public EMailWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the arguments for the button handler, prefills the three text boxes and shows the
        /// window modally. Each box takes the value saved under a key ending in the payer's record
        /// number and falls back to a default when that value is blank. With a null payer the key
        /// ends in a bare dash, e.g. "Email-".
        /// </summary>
        public bool? ShowDialog<T>(QuaveNixContext context, Payer payer, IEnumerable<T> payees) where T : Payee
        {
            this.context = context;
            this.payer = payer;
            this.payees = payees;

            fromEmailTextBox.Text = MagIni.Read($"Email-{payer?.RecordNumber}", "Global Settings");
            if (string.IsNullOrWhiteSpace(fromEmailTextBox.Text))
                fromEmailTextBox.Text = payer?.Email;

            subjectTextBox.Text = MagIni.Read($"EmailSubject-{payer?.RecordNumber}", "Global Settings");
            if (string.IsNullOrWhiteSpace(subjectTextBox.Text))
                subjectTextBox.Text = "Important Tax Return Document";

            // Saved bodies hold line breaks as "||" (see emailButton_Click), so they are turned
            // back into newlines here.
            messageTextBox.Text = MagIni.Read($"EmailBody-{payer?.RecordNumber}", "Global Settings")?.Replace("||", Environment.NewLine);
            if (string.IsNullOrWhiteSpace(messageTextBox.Text))
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine("Dear Recipient:");
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine($"Your tax return document for tax year {QuaveNix.Settings.ReportYear} is now available online.");
                sb.AppendLine();
                // EmailPayees matches this exact link text and appends each payee's IDs to it, so
                // a body where the link is changed gets no per-payee link.
                sb.AppendLine("Click this link or paste it into your browser to access: https://taxforms.quavenix.example/Forms");
                sb.AppendLine();
                sb.AppendLine("The last 4 digits of your Tax ID number (SSN or EIN) is your password to open and print the document");
                sb.AppendLine();
                sb.AppendLine("If we do not receive confirmation that you opened the link, under IRS rules, we must send your copy by regular US Mail.");
                sb.AppendLine();
                // The signature block is added only when a payer is known.
                if (payer != null)
                {
                    sb.AppendLine(payer.Name);
                    if (!string.IsNullOrWhiteSpace(payer.Name2))
                        sb.AppendLine(payer.Name2);

                    sb.AppendLine(payer.Address);
                    if (!string.IsNullOrWhiteSpace(payer.Address2))
                        sb.AppendLine(payer.Address2);

                    sb.AppendLine(payer.City + ", " + payer.State + "  " + payer.Zip);
                    sb.AppendLine(payer.Email);
                }

                messageTextBox.Text = sb.ToString();
            }
            return base.ShowDialog();
        }

        /// <summary>
        /// Returns the service's status for a sender address with the surrounding JSON quotes
        /// trimmed, so a verified address yields Success. GetStringAsync throws on a non-success
        /// HTTP status.
        /// </summary>
        private async Task<string> GetEmailStatus(string email)
        {
            using (var httpClient = new HttpClient())
            {
                var returnString = await httpClient.GetStringAsync($"{BASEURL}/Emails/{email}/status");
                return returnString.Trim('"');
            }
        }
        /// <summary>
        /// Asks the service to send a verification email to the address; the caller ignores the
        /// returned text.
        /// </summary>
        private async Task<string> InviteEmail(string email)
        {
            using (var httpClient = new HttpClient())
            {
                var returnString = await httpClient.GetStringAsync($"{BASEURL}/Emails/{email}/invite");
                return returnString.Trim('"');
            }
        }

        /// <summary>
        /// The texts are saved before anything is sent, so they are remembered even if the check or
        /// sending fails.
        /// </summary>
        private async void emailButton_Click(object sender, RoutedEventArgs e)
        {
            MagIni.Write($"Email-{payer?.RecordNumber}", fromEmailTextBox.Text, "Global Settings");
            MagIni.Write($"EmailSubject-{payer?.RecordNumber}", subjectTextBox.Text, "Global Settings");
            // Newlines become "||" so the body fits in one saved value; ShowDialog reverses this.
            MagIni.Write($"EmailBody-{payer?.RecordNumber}", messageTextBox.Text.Replace(Environment.NewLine, "||"), "Global Settings");

            var emailStatus = await GetEmailStatus(fromEmailTextBox.Text);
            // Any reply other than exactly Success is treated as an unverified sender.
            if (emailStatus == "Success")
            {
                Close();

                // The progress window gets this window's owner because this window has just been
                // closed.
                ProgressWindow progressWindow = new ProgressWindow() { Owner = this.Owner };
                // Sending runs on a thread-pool task so the modal progress window below keeps
                // responding. The task reaches the UI only through progressWindow's Dispatcher.
                Task processTask = Task.Run(async () =>
                {
                    int numberOfPayees;
                    try
                    {
                        numberOfPayees = await EmailPayees();
                    }
                    catch (Exception ex)
                    {
                        progressWindow.Dispatcher.Invoke(() => progressWindow.Close());
                        progressWindow.Dispatcher.Invoke(() => MessageBox.Show(ex.Message));
                        return;
                    }
                    progressWindow.Dispatcher.Invoke(() => progressWindow.Close());
                    // A negative count means EmailPayees stopped after the send was refused and
                    // has already shown its own prompt, so no total is shown.
                    if (numberOfPayees >= 0)
                        progressWindow.Dispatcher.Invoke(() => MessageBox.Show($"Sent {numberOfPayees} E-Mails"));
                });
                // Blocks until the task closes the progress window.
                progressWindow.ShowDialog();
            }
            else
            {
                await InviteEmail(fromEmailTextBox.Text);
                MessageBox.Show($"In order for us to send emails to your clients we need you do go through a small verification process so we know you are you.\n\nAn email has been sent to '{fromEmailTextBox.Text}'.  Click the link within that email as a confirmation and try again.");
            }
        }

        /// <summary>
        /// Returns the number of payees emailed, or -1 when the service refused a send and the loop
        /// stopped. An exception for a single payee is collected and listed at the end instead of
        /// ending the loop. This runs off the UI thread, so every use of the report window and the
        /// text boxes goes through Dispatcher.Invoke.
        /// </summary>
        private async Task<int> EmailPayees()
        {
            int numberOfEmails = 0;

            DataSet dataSet = new DataSet();
            Dictionary<DataColumn, System.Reflection.PropertyInfo> payeeColumnMappings = new Dictionary<DataColumn, PropertyInfo>();

            DataTable payeesDataTable;
            // Only the table schema is loaded, not its rows; the connection serves FillSchema
            // alone.
            using (OleDbConnection conn = new OleDbConnection(context.Database.Connection.ConnectionString))
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter($"SELECT * FROM {QuaveNixContext.GetTableName(payer.FileType)}", conn);

                // FillSchema returns the tables it added. The first is the payee table, which is
                // also dataSet.Tables[0], the table the report request carries.
                payeesDataTable = adapter.FillSchema(dataSet, SchemaType.Source, $"{QuaveNixContext.GetTableName(payer.FileType)}").First();

                PropertyInfo[] payeeProperties = payer.GetPayeesType().GetProperties();

                // Pairs each column with a payee property by converted name, ignoring case.
                // Columns with no matching property are left unset in each row.
                foreach (DataColumn column in payeesDataTable.Columns)
                {
                    var property = payeeProperties.FirstOrDefault(p => string.Equals(p.Name, Utilities.ConvertToNewFieldName(column.ColumnName), StringComparison.CurrentCultureIgnoreCase));
                    if (property != null)
                        payeeColumnMappings.Add(column, property);
                }

                // Payer fields are not in the payee table, so these extra columns carry them into
                // each row.
                payeesDataTable.Columns.Add("PayerEin", typeof(string));
                payeesDataTable.Columns.Add("PayerName", typeof(string));
                payeesDataTable.Columns.Add("PayerName2", typeof(string));
                payeesDataTable.Columns.Add("PayerAddress", typeof(string));
                payeesDataTable.Columns.Add("PayerAddress2", typeof(string));
                payeesDataTable.Columns.Add("PayerCity", typeof(string));
                payeesDataTable.Columns.Add("PayerState", typeof(string));
                payeesDataTable.Columns.Add("PayerZip", typeof(string));
                payeesDataTable.Columns.Add("PayerPhone", typeof(string));
                payeesDataTable.Columns.Add("PayerFatca", typeof(string));

                // StNumber columns exist only when the matching St column exists; the fill step
                // below checks the same condition before writing to them.
                if (payeesDataTable.Columns.Contains("St1"))
                    payeesDataTable.Columns.Add("StNumber1", typeof(string));
                if (payeesDataTable.Columns.Contains("St2"))
                    payeesDataTable.Columns.Add("StNumber2", typeof(string));
                // For 1042S these columns go onto dataSet.Tables[0], the same table as
                // payeesDataTable. StateNumber1 is only filled when the table has StateName1 and
                // no St1.
                if (string.Equals(payer.FileType, "1042S", StringComparison.CurrentCultureIgnoreCase))
                {
                    dataSet.Tables[0].Columns.Add("StateNumber1", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentProRata", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentCountryCode", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentCountryCodeOther", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentGIIN", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentForeignTin", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentStatus3", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentStatus4", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentChapter3", typeof(string));
                    dataSet.Tables[0].Columns.Add("PayerWHAgentChapter4", typeof(string));
                }
            }

            // One request serves all payees; its DataSet holds the table that is refilled for each
            // payee before rendering.
            ReportRequest request = new ReportRequest();
            request.ReportName = $"QuaveNix.Printing.Forms.Form{payer.FileType}.rdlc";
            request.Copy = "B";
            request.ShowInstructions = false;
            request.PrePrinted = false;
            request.Year = Utilities.CurrentYearString;
            request.MaskTin = true;
            request.Evaluation = !Settings.IsActivated;
            request.EMailing = true;
            request.DataSet = dataSet;

            ReportWindow reportWindow = null;
            // The report window is created on the UI thread because it is a WPF window used only
            // through the Dispatcher.
            Dispatcher.Invoke(() => reportWindow = new ReportWindow());
            var errors = new List<string>();


            // The try is the loop body, so an exception for one payee is recorded and the loop
            // moves to the next.
            foreach (var payee in payees)
                try
                {
                    // Payees with an invalid address are skipped without an error entry and are
                    // not counted.
                    if (payee.EmailIsValid)
                    {
                        // Clearing first keeps exactly one row in the table, so each rendered PDF
                        // holds only this payee's form.
                        payeesDataTable.Clear();
                        DataRow row = payeesDataTable.NewRow();

                        row["PayerEin"] = payer.Ein;
                        row["PayerName"] = payer.Name;
                        row["PayerName2"] = payer.Name2;
                        row["PayerAddress"] = payer.Address;
                        row["PayerAddress2"] = payer.Address2;
                        row["PayerCity"] = payer.City;
                        row["PayerState"] = payer.State;
                        row["PayerZip"] = payer.Zip;
                        row["PayerPhone"] = payer.Phone;
                        row["PayerFatca"] = payee.Payer.Fatca;

                        if (string.Equals(payer.FileType, "1042S", StringComparison.CurrentCultureIgnoreCase))
                        {
                            row["PayerWHAgentProRata"] = payee.Payer.WHAgentProRata;
                            row["PayerWHAgentCountryCode"] = payee.Payer.WHAgentCountryCode;
                            row["PayerWHAgentCountryCodeOther"] = payee.Payer.WHAgentCountryCodeOther;
                            row["PayerWHAgentGIIN"] = payee.Payer.WHAgentGIIN;
                            row["PayerWHAgentForeignTin"] = payee.Payer.WHAgentForeignTin;
                            row["PayerWHAgentStatus3"] = payee.Payer.WHAgentStatus3;
                            row["PayerWHAgentStatus4"] = payee.Payer.WHAgentStatus4;
                            row["PayerWHAgentChapter3"] = payee.Payer.WHAgentChapter3;
                            row["PayerWHAgentChapter4"] = payee.Payer.WHAgentChapter4;
                        }

                        foreach (KeyValuePair<DataColumn, PropertyInfo> mapping in payeeColumnMappings)
                        {
                            var value = mapping.Value.GetValue(payee);
                            // A RecipDOB value that is not a date becomes null, and therefore
                            // DBNull below.
                            if (string.Equals(mapping.Key.ColumnName, "RecipDOB", StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (!Utilities.IsDate(value?.ToString()))
                                    value = null;
                            }

                            // DataRow cells take DBNull.Value rather than null for missing values.
                            row[mapping.Key] = value ?? DBNull.Value;
                        }


                        // These lookups read St1, StateName1 and St2 from the row, so they must
                        // follow the property copy above.
                        if (payeesDataTable.Columns.Contains("St1"))
                            row["StNumber1"] = payee.Payer.GetStateNumber(row["St1"]?.ToString());
                        else if (payeesDataTable.Columns.Contains("StateName1"))
                            row["StateNumber1"] = payee.Payer.GetStateNumber(row["StateName1"]?.ToString());
                        if (payeesDataTable.Columns.Contains("St2"))
                            row["StNumber2"] = payee.Payer.GetStateNumber(row["St2"]?.ToString());

                        payeesDataTable.Rows.Add(row);

                        string fromEmail = null;
                        string subject = null;
                        string body = null;
                        // GetTempFileName creates an empty file, which SaveToPDF then writes.
                        string filename = Path.GetTempFileName();
                        // Rendering, saving and reading the text boxes happen together on the UI
                        // thread; the captured values are used after the call returns.
                        Dispatcher.Invoke(() =>
                        {
                            reportWindow.Run(request);
                            reportWindow.SaveToPDF(filename);

                            fromEmail = fromEmailTextBox.Text.ToLower();
                            subject = subjectTextBox.Text;
                            body = messageTextBox.Text;
                        });

                        using (var client = new HttpClient())
                        using (var fileStream = new FileStream(filename, FileMode.Open))
                        {
                            var content = new StreamContent(fileStream);
                            content.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");

                            // The last four TIN characters become the access code that the default
                            // body calls the password, e.g. a Tin of 123456789 gives 6789. A Tin
                            // shorter than four characters throws, and the payee is recorded in
                            // errors.
                            string code = payee.Tin.Substring(payee.Tin.Length - 4);

                            // Uploads the PDF under the payer and payee Ids with descriptions that
                            // show masked TINs. When the upload is refused, the payee gets no
                            // error entry and the count does not change.
                            var httpResponseMessage = await client.PostAsync($"{BASEURL}/Emails/{payee.Payer.Id}/{payee.Id}?code={code}&description={Uri.EscapeDataString(payee.Name)} {Utilities.MaskTin(payee.Tin)} ({payee.Account})&payerDescription={Uri.EscapeDataString(payee.Payer.Name)} {Utilities.MaskTin(payee.Payer.Ein)} ({payee.Payer.FileType})", content);

                            if (httpResponseMessage.IsSuccessStatusCode)
                            {
                                // Sends the message itself; the known form link in the body gains
                                // an IDs query string that points at this payee's upload.
                                if ((await client.PostAsJsonAsync($"{BASEURL}/Emails", new
                                {
                                    PayerId = payee.Payer.Id,
                                    PayeeId = payee.Id,
                                    FromEmail = fromEmail,
                                    ToEmails = new string[] { payee.Email },
                                    Subject = subject,
                                    Body = body.Replace("https://taxforms.quavenix.example/Forms", $"https://taxforms.quavenix.example/Forms?IDs={payee.Payer.Id}/{payee.Id}")
                                })).IsSuccessStatusCode)
                                {
                                    // The flags are saved per payee, so they persist even if a
                                    // later payee fails.
                                    payee.EmailSent = "Y";
                                    payee.EmailConfirmed = "N";
                                    context.SaveChanges();
                                    numberOfEmails++;
                                }
                                else
                                {
                                    // A refused send marks the run with -1 and stops the loop
                                    // after offering to request authorization.
                                    numberOfEmails = -1;
                                    Dispatcher.Invoke(() =>
                                    {
                                        if (MessageBox.Show("For security reasons there is an authorization process that needs to be completed in order for QUAVENIX to send E-Mails on your behalf." + Environment.NewLine + "Would you like to request authorization?",
                                            "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                        {
                                            // Opens an info window prefilled with an authorization
                                            // request that names the sender address.
                                            if (new SystemInfoWindow() { Owner = this.Owner, messageTextBox = { Document = { Blocks = { new Paragraph(new Run($"Please authorize QUAVENIX to send E-Mails on my behalf from {fromEmailTextBox.Text}")) } } } }.ShowDialog() == true)
                                            {
                                                MessageBox.Show("We will contact you shortly with the steps to complete the authorization process.");
                                            }
                                        }
                                    });
                                    break;
                                }
                            }
                        }
                        // Runs after the using blocks end, so the file stream is already closed
                        // when the temporary PDF is deleted.
                        File.Delete(filename);
                    }
                }
                catch (Exception ex)
                {
                    // Each entry pairs the payee name with the exception message for the summary
                    // below.
                    errors.Add($"{payee.Name}: {ex.Message}");
                }

            // The report viewer is disposed explicitly before its window closes, and any collected
            // failures are listed in one message on the UI thread.
            Dispatcher.Invoke(() =>
            {
                reportWindow.reportViewer.Dispose();
                reportWindow.Close();
                if (errors.Count > 0)
                    MessageBox.Show($"Not sent to {errors.Count} recipients:{Environment.NewLine}{string.Join(Environment.NewLine, errors)}");
            });

            return numberOfEmails;
        }
    }
}
