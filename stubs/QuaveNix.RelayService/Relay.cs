// Stands in for the vendor's relay service, the server behind the program's FireService
// (irs/fire), AirService (irs/air), IrisService (irs/iris), SsaService (ssa), TinService (irs/tin)
// and FreshdeskService (api/v2/tickets), which can't be had here. It listens on 127.0.0.1, stores
// each upload in its folder and answers the statuses and ids from what it stored: a new upload is
// "Waiting" (FIRE) or "Received"; its status is then the verdict on the stored file (GOOD or BAD
// for FIRE, Accepted or Rejected for the others), with the id the agency would give it. TIN
// matching answers from the TIN received: nine digits match, anything else does not.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuaveNix.RelayService
{
    public class RelayException : Exception
    {
        public int StatusCode { get; }
        public RelayException(int statusCode, string message) : base(message) { StatusCode = statusCode; }
    }

    public class Relay : IDisposable
    {
        /// <summary>
        /// The paths of the e-file relays; each takes "POST {path}/" and "GET {path}/{id}/status".
        /// </summary>
        static readonly string[] EFileServices = { "irs/fire", "irs/air", "irs/iris", "ssa" };

        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();

        public string Folder { get; }
        /// <summary>
        /// "http://127.0.0.1:{port}/", once started.
        /// </summary>
        public string Address { get; private set; }

        public Relay(string folder)
        {
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
        }

        /// <summary>
        /// Starts listening on the port, or on a free one when it is 0.
        /// </summary>
        public void Start(int port = 0)
        {
            if (port == 0)
            {
                var tcpListener = new TcpListener(IPAddress.Loopback, 0);
                tcpListener.Start();
                port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
                tcpListener.Stop();
            }
            Address = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Address);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch { return; }
                    var _ = Task.Run(() => Reply(context));
                }
            });
        }

        public void Dispose()
        {
            if (listener.IsListening)
                listener.Stop();
            listener.Close();
        }

        void Reply(HttpListenerContext context)
        {
            int statusCode = 200;
            string body;
            try
            {
                byte[] request;
                using (var memoryStream = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(memoryStream);
                    request = memoryStream.ToArray();
                }
                lock (gate)
                {
                    body = JsonConvert.SerializeObject(Route(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Trim('/'), context.Request.ContentType, request, ref statusCode));
                }
                context.Response.ContentType = "application/json";
            }
            catch (RelayException ex)
            {
                statusCode = ex.StatusCode;
                body = ex.Message;
                context.Response.ContentType = "text/plain";
            }
            catch (Exception ex)
            {
                statusCode = 500;
                body = ex.ToString();
                context.Response.ContentType = "text/plain";
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = statusCode;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        object Route(string method, string path, string contentType, byte[] request, ref int statusCode)
        {
            if (method == "POST" && path == "irs/fire/status/refresh")
                return Refresh(JsonConvert.DeserializeObject<List<string>>(Encoding.UTF8.GetString(request)));
            if (method == "POST" && EFileServices.Contains(path))
                return Submit(path, Part.Read(contentType, request));
            var service = EFileServices.FirstOrDefault(s => path.StartsWith(s + "/") && path.EndsWith("/status"));
            if (method == "GET" && service != null)
                return Status(service, path.Substring(service.Length + 1, path.Length - service.Length - "/status".Length - 1));
            if (method == "POST" && path == "irs/tin")
                return MatchTin(JObject.Parse(Encoding.UTF8.GetString(request)));
            if (method == "POST" && path == "irs/tin/bulk")
                return SubmitBulkTins(JObject.Parse(Encoding.UTF8.GetString(request)));
            if (method == "GET" && path.StartsWith("irs/tin/bulk/"))
                return GetBulkTins(path.Substring("irs/tin/bulk/".Length));
            if (method == "POST" && path == "api/v2/tickets")
            {
                statusCode = 201;
                return PostTicket(Part.Read(contentType, request));
            }
            throw new RelayException(404, $"No such request: {method} /{path}");
        }

        #region E-files
        /// <summary>
        /// What is kept of an upload beside its files.
        /// </summary>
        class Submission
        {
            public Dictionary<string, string> Fields { get; set; } = new Dictionary<string, string>();
            public DateTime CreatedDate { get; set; }
            /// <summary>The upload's number among those of its service (from 1).</summary>
            public int Number { get; set; }
            /// <summary>When the status was first asked for: the verdict is dated then.</summary>
            public DateTime? CheckedDate { get; set; }
        }

        string SubmissionFolder(string service, string id) => Path.Combine(Folder, service.Replace('/', '-'), id);

        Submission Load(string service, string id)
        {
            var filename = Path.Combine(SubmissionFolder(service, id), "submission.json");
            if (!Guid.TryParse(id, out _) || !File.Exists(filename))
                throw new RelayException(404, $"No e-file {id}");
            return JsonConvert.DeserializeObject<Submission>(File.ReadAllText(filename));
        }

        void Save(string service, string id, Submission submission)
        {
            File.WriteAllText(Path.Combine(SubmissionFolder(service, id), "submission.json"), JsonConvert.SerializeObject(submission, Formatting.Indented));
        }

        object Submit(string service, List<Part> parts)
        {
            var id = parts.FirstOrDefault(p => p.Name == "id")?.Text;
            if (!Guid.TryParse(id, out _))
                throw new RelayException(400, "The id is missing or is not a GUID.");
            if (!parts.Any(p => p.Name == "file" && p.FileName != null))
                throw new RelayException(400, "No file was sent.");

            var folder = SubmissionFolder(service, id);
            var serviceFolder = Path.GetDirectoryName(folder);
            var submission = new Submission
            {
                CreatedDate = DateTime.UtcNow,
                Number = Directory.Exists(serviceFolder) ? Directory.GetDirectories(serviceFolder).Count(d => d != folder) + 1 : 1
            };
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            foreach (var part in parts)
            {
                if (part.FileName != null)
                {
                    submission.Fields[part.Name] = Path.GetFileName(part.FileName);
                    File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(part.FileName)), part.Data);
                }
                else
                {
                    submission.Fields[part.Name] = part.Text;
                }
            }
            Save(service, id, submission);

            string status = service == "irs/fire" ? "Waiting" : "Received";
            return Answer(service, id, submission, status, "Received by the relay service", submission.CreatedDate);
        }

        object Status(string service, string id)
        {
            var submission = Load(service, id);
            if (submission.CheckedDate == null)
            {
                submission.CheckedDate = DateTime.UtcNow;
                Save(service, id, submission);
            }
            var verdict = Check(service, id, submission);
            return Answer(service, id, submission, verdict.Key, verdict.Value, submission.CheckedDate);
        }

        /// <summary>
        /// The FIRE files among the ids whose status has not been asked for since they were
        /// uploaded: the program sets them back to "Waiting".
        /// </summary>
        object Refresh(List<string> ids)
        {
            return ids.Where(id => Guid.TryParse(id, out _) && File.Exists(Path.Combine(SubmissionFolder("irs/fire", id), "submission.json")))
                .Where(id => Load("irs/fire", id).CheckedDate == null)
                .ToList();
        }

        /// <summary>
        /// The answer the service classes read (FireService/AirService EFileStatus,
        /// SsaService.EFileStatus, IrisService.EFileStatus), with the ids the agency would give the
        /// upload.
        /// </summary>
        object Answer(string service, string id, Submission submission, string status, string statusDescription, DateTime? statusDate)
        {
            var fields = submission.Fields;
            var folder = SubmissionFolder(service, id);
            var file = Path.Combine(folder, fields["file"]);
            var answer = new JObject
            {
                ["id"] = id,
                ["createdDate"] = submission.CreatedDate,
                ["contactEmail"] = fields.ContainsKey("contactEmail") ? fields["contactEmail"] : null,
                ["status"] = status,
                ["statusDate"] = statusDate,
                ["statusDescription"] = statusDescription,
                ["originalFilename"] = fields["file"],
                ["fileLength"] = new FileInfo(file).Length,
                ["fileDate"] = submission.CreatedDate
            };
            bool Flag(string name) => fields.ContainsKey(name) && fields[name] == "True";
            switch (service)
            {
                case "irs/fire":
                    // ORIG/CORR/REPL, the transmitter's TCC from the T record and the upload's number
                    var tRecord = File.ReadLines(file).FirstOrDefault() ?? "";
                    int tccOffset = fields.ContainsKey("kind") && fields["kind"] == "1042S" ? 189 : 15;
                    var tcc = tRecord.Length >= tccOffset + 5 ? tRecord.Substring(tccOffset, 5).Trim() : "";
                    answer["irsFilename"] = $"{(Flag("isReplacement") ? "REPL" : Flag("isCorrection") ? "CORR" : "ORIG")}.{tcc}.{submission.Number:0000}";
                    break;
                case "irs/air":
                    // the receipt id: form, tax year and the upload's number, e.g. 1094C-25-00000001
                    var manifest = ReadXml(Path.Combine(folder, fields.ContainsKey("manifest") ? fields["manifest"] : ""));
                    var formType = Value(manifest, "FormTypeCd") ?? "1094/1095C";
                    var year = Value(manifest, "PaymentYr") ?? $"{submission.CreatedDate.Year - 1}";
                    answer["irsFilename"] = $"1094{formType.Last()}-{year.Substring(year.Length - 2)}-{submission.Number:00000000}";
                    break;
                case "irs/iris":
                    var transmission = ReadXml(file);
                    answer["receiptId"] = $"{Value(transmission, "TaxYr") ?? $"{submission.CreatedDate.Year - 1}"}-{submission.Number:00000000000}";
                    answer["uniqueTransmissionId"] = Value(transmission, "UniqueTransmissionId");
                    break;
                case "ssa":
                    answer["confirmationNumber"] = $"{submission.CreatedDate:yyMMdd}{submission.Number:000000}";
                    answer["wfId"] = $"WF{submission.Number:0000}";
                    answer["assignedFilename"] = $"W2REPORT.{submission.Number:0000}";
                    answer["isTest"] = Flag("isTest");
                    break;
            }
            return answer;
        }

        /// <summary>
        /// The verdict on the stored file: its status and description.
        /// </summary>
        KeyValuePair<string, string> Check(string service, string id, Submission submission)
        {
            var folder = SubmissionFolder(service, id);
            var file = Path.Combine(folder, submission.Fields["file"]);
            string error;
            switch (service)
            {
                case "irs/fire":
                    // Pub 1220: records of 750 positions, the last two the CR LF; Pub 1187: 1020
                    bool is1042S = submission.Fields.ContainsKey("kind") && submission.Fields["kind"] == "1042S";
                    error = CheckRecords(File.ReadAllText(file), "T", "F", is1042S ? 1020 : 748);
                    return new KeyValuePair<string, string>(error == null ? "GOOD" : "BAD", error ?? "GOOD");
                case "ssa":
                    // EFW2: records of 512 characters, from the RA (submitter) to the RF (final) record
                    error = CheckRecords(File.ReadAllText(file), "RA", "RF", 512);
                    break;
                case "irs/air":
                    var manifest = ReadXml(Path.Combine(folder, submission.Fields.ContainsKey("manifest") ? submission.Fields["manifest"] : ""));
                    var bytes = File.ReadAllBytes(file);
                    string checksum;
                    using (var md5 = MD5.Create())
                        checksum = BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "");
                    if (manifest == null)
                        error = "The manifest is missing or is not well-formed XML.";
                    else if (ReadXml(file) == null)
                        error = "The form data file is not well-formed XML.";
                    else if (Value(manifest, "AttachmentByteSizeNum") != bytes.Length.ToString())
                        error = "The AttachmentByteSizeNum of the manifest does not match the form data file.";
                    else if (!string.Equals(Value(manifest, "ChecksumAugmentationNum"), checksum, StringComparison.OrdinalIgnoreCase))
                        error = "The ChecksumAugmentationNum of the manifest does not match the form data file.";
                    else
                        error = null;
                    break;
                default: // irs/iris
                    var transmission = ReadXml(file);
                    var tcc = Value(transmission, "TransmitterControlCd");
                    if (transmission == null || transmission.Root.Name.LocalName != "IRTransmission")
                        error = "The file is not an IRTransmission.";
                    else if (Value(transmission, "UniqueTransmissionId") == null)
                        error = "The manifest has no UniqueTransmissionId.";
                    else if (tcc == null || tcc.Length != 5 || !tcc.All(char.IsLetterOrDigit))
                        error = $"The Transmitter Control Code (TCC) '{tcc}' is not valid.";
                    else
                        error = null;
                    break;
            }
            return new KeyValuePair<string, string>(error == null ? "Accepted" : "Rejected", error ?? "Accepted");
        }

        /// <summary>
        /// Null when the file's records (CR LF ended) all have the length and the file runs from
        /// the first record type to the last; else what is wrong.
        /// </summary>
        static string CheckRecords(string text, string first, string last, int length)
        {
            var records = text.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();
            if (records.Last() == "")
                records.RemoveAt(records.Count - 1);
            if (records.Count == 0 || !records[0].StartsWith(first))
                return $"The file does not begin with the {first} record.";
            for (int i = 0; i < records.Count; i++)
            {
                if (records[i].Length != length)
                    return $"Record {i + 1} is {records[i].Length} characters long before its line end, not {length}.";
            }
            if (!records.Last().StartsWith(last))
                return $"The file does not end with the {last} record.";
            return null;
        }

        static XDocument ReadXml(string filename)
        {
            try { return XDocument.Load(filename); }
            catch { return null; }
        }

        /// <summary>
        /// The value of the first element of the name, in any namespace.
        /// </summary>
        static string Value(XDocument document, string localName)
        {
            return document?.Descendants().FirstOrDefault(e => e.Name.LocalName == localName)?.Value;
        }
        #endregion

        #region TIN matching
        /// <summary>
        /// The IRS TIN matching codes the answer computes from the TIN: 0 for a TIN of nine digits
        /// (dashes and blanks aside), 1 for anything else.
        /// </summary>
        static int TinCode(string tin)
        {
            var digits = new string((tin ?? "").Where(c => c != '-' && c != ' ').ToArray());
            return digits.Length == 9 && digits.All(char.IsDigit) ? 0 : 1;
        }

        static string TinDescription(int code) => code == 0 ? "TIN and Name combination matches IRS records" : "TIN was missing or TIN not 9-digit numeric";

        /// <summary>
        /// Any nine-digit TIN gets code 0 whatever the name. IRS TIN matching, by contrast,
        /// compares the name and TIN pair with its records and has further codes, such as for a TIN
        /// that was not issued or a pair that does not match.
        /// </summary>
        object MatchTin(JObject request)
        {
            int code = TinCode((string)request["tin"]);
            return new JObject
            {
                ["tin"] = request["tin"],
                ["name"] = request["name"],
                ["tinType"] = request["tinType"],
                ["responseCode"] = code,
                ["responseDescription"] = TinDescription(code)
            };
        }

        object SubmitBulkTins(JObject request)
        {
            var id = (string)request["id"];
            if (!Guid.TryParse(id, out _))
                throw new RelayException(400, "The id is missing or is not a GUID.");
            Directory.CreateDirectory(Path.Combine(Folder, "irs-tin"));
            File.WriteAllText(Path.Combine(Folder, "irs-tin", id + ".json"), request.ToString());
            return new JObject { ["trackingNumber"] = id, ["submitDate"] = DateTime.UtcNow.ToString("o"), ["message"] = $"{request["items"]?.Count() ?? 0} TINs received" };
        }

        object GetBulkTins(string id)
        {
            var filename = Path.Combine(Folder, "irs-tin", id + ".json");
            if (!Guid.TryParse(id, out _) || !File.Exists(filename))
                throw new RelayException(404, $"No TIN matching request {id}");
            var items = new JArray();
            foreach (JObject item in JObject.Parse(File.ReadAllText(filename))["items"] ?? new JArray())
            {
                item["code"] = TinCode((string)item["tin"]).ToString();
                items.Add(item);
            }
            return new JObject { ["items"] = items };
        }
        #endregion

        #region Support tickets
        /// <summary>
        /// Stores the ticket (its fields and attachments); a ticket without a valid e-mail address
        /// is refused, as the helpdesk does.
        /// </summary>
        object PostTicket(List<Part> parts)
        {
            var email = parts.FirstOrDefault(p => p.Name == "email")?.Text;
            if (email == null || !email.Contains("@"))
                throw new RelayException(400, "{\"description\":\"Validation failed\",\"errors\":[{\"field\":\"email\",\"message\":\"It should be a valid email address.\",\"code\":\"invalid_value\"}]}");

            var ticketsFolder = Path.Combine(Folder, "tickets");
            Directory.CreateDirectory(ticketsFolder);
            int number = Directory.GetDirectories(ticketsFolder).Length + 1;
            var folder = Path.Combine(ticketsFolder, number.ToString());
            Directory.CreateDirectory(folder);
            var ticket = new JObject { ["id"] = number };
            var attachments = new JArray();
            foreach (var part in parts)
            {
                if (part.FileName != null)
                {
                    attachments.Add(Path.GetFileName(part.FileName));
                    File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(part.FileName)), part.Data);
                }
                else
                {
                    ticket[part.Name] = part.Text;
                }
            }
            ticket["attachments"] = attachments;
            File.WriteAllText(Path.Combine(folder, "ticket.json"), ticket.ToString());
            return ticket;
        }
        #endregion
    }
}
