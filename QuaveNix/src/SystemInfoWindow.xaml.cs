/*
 * Support-request dialog that shows system details and any exception chain, prefills contact
 * fields from stored settings, and on submit posts a ticket to a help-desk service. The
 * constructor fills the rich text boxes and builds one HttpClient used by confirmContact's contact
 * lookups. submit saves the edited fields, runs confirmContact as a best-effort step, builds the
 * body, optionally mails a private-label address and attaches the system text, then hands the
 * ticket to FreshdeskService.PostTicketAsync.
 */
using System;
using System.Text;
using System.Windows;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Documents;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuaveNix
{
    public partial class SystemInfoWindow
    {
        /// <summary>
        /// Form model; with DataContext set to the window, bindings reach its fields through this
        /// property.
        /// </summary>
        public InputData Data { get; set; }
        /// <summary>
        /// Created once per window so every contact request shares the same base address and
        /// headers.
        /// </summary>
        private HttpClient client;

        public SystemInfoWindow()
            : this(null)
        {
        }

        public SystemInfoWindow(Exception ex)
        {
            InitializeComponent();
            this.DataContext = this;

            richTextSystemInfo.Document.Blocks.Clear();
            richTextSystemInfo.Document.Blocks.Add(new Paragraph(new Run(Utilities.GetSystemInformation())));

            if (ex != null)
            {
                // This prompt lands in messageTextBox, whose full text later forms the ticket
                // body, so it is sent along unless removed.
                messageTextBox.Document.Blocks.Add(new Paragraph(new Run($"QUAVENIX encountered an unknown error.{Environment.NewLine}If possible can you please add some information on what you were doing at the time of the error.")));
                // Walks the InnerException chain outermost first, one paragraph per level, each
                // with its message and stack trace.
                while (ex != null)
                {
                    richTextSystemInfo.Document.Blocks.Add(new Paragraph(new Run($"{ex.Message}{Environment.NewLine}{ex.StackTrace}")));
                    ex = ex.InnerException;
                }
            }
            client = new HttpClient();
            client.DefaultRequestHeaders.Clear();
            // Request paths below are relative and resolve against this base; with a trailing
            // slash, "contacts" is appended to the path rather than replacing its last segment.
            client.BaseAddress = Settings.ServiceAddress("https://helpdesk.example/api/v2/");
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", "YOUR_API_CREDENTIALS");

            // Prefills the form from stored settings; submit writes name, phone and company back
            // but not the email.
            Data = new InputData()
            {
                Email = QuaveNix.Data.MagIni.Email,
                Name = QuaveNix.Data.MagDataIni.ContactName,
                Phone = QuaveNix.Data.MagDataIni.ContactPhone,
                Company = QuaveNix.Data.MagDataIni.ContactCompany
            };
        }

        private static bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// If the user's email matches no contact but the stored admin email does, a new contact
        /// for the user is created under the admin's company. Any exception is swallowed, so the
        /// ticket is still posted.
        /// </summary>
        private async Task confirmContact(string emailText)
        {
            long company_id = 0;
            try
            {
                // Check user email
                HttpResponseMessage response = await client.GetAsync($"search/contacts?query=\"email:'{emailText}'\"");
                // total is the number of matches the search reported; zero sends control to the
                // admin lookup.
                var contacts = await response.Content.ReadAsAsync<Results<Contact>>();
                // The admin search runs only when the user is unknown and an admin email is
                // stored; if both are the same address the first search already found it, so
                // nothing is created.
                if (contacts.total == 0 && !string.IsNullOrWhiteSpace(QuaveNix.Data.MagIni.Email))
                {
                    // Check admin email
                    response = await client.GetAsync($"search/contacts?query=\"email:'{QuaveNix.Data.MagIni.Email}'\"");
                    contacts = await response.Content.ReadAsAsync<Results<Contact>>();

                    // Only the first admin match is used, and its Company_id decides which company
                    // the new contact joins.
                    if (contacts.total > 0)
                    {
                        // Get existing company.
                        company_id = contacts.results[0].Company_id.Value;

                        // Add new contact associated with company.
                        var contact = new Contact();
                        contact.Company_id = company_id;
                        contact.Email = emailText;
                        contact.Name = emailText;
                        contact.Custom_Fields = new Contact.CustomFields();
                        // Marks the new contact as unsubscribed through the service's custom
                        // field.
                        contact.Custom_Fields.Unsubscribe = true;

                        response = await client.PostAsJsonAsync("contacts", contact);
                        await response.Content.ReadAsAsync<Contact>();
                    }
                }
            }
            catch
            {
            }
        }

        private void alert(string msg)
        {
            System.Windows.Forms.MessageBox.Show(msg);
        }

        /// <summary>
        /// Runs on the UI thread across its awaits; the button stays disabled throughout, blocking
        /// a second submission, and is re-enabled only when posting fails.
        /// </summary>
        private async void submit(object sender, RoutedEventArgs e)
        {
            submitButton.IsEnabled = false;

            QuaveNix.Data.MagDataIni.ContactName = Data.Name;
            QuaveNix.Data.MagDataIni.ContactPhone = Data.Phone;
            QuaveNix.Data.MagDataIni.ContactCompany = Data.Company;

            string emailText = Data.Email.ToLower();

            await confirmContact(emailText);


            string subject = "Support Post from QuaveNix";

            // Header lines appear only for non-blank fields, with a blank line before the message
            // only if one was added; e.g. Name "Ann", Phone blank, Company "Acme" gives "Ann",
            // "Acme", an empty line, then the message.
            string body = string.Empty;
            if (!string.IsNullOrWhiteSpace(Data.Name))
                body += $"{Data.Name}{Environment.NewLine}";
            if (!string.IsNullOrWhiteSpace(Data.Phone))
                body += $"{Data.Phone}{Environment.NewLine}";
            if (!string.IsNullOrWhiteSpace(Data.Company))
                body += $"{Data.Company}{Environment.NewLine}";
            if (!string.IsNullOrWhiteSpace(body))
                body += Environment.NewLine;
            body += new TextRange(messageTextBox.Document.ContentStart, messageTextBox.Document.ContentEnd).Text;

            string ccEmail = Settings.PrivateLabelEMail;
            // When a private-label address is configured, the user's email is appended to the body
            // before the ticket is built, so both the email copy and the ticket include it.
            if (!string.IsNullOrWhiteSpace(ccEmail))
                body += $"{Environment.NewLine}{Environment.NewLine}{emailText}";

            var freshdeskTicket = new FreshdeskService.Ticket()
            {
                Email = emailText,
                Subject = subject,
                Description = body
            };
            if (!string.IsNullOrWhiteSpace(ccEmail))
            {
                // Sends the same subject and body by email, passing the user's address and the
                // private-label address.
                EMail.SendEmail(emailText, ccEmail, subject, body);

                freshdeskTicket.Subject = $"CC {freshdeskTicket.Subject}";
                freshdeskTicket.Status = 5;
            }

            if (systemInfoCheckBox.IsChecked ?? false)
            {
                string sysInfo = new TextRange(richTextSystemInfo.Document.ContentStart, richTextSystemInfo.Document.ContentEnd).Text;


                // The system text, including any exception details, goes as an ASCII-encoded
                // System Information.txt attachment.
                freshdeskTicket.Attachments = new List<FreshdeskService.Ticket.Attachment>()
                {
                    new FreshdeskService.Ticket.Attachment()
                    {
                        Name = "System Information.txt",
                        Contents = Encoding.ASCII.GetBytes(sysInfo)
                    }
                };
            }

            // PostTicketAsync reports success as a bool; on success the window closes, otherwise
            // the user is told and can retry with the same form contents.
            if (await FreshdeskService.PostTicketAsync(freshdeskTicket))
            {
                alert("Support request sent, expect a reponse via Email");
                this.Close();
            }
            else
            {
                alert("Cannot post this request, please check your internet connection or try again later");
                submitButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// JSON shape of a contact for the search and create requests; NullValueHandling.Ignore
        /// drops unset properties, so the create body carries only email, name, company_id and
        /// custom_fields.
        /// </summary>
        public class Contact
        {
            [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
            public string Email { get; set; }
            [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
            public long? Id { get; set; }
            [JsonProperty(PropertyName = "company_id", NullValueHandling = NullValueHandling.Ignore)]
            public long? Company_id { get; set; }
            [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
            public string Name { get; set; }
            [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
            public string Description { get; set; }
            [JsonProperty(PropertyName = "custom_fields", NullValueHandling = NullValueHandling.Ignore)]
            public CustomFields Custom_Fields { get; set; }

            public class CustomFields
            {
                [JsonProperty(PropertyName = "unsubscribe", NullValueHandling = NullValueHandling.Ignore)]
                public bool? Unsubscribe { get; set; }
            }
        }
        public class Ticket
        {
            [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
            public string Email { get; set; }
            [JsonProperty(PropertyName = "requester_id", NullValueHandling = NullValueHandling.Ignore)]
            public long? Requester_id { get; set; }
            [JsonProperty(PropertyName = "subject", NullValueHandling = NullValueHandling.Ignore)]
            public string Subject { get; set; }
            [JsonProperty(PropertyName = "status", NullValueHandling = NullValueHandling.Ignore)]
            public int? Status { get; set; }
            [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
            public string Description { get; set; }
            [JsonProperty(PropertyName = "priority", NullValueHandling = NullValueHandling.Ignore)]
            public int? Priority { get; set; }

            public class Attachment
            {
            }
        }

        /// <summary>
        /// Envelope of a search response: the matching items and the reported total, which
        /// confirmContact checks before reading results[0].
        /// </summary>
        public class Results<T>
        {
            public T[] results { get; set; }

            public int total { get; set; }
        }

        #region InputData class

        /// <summary>
        /// Bound form model: each setter ignores ordinal-equal values, otherwise stores the value
        /// and raises change events for Valid and the property itself; every error query re-runs
        /// the full rule set.
        /// </summary>
        public class InputData : IValidatableObject, IDataErrorInfo, INotifyPropertyChanged
        {
            #region Properties
            string email;
            public string Email
            {
                get
                {
                    return email;
                }
                set
                {
                    if (string.Equals(email, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    email = value;

                    // Valid depends on every field, so it is announced with each field change for
                    // bindings to re-read it.
                    this.OnPropertyChanged("Valid");
                    this.OnPropertyChanged("Email");
                }
            }

            string name;
            public string Name
            {
                get { return name; }
                set
                {
                    if (string.Equals(name, value, StringComparison.Ordinal))
                        return;

                    name = value;

                    this.OnPropertyChanged("Valid");
                    this.OnPropertyChanged("Name");
                }
            }

            string phone;
            public string Phone
            {
                get
                {
                    return phone;
                }
                set
                {
                    if (string.Equals(phone, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    phone = value;

                    this.OnPropertyChanged("Valid");
                    this.OnPropertyChanged("Phone");
                }
            }

            string company;
            public string Company
            {
                get
                {
                    return company;
                }
                set
                {
                    if (string.Equals(company, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    company = value;

                    this.OnPropertyChanged("Valid");
                    this.OnPropertyChanged("Company");
                }
            }

            public bool Valid
            {
                get
                {
                    return this.Error == null;
                }
            }

            /// <summary>
            /// Email must pass IsValidEmail, while name, phone and company need only be non-blank;
            /// each failure names its property in MemberNames for per-field lookup.
            /// </summary>
            public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
            {
                if (!IsValidEmail(this.Email))
                {
                    yield return new ValidationResult("Email is required", new[] { "Email" });
                }
                if (string.IsNullOrWhiteSpace(this.Name))
                {
                    yield return new ValidationResult("Name is required", new[] { "Name" });
                }
                if (string.IsNullOrWhiteSpace(this.Phone))
                {
                    yield return new ValidationResult("Phone is required", new[] { "Phone" });
                }
                if (string.IsNullOrWhiteSpace(this.Company))
                {
                    yield return new ValidationResult("Company is required", new[] { "Company" });
                }
            }

            /// <summary>
            /// IDataErrorInfo's object-level error: the indexer with an empty name, which collects
            /// every failing rule.
            /// </summary>
            public string Error
            {
                get
                {
                    return this[string.Empty];
                }
            }

            /// <summary>
            /// Joins by newline the messages whose MemberNames contain columnName, or all messages
            /// for a null or empty name; null when none apply, which WPF reads as valid. E.g. Email
            /// "bad" and Name blank give this["Email"] = "Email is required" and both messages from
            /// Error.
            /// </summary>
            public string this[string columnName]
            {
                get
                {
                    string error = null;
                    foreach (ValidationResult result in this.Validate(new ValidationContext(this, null, null)))
                    {
                        if (string.IsNullOrEmpty(columnName) || result.MemberNames.Contains(columnName))
                        {
                            if (!string.IsNullOrEmpty(error))
                            {
                                error += Environment.NewLine;
                            }

                            error += result.ErrorMessage;
                        }
                    }

                    return error;
                }
            }
            #endregion

            #region INotifyPropertyChanged Members

            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Lock-free add and remove: build a combined or reduced delegate from the current one
            /// and publish it with CompareExchange; if another thread swapped the field meanwhile,
            /// the loop retries.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler handler = this.propertyChanged;
                    PropertyChangedEventHandler previousHandler;
                    do
                    {
                        previousHandler = handler;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(previousHandler, value);
                        handler = Interlocked.CompareExchange(ref this.propertyChanged, newHandler, previousHandler);
                    } while (handler != previousHandler);
                }

                remove
                {
                    PropertyChangedEventHandler handler = this.propertyChanged;
                    PropertyChangedEventHandler previousHandler;
                    do
                    {
                        previousHandler = handler;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(previousHandler, value);
                        handler = Interlocked.CompareExchange(ref this.propertyChanged, newHandler, previousHandler);
                    } while (handler != previousHandler);
                }
            }

            /// <summary>
            /// Copies the field to a local first so a concurrent removal of the last handler cannot
            /// null it between the check and the call.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handlers = this.propertyChanged;
                if (handlers != null)
                {
                    handlers(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion
        }
        #endregion


    }
}
