// Stand-in for the game server: one HTTP/1.1 request as read from its connection.
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;

namespace StandIn
{
    public sealed class HttpRequest
    {
        public string Method { get; private set; }

        public string Path { get; private set; }

        public NameValueCollection Query { get; private set; }

        public NameValueCollection Headers { get; private set; }

        public string Body { get; private set; }

        /// <summary>
        /// Reads the request line, the headers and a Content-Length body; null when the client sent nothing.
        /// </summary>
        public static HttpRequest Read(Stream stream)
        {
            var data = new MemoryStream();
            var chunk = new byte[8192];
            int bodyStart = -1, length = 0;
            string[] lines = null;
            while (bodyStart < 0 || data.Length < bodyStart + length)
            {
                int n = stream.Read(chunk, 0, chunk.Length);
                if (n == 0) return null;
                data.Write(chunk, 0, n);
                if (bodyStart >= 0) continue;
                string text = Encoding.Latin1.GetString(data.GetBuffer(), 0, (int)data.Length);
                int end = text.IndexOf("\r\n\r\n");
                if (end < 0) continue;
                bodyStart = end + 4;
                lines = text.Substring(0, end).Split("\r\n");
                foreach (var line in lines)
                {
                    if (line.StartsWith("Content-Length:", System.StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
                }
            }
            var request = new HttpRequest { Headers = new NameValueCollection() };
            string[] first = lines[0].Split(' ');
            string target = first.Length > 1 ? first[1] : "/";
            int q = target.IndexOf('?');
            request.Method = first[0];
            request.Path = q < 0 ? target : target.Substring(0, q);
            request.Query = HttpUtility.ParseQueryString(q < 0 ? "" : target.Substring(q + 1));
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0) request.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
            }
            request.Body = Encoding.UTF8.GetString(data.GetBuffer(), bodyStart, length);
            return request;
        }
    }
}
