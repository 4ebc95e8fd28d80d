// Part of the relay service replacement: reads the multipart/form-data bodies the program posts
// (the e-file uploads and the support tickets). A part sent gzip-compressed, either marked by
// Content-Encoding (FireService) or as the stored gzip bytes of an attachment (AirService,
// SsaService, IrisService), is inflated.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace QuaveNix.RelayService
{
    /// <summary>
    /// Read takes the boundary parameter from the content type, or throws a 400 RelayException if
    /// there is none. It then byte-searches the body for each delimiter, reading a part's headers
    /// up to the blank line and its data up to the CR LF before the next delimiter. The closing
    /// "--boundary--" has no later delimiter, so the loop stops there. A part is inflated when
    /// Content-Encoding mentions gzip or when its data starts with 1F 8B.
    /// </summary>
    public class Part
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public string Text => Encoding.UTF8.GetString(Data);

        public static List<Part> Read(string contentType, byte[] body)
        {
            var boundary = contentType?.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase));
            if (boundary == null)
                throw new RelayException(400, "The request is not multipart/form-data.");
            var delimiter = Encoding.ASCII.GetBytes("--" + boundary.Substring(9).Trim('"'));

            var parts = new List<Part>();
            int start = IndexOf(body, delimiter, 0);
            while (start >= 0)
            {
                int headersStart = start + delimiter.Length + 2;
                int next = IndexOf(body, delimiter, headersStart);
                if (next < 0)
                    break;
                int headersEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), headersStart);
                var part = new Part();
                bool gzip = false;
                foreach (var header in Encoding.UTF8.GetString(body, headersStart, headersEnd - headersStart).Split(new[] { "\r\n" }, StringSplitOptions.None))
                {
                    if (header.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var parameter in header.Split(';').Select(p => p.Trim()).Where(p => p.Contains("=")))
                        {
                            var value = parameter.Substring(parameter.IndexOf('=') + 1).Trim('"');
                            if (parameter.StartsWith("name=", StringComparison.OrdinalIgnoreCase))
                                part.Name = value;
                            else if (parameter.StartsWith("filename=", StringComparison.OrdinalIgnoreCase))
                                part.FileName = value;
                        }
                    }
                    else if (header.StartsWith("Content-Encoding:", StringComparison.OrdinalIgnoreCase))
                    {
                        gzip = header.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) >= 0;
                    }
                }
                // the part's data ends with the CR LF before the next delimiter
                part.Data = body.Skip(headersEnd + 4).Take(next - 2 - (headersEnd + 4)).ToArray();
                if (gzip || (part.Data.Length > 2 && part.Data[0] == 0x1f && part.Data[1] == 0x8b))
                {
                    part.Data = Inflate(part.Data);
                }
                parts.Add(part);
                start = next;
            }
            return parts;
        }

        static byte[] Inflate(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                {
                    gzip.CopyTo(output);
                }
                return output.ToArray();
            }
        }

        static int IndexOf(byte[] data, byte[] value, int start)
        {
            for (int i = start; i <= data.Length - value.Length; i++)
            {
                int j = 0;
                while (j < value.Length && data[i + j] == value[j])
                    j++;
                if (j == value.Length)
                    return i;
            }
            return -1;
        }
    }
}
