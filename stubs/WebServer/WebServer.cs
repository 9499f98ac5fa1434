// Stand-in for the web services the ticker and the Trading library call, none of which can be
// reached here: the quotes CSV service (finance.yahoo.com/d/quotes.csv), the history CSV service
// (ichart.finance.yahoo.com/table.csv), the IEX JSON API (api.iextrading.com, reached over plain
// http) and the hosts of RSS feeds. It listens on 127.0.0.1 only and is reached as an HTTP proxy
// (http_proxy=http://127.0.0.1:PORT), so requests arrive in absolute form; plain ones use Host.
// Every answer is computed from a data folder:
//   quotes.csv              Symbol,Name,Date,Open,High,Low,Last,PrevClose,Volume
//   history/<SYMBOL>.csv    Date,Open,High,Low,Close,Volume,Adj Close (yyyy-MM-dd, any order)
//   <host>/<path>           any other file, served as it is (RSS feeds)
// Usage: mono WebServer.exe PORT DATAFOLDER
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace WebServer
{
    public class Server
    {
        private static readonly CultureInfo s_culture = CultureInfo.InvariantCulture;
        private readonly string m_sDataFolder;

        public Server(string sDataFolder)
        {
            m_sDataFolder = sDataFolder;
        }

        public static void Main(string[] args)
        {
            TcpListener listener = Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("Web stand-in on 127.0.0.1:{0}, data in {1}", ((IPEndPoint)listener.LocalEndpoint).Port, args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts answering on 127.0.0.1:iPort (0 picks a free port) on a background thread.
        /// </summary>
        public static TcpListener Start(int iPort, string sDataFolder)
        {
            Server server = new Server(sDataFolder);
            TcpListener listener = new TcpListener(IPAddress.Loopback, iPort);
            listener.Start();

            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(o => server.Serve(client));
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                string sHost = null;
                string sLine;
                while (!string.IsNullOrEmpty(sLine = reader.ReadLine()))
                {
                    if (sLine.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                    {
                        sHost = sLine.Substring(5).Trim();
                    }
                }

                int iStatus = 404;
                byte[] body = Encoding.UTF8.GetBytes("Not found");
                try
                {
                    Uri uri = new Uri(request[1].StartsWith("/") ? "http://" + sHost + request[1] : request[1]);
                    string sAnswer = Answer(uri);
                    if (sAnswer != null)
                    {
                        iStatus = 200;
                        body = Encoding.UTF8.GetBytes(sAnswer);
                    }
                }
                catch (Exception e)
                {
                    iStatus = 400;
                    body = Encoding.UTF8.GetBytes(e.Message);
                }

                string sHead = string.Format("HTTP/1.1 {0} {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
                    iStatus, iStatus == 200 ? "OK" : (iStatus == 404 ? "Not Found" : "Bad Request"), body.Length);
                byte[] head = Encoding.ASCII.GetBytes(sHead);
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        /// <summary>
        /// The body for a request, or null for 404.
        /// </summary>
        public string Answer(Uri uri)
        {
            var query = HttpUtility.ParseQueryString(uri.Query);
            string sHost = uri.Host.ToLowerInvariant();
            string sPath = uri.AbsolutePath;

            if (sHost == "finance.yahoo.com" && sPath == "/d/quotes.csv")
            {
                return QuotesCsv(query["f"], query["s"].Split(new char[] { '+', ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
            if (sHost == "ichart.finance.yahoo.com" && sPath == "/table.csv")
            {
                return HistoryCsv(query);
            }
            if (sHost == "api.iextrading.com" && sPath == "/1.0/stock/market/batch")
            {
                return BatchJson(query["symbols"].Split(','));
            }
            if (sHost == "api.iextrading.com" && sPath.StartsWith("/1.0/stock/") && sPath.EndsWith("/chart/6m"))
            {
                return ChartJson(sPath.Split('/')[3]);
            }

            string sFile = Path.Combine(m_sDataFolder, sHost, Uri.UnescapeDataString(sPath).TrimStart('/'));
            return File.Exists(sFile) ? File.ReadAllText(sFile) : null;
        }

        /// <summary>
        /// One line per symbol, in request order, with the fields the f letters ask for.
        /// </summary>
        private string QuotesCsv(string sFormat, string[] symbols)
        {
            Dictionary<string, string[]> quotes = ReadQuotes();
            StringBuilder sb = new StringBuilder();

            foreach (string sSymbol in symbols)
            {
                string[] q;
                quotes.TryGetValue(sSymbol.ToUpperInvariant(), out q);
                List<string> fields = new List<string>();

                for (int i = 0; i < sFormat.Length; i++)
                {
                    string sField = sFormat.Substring(i, 1);
                    if (i + 1 < sFormat.Length && char.IsDigit(sFormat[i + 1]))
                    {
                        sField += sFormat[++i];
                    }

                    if (sField == "s")
                    {
                        fields.Add("\"" + sSymbol + "\"");
                    }
                    else if (q == null)
                    {
                        fields.Add("N/A");
                    }
                    else
                    {
                        switch (sField)
                        {
                            case "n": fields.Add("\"" + q[1] + "\""); break;
                            case "d1": fields.Add("\"" + ParseDate(q[2]).ToString("M/d/yyyy", s_culture) + "\""); break;
                            case "o": fields.Add(q[3]); break;
                            case "h": fields.Add(q[4]); break;
                            case "g": fields.Add(q[5]); break;
                            case "l1": fields.Add(q[6]); break;
                            case "p": fields.Add(q[7]); break;
                            case "v": fields.Add(q[8]); break;
                            default: fields.Add("N/A"); break;
                        }
                    }
                }

                sb.Append(string.Join(",", fields)).Append('\n');
            }

            return sb.ToString();
        }

        /// <summary>
        /// Rows between the start and end dates, newest first; for g=w or g=m one row a week or
        /// month: first open, highest high, lowest low, last close and adjusted close, summed volume.
        /// </summary>
        private string HistoryCsv(System.Collections.Specialized.NameValueCollection query)
        {
            List<Bar> bars = ReadHistory(query["s"]);
            if (bars == null)
            {
                return null;
            }

            DateTime dateStart = new DateTime(int.Parse(query["c"]), int.Parse(query["a"]) + 1, int.Parse(query["b"]));
            DateTime dateEnd = new DateTime(int.Parse(query["f"]), int.Parse(query["d"]) + 1, int.Parse(query["e"]));
            bars = bars.Where(b => b.date >= dateStart && b.date <= dateEnd).ToList();

            Func<DateTime, DateTime> period = null;
            if (query["g"] == "w")
            {
                period = d => d.AddDays(-(((int)d.DayOfWeek + 6) % 7));
            }
            else if (query["g"] == "m")
            {
                period = d => new DateTime(d.Year, d.Month, 1);
            }

            if (period != null)
            {
                bars = bars.GroupBy(b => period(b.date)).Select(g => new Bar
                {
                    date = g.First().date,
                    open = g.First().open,
                    high = g.Max(b => b.high),
                    low = g.Min(b => b.low),
                    close = g.Last().close,
                    volume = g.Sum(b => b.volume),
                    adjClose = g.Last().adjClose
                }).ToList();
            }

            StringBuilder sb = new StringBuilder("Date,Open,High,Low,Close,Volume,Adj Close\n");
            for (int i = bars.Count - 1; i >= 0; i--)
            {
                Bar b = bars[i];
                sb.AppendFormat(s_culture, "{0:yyyy-MM-dd},{1},{2},{3},{4},{5},{6}\n", b.date, b.open, b.high, b.low, b.close, b.volume, b.adjClose);
            }

            return sb.ToString();
        }

        /// <summary>
        /// The bars of the six months up to the symbol's newest one, oldest first.
        /// </summary>
        private string ChartJson(string sSymbol)
        {
            List<Bar> bars = ReadHistory(sSymbol);
            if (bars == null)
            {
                return null;
            }

            DateTime dateFrom = bars.Last().date.AddMonths(-6);
            return "[" + string.Join(",", bars.Where(b => b.date > dateFrom).Select(b => string.Format(s_culture,
                "{{\"date\":\"{0:yyyy-MM-dd}\",\"open\":{1},\"high\":{2},\"low\":{3},\"close\":{4},\"volume\":{5}}}",
                b.date, b.open, b.high, b.low, b.close, b.volume))) + "]\n";
        }

        /// <summary>
        /// {"A":{"quote":{...}}} for each known symbol; unknown ones are left out.
        /// </summary>
        private string BatchJson(string[] symbols)
        {
            Dictionary<string, string[]> quotes = ReadQuotes();
            List<string> entries = new List<string>();

            foreach (string sSymbol in symbols)
            {
                string[] q;
                if (quotes.TryGetValue(sSymbol.ToUpperInvariant(), out q))
                {
                    long lCloseTime = (long)(ParseDate(q[2]) - new DateTime(1970, 1, 1)).TotalMilliseconds;
                    entries.Add(string.Format(s_culture,
                        "\"{0}\":{{\"quote\":{{\"symbol\":\"{0}\",\"companyName\":\"{1}\",\"open\":{2},\"high\":{3},\"low\":{4}," +
                        "\"latestPrice\":{5},\"delayedPrice\":{5},\"previousClose\":{6},\"latestVolume\":{7},\"closeTime\":{8}}}}}",
                        q[0], q[1].Replace("\\", "\\\\").Replace("\"", "\\\""), q[3], q[4], q[5], q[6], q[7], q[8], lCloseTime));
                }
            }

            return "{" + string.Join(",", entries) + "}\n";
        }

        private class Bar
        {
            public DateTime date;
            public decimal open, high, low, close, adjClose;
            public long volume;
        }

        private static DateTime ParseDate(string sDate)
        {
            return DateTime.ParseExact(sDate, "yyyy-MM-dd", s_culture);
        }

        /// <summary>
        /// The symbol's bars, oldest first, or null when there is no history for it.
        /// </summary>
        private List<Bar> ReadHistory(string sSymbol)
        {
            string sFile = Path.Combine(m_sDataFolder, "history", sSymbol.ToUpperInvariant() + ".csv");
            if (sSymbol.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(sFile))
            {
                return null;
            }

            return File.ReadAllLines(sFile).Skip(1).Where(l => l.Trim().Length > 0).Select(l => l.Split(',')).Select(f => new Bar
            {
                date = ParseDate(f[0]),
                open = decimal.Parse(f[1], s_culture),
                high = decimal.Parse(f[2], s_culture),
                low = decimal.Parse(f[3], s_culture),
                close = decimal.Parse(f[4], s_culture),
                volume = long.Parse(f[5], s_culture),
                adjClose = decimal.Parse(f[6], s_culture)
            }).OrderBy(b => b.date).ToList();
        }

        /// <summary>
        /// quotes.csv by symbol; a field in double quotes may hold commas.
        /// </summary>
        private Dictionary<string, string[]> ReadQuotes()
        {
            Dictionary<string, string[]> quotes = new Dictionary<string, string[]>();
            foreach (string sLine in File.ReadAllLines(Path.Combine(m_sDataFolder, "quotes.csv")).Skip(1))
            {
                List<string> fields = new List<string>();
                StringBuilder field = new StringBuilder();
                bool fQuoted = false;
                foreach (char c in sLine)
                {
                    if (c == '"')
                    {
                        fQuoted = !fQuoted;
                    }
                    else if (c == ',' && !fQuoted)
                    {
                        fields.Add(field.ToString());
                        field.Clear();
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                fields.Add(field.ToString());

                if (fields.Count >= 9)
                {
                    quotes[fields[0].ToUpperInvariant()] = fields.ToArray();
                }
            }

            return quotes;
        }
    }
}
