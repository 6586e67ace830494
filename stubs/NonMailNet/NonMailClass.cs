// Stand-in for the NonMailNet mail library (NonMailNet.NonMailClass), which is not served.
// Written from its one caller (AlneNix, MailSender.cs ReceiveSCM): PopRecv logs in to a
// POP3 server, runs one command and gives back its answer (for RETR the whole message), and
// PopData takes a message apart into its addresses, subject, text body and first attachment,
// which it saves to a temporary file for the caller to move.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace NonMailNet
{
    /// <summary>
    /// POP3 receive and MIME parse.
    /// </summary>
    public class NonMailClass
    {
        // Bytes of the message are kept one char per byte until a part's charset is known.
        private static readonly Encoding Raw = Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Connects to the POP3 server, logs in (USER/PASS, or APOP when apop is true), sends
        /// command and returns its answer. Commands whose answer has several lines (RETR, TOP,
        /// and LIST/UIDL without argument) return the lines without the status line and without
        /// the closing "."; other commands return the status line. An "-ERR" answer throws.
        /// security "SSL" (or useSsl) opens the connection with SSL/TLS.
        /// </summary>
        public string PopRecv(string hostName, int portNumber, string user, string password, string command,
            bool apop, bool useSsl, string security)
        {
            using (TcpClient client = new TcpClient())
            {
                client.ReceiveTimeout = 10000;
                client.SendTimeout = 10000;
                client.Connect(hostName, portNumber);
                Stream stream = client.GetStream();
                if (useSsl || string.Equals(security, "SSL", StringComparison.OrdinalIgnoreCase))
                {
                    SslStream ssl = new SslStream(stream);
                    ssl.AuthenticateAsClient(hostName);
                    stream = ssl;
                }
                try
                {
                    string greeting = ReadStatus(stream);
                    if (apop)
                    {
                        Match m = Regex.Match(greeting, "<[^>]*>");
                        if (!m.Success)
                        {
                            throw new IOException("POP3 server offers no APOP: " + greeting);
                        }
                        Command(stream, "APOP " + user + " " + Md5Hex(m.Value + password));
                    }
                    else
                    {
                        Command(stream, "USER " + user);
                        Command(stream, "PASS " + password);
                    }
                    string status = Command(stream, command);
                    string result = IsMultiLine(command) ? ReadMultiLine(stream) : status;
                    Command(stream, "QUIT");
                    return result;
                }
                finally
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Takes a message (as PopRecv gives it) apart. to, from and mailSubject are the decoded
        /// header values, subject is the Subject header as written, mailBody is the first text part
        /// decoded. When the message has an attachment, tempName is its file name and bodyData the
        /// path of a temporary file that holds its content; otherwise both are "".
        /// </summary>
        public void PopData(string msg, ref string to, ref string from, ref string subject, ref string mailSubject,
            ref string mailBody, ref string tempName, ref string bodyData)
        {
            to = "";
            from = "";
            subject = "";
            mailSubject = "";
            mailBody = "";
            tempName = "";
            bodyData = "";
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }

            Dictionary<string, string> headers;
            string body;
            SplitEntity(msg, out headers, out body);
            to = DecodeWords(Header(headers, "to"));
            from = DecodeWords(Header(headers, "from"));
            subject = Header(headers, "subject");
            mailSubject = DecodeWords(subject);

            string text = null;
            string html = null;
            string fileName = null;
            byte[] fileData = null;
            ReadEntity(headers, body, ref text, ref html, ref fileName, ref fileData);
            mailBody = text ?? html ?? "";
            if (fileName != null)
            {
                tempName = fileName;
                bodyData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(fileName));
                File.WriteAllBytes(bodyData, fileData);
            }
        }

        #region POP3
        private static bool IsMultiLine(string command)
        {
            string[] w = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string verb = w.Length > 0 ? w[0].ToUpperInvariant() : "";
            return verb == "RETR" || verb == "TOP" || ((verb == "LIST" || verb == "UIDL") && w.Length == 1);
        }

        private static string Command(Stream stream, string line)
        {
            byte[] b = Raw.GetBytes(line + "\r\n");
            stream.Write(b, 0, b.Length);
            stream.Flush();
            return ReadStatus(stream);
        }

        private static string ReadStatus(Stream stream)
        {
            string line = ReadLine(stream);
            if (line == null || !line.StartsWith("+OK", StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("POP3: " + (line ?? "connection closed"));
            }
            return line;
        }

        private static string ReadMultiLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                string line = ReadLine(stream);
                if (line == null || line == ".")
                {
                    break;
                }
                if (line.StartsWith(".."))
                {
                    line = line.Substring(1);
                }
                sb.Append(line).Append("\r\n");
            }
            return sb.ToString();
        }

        private static string ReadLine(Stream stream)
        {
            MemoryStream buf = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                {
                    break;
                }
                buf.WriteByte((byte)b);
            }
            if (b < 0 && buf.Length == 0)
            {
                return null;
            }
            string s = Raw.GetString(buf.ToArray());
            return s.EndsWith("\r") ? s.Substring(0, s.Length - 1) : s;
        }

        private static string Md5Hex(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Raw.GetBytes(s)))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
        #endregion

        #region MIME
        private static void SplitEntity(string entity, out Dictionary<string, string> headers, out string body)
        {
            headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string text = entity.Replace("\r\n", "\n");
            int end = text.IndexOf("\n\n", StringComparison.Ordinal);
            string head = end < 0 ? text : text.Substring(0, end);
            body = end < 0 ? "" : text.Substring(end + 2);
            string name = null;
            foreach (string line in head.Split('\n'))
            {
                if ((line.StartsWith(" ") || line.StartsWith("\t")) && name != null)
                {
                    headers[name] += " " + line.Trim();
                    continue;
                }
                int colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                name = line.Substring(0, colon).Trim();
                string value = line.Substring(colon + 1).Trim();
                if (!headers.ContainsKey(name))
                {
                    headers[name] = value;
                }
            }
        }

        private static string Header(Dictionary<string, string> headers, string name)
        {
            string v;
            return headers.TryGetValue(name, out v) ? v : "";
        }

        private static void ReadEntity(Dictionary<string, string> headers, string body,
            ref string text, ref string html, ref string fileName, ref byte[] fileData)
        {
            string type = Header(headers, "content-type");
            string mediaType = (type.Split(';')[0].Trim().ToLowerInvariant());
            if (mediaType == "")
            {
                mediaType = "text/plain";
            }
            Dictionary<string, string> typeParams = Params(type);

            if (mediaType.StartsWith("multipart/"))
            {
                string boundary;
                if (!typeParams.TryGetValue("boundary", out boundary))
                {
                    return;
                }
                foreach (string part in SplitParts(body, boundary))
                {
                    Dictionary<string, string> ph;
                    string pb;
                    SplitEntity(part, out ph, out pb);
                    ReadEntity(ph, pb, ref text, ref html, ref fileName, ref fileData);
                }
                return;
            }

            string disposition = Header(headers, "content-disposition");
            Dictionary<string, string> dispParams = Params(disposition);
            string name;
            if (!dispParams.TryGetValue("filename", out name))
            {
                typeParams.TryGetValue("name", out name);
            }
            bool isAttachment = name != null || disposition.Trim().StartsWith("attachment", StringComparison.OrdinalIgnoreCase);
            byte[] data = DecodeTransfer(Header(headers, "content-transfer-encoding"), body);

            if (isAttachment)
            {
                if (fileName == null)
                {
                    fileName = DecodeWords(name ?? "attachment");
                    fileData = data;
                }
                return;
            }
            if (mediaType == "text/plain" && text == null)
            {
                text = ToText(data, typeParams);
            }
            else if (mediaType == "text/html" && html == null)
            {
                html = ToText(data, typeParams);
            }
        }

        private static IEnumerable<string> SplitParts(string body, string boundary)
        {
            string open = "--" + boundary;
            List<string> parts = new List<string>();
            StringBuilder cur = null;
            foreach (string line in body.Split('\n'))
            {
                string l = line.TrimEnd('\r');
                if (l == open + "--")
                {
                    break;
                }
                if (l == open)
                {
                    if (cur != null)
                    {
                        parts.Add(cur.ToString());
                    }
                    cur = new StringBuilder();
                    continue;
                }
                if (cur != null)
                {
                    cur.Append(l).Append('\n');
                }
            }
            if (cur != null)
            {
                parts.Add(cur.ToString());
            }
            return parts;
        }

        /// <summary>Parameters of a Content-Type or Content-Disposition value, RFC 2231 forms included.</summary>
        private static Dictionary<string, string> Params(string value)
        {
            Dictionary<string, string> r = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // name -> (section number -> (encoded?, text)) for the "name*0*=" / "name*=" forms
            Dictionary<string, SortedDictionary<int, KeyValuePair<bool, string>>> ext =
                new Dictionary<string, SortedDictionary<int, KeyValuePair<bool, string>>>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Regex.Matches(value, "(?:^|;)\\s*([^=;\\s]+)\\s*=\\s*(\"(?:[^\"\\\\]|\\\\.)*\"|[^;]*)"))
            {
                string key = m.Groups[1].Value;
                string v = m.Groups[2].Value.Trim();
                if (v.Length >= 2 && v.StartsWith("\"") && v.EndsWith("\""))
                {
                    v = Regex.Replace(v.Substring(1, v.Length - 2), "\\\\(.)", "$1");
                }
                Match x = Regex.Match(key, "^(.+?)\\*(\\d+)?(\\*)?$");
                if (!x.Success)
                {
                    r[key] = v;
                    continue;
                }
                string name = x.Groups[1].Value;
                bool encoded = x.Groups[3].Success || !x.Groups[2].Success;
                int section = x.Groups[2].Success ? int.Parse(x.Groups[2].Value) : 0;
                if (!ext.ContainsKey(name))
                {
                    ext[name] = new SortedDictionary<int, KeyValuePair<bool, string>>();
                }
                ext[name][section] = new KeyValuePair<bool, string>(encoded, v);
            }
            foreach (KeyValuePair<string, SortedDictionary<int, KeyValuePair<bool, string>>> e in ext)
            {
                string charset = null;
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<int, KeyValuePair<bool, string>> piece in e.Value)
                {
                    string v = piece.Value.Value;
                    if (piece.Value.Key)
                    {
                        Match cs = Regex.Match(v, "^([^']*)'[^']*'(.*)$");
                        if (piece.Key == 0 && cs.Success)
                        {
                            charset = cs.Groups[1].Value;
                            v = cs.Groups[2].Value;
                        }
                        v = PercentDecode(v, charset);
                    }
                    sb.Append(v);
                }
                r[e.Key] = sb.ToString();
            }
            return r;
        }

        private static string PercentDecode(string s, string charset)
        {
            MemoryStream ms = new MemoryStream();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '%' && IsHex(s, i + 1))
                {
                    ms.WriteByte(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    byte[] b = Encoding.UTF8.GetBytes(s[i].ToString());
                    ms.Write(b, 0, b.Length);
                }
            }
            return GetEncoding(charset).GetString(ms.ToArray());
        }

        private static bool IsHex(string s, int at)
        {
            return at + 1 < s.Length && Uri.IsHexDigit(s[at]) && Uri.IsHexDigit(s[at + 1]);
        }

        private static byte[] DecodeTransfer(string encoding, string body)
        {
            string enc = encoding.Trim().ToLowerInvariant();
            if (enc == "base64")
            {
                string b64 = Regex.Replace(body, "[^A-Za-z0-9+/=]", "");
                b64 = b64.Substring(0, b64.Length - b64.Length % 4);
                return Convert.FromBase64String(b64);
            }
            if (enc == "quoted-printable")
            {
                return QuotedPrintable(body.Replace("\r\n", "\n").Replace("=\n", ""), false);
            }
            // 7bit, 8bit, binary: the chars are the bytes. The line break before the boundary
            // belongs to the boundary.
            string b = body.EndsWith("\n") ? body.Substring(0, body.Length - 1) : body;
            return Raw.GetBytes(b.Replace("\n", "\r\n"));
        }

        private static byte[] QuotedPrintable(string s, bool underscoreIsSpace)
        {
            MemoryStream ms = new MemoryStream();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '=' && IsHex(s, i + 1))
                {
                    ms.WriteByte(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else if (c == '_' && underscoreIsSpace)
                {
                    ms.WriteByte((byte)' ');
                }
                else if (c == '\n')
                {
                    ms.WriteByte((byte)'\r');
                    ms.WriteByte((byte)'\n');
                }
                else
                {
                    ms.WriteByte((byte)c);
                }
            }
            return ms.ToArray();
        }

        private static string ToText(byte[] data, Dictionary<string, string> typeParams)
        {
            string charset;
            typeParams.TryGetValue("charset", out charset);
            return GetEncoding(charset).GetString(data);
        }

        private static Encoding GetEncoding(string charset)
        {
            if (string.IsNullOrEmpty(charset))
            {
                return Encoding.ASCII;
            }
            try
            {
                return Encoding.GetEncoding(charset.Trim());
            }
            catch (ArgumentException)
            {
                return Encoding.UTF8;
            }
        }

        /// <summary>Decodes RFC 2047 encoded words ("=?charset?B?...?=" and "=?charset?Q?...?=").</summary>
        private static string DecodeWords(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? "";
            }
            // White space between two encoded words is not part of the text.
            string v = Regex.Replace(value, "(\\?=)\\s+(=\\?)", "$1$2");
            return Regex.Replace(v, "=\\?([^?]+)\\?([BbQq])\\?([^?]*)\\?=", m =>
            {
                string charset = m.Groups[1].Value.Split('*')[0];
                byte[] bytes;
                if (m.Groups[2].Value.ToUpperInvariant() == "B")
                {
                    string b64 = m.Groups[3].Value;
                    b64 = b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '=');
                    bytes = Convert.FromBase64String(b64);
                }
                else
                {
                    bytes = QuotedPrintable(m.Groups[3].Value, true);
                }
                return GetEncoding(charset).GetString(bytes);
            });
        }
        #endregion
    }
}
