using System;
using System.Net;
using Trading;

namespace Example
{
    /// <summary>
    /// Prints both quote sources' snapshots and newest bars for the symbols on the command line.
    /// Run it with http_proxy pointing at the web stand-in (stubs/WebServer).
    /// </summary>
    class Program
    {
        /// <summary>
        /// Sends the IEX host's https requests as plain http, which the stand-in answers.
        /// </summary>
        class PlainHttp : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                return WebRequest.CreateHttp("http" + uri.AbsoluteUri.Substring(5));
            }
        }

        static void Main(string[] args)
        {
            WebRequest.RegisterPrefix("https://api.iextrading.com/", new PlainHttp());
            string sSymbols = string.Join(",", args);

            QuoteSource[] sources = { new YahooDataSource(true), new IEXDataSource() };
            foreach (QuoteSource source in sources)
            {
                Console.WriteLine("== {0}", source.GetType().Name);
                foreach (SnapshotPriceData snap in source.GetSnapshot(sSymbols))
                {
                    Console.WriteLine("{0,-6} {1:yyyy-MM-dd} open {2} high {3} low {4} close {5} prev {6} vol {7} {8}",
                        snap.sSymbol, snap.date, snap.dOpen, snap.dHigh, snap.dLow, snap.dClose, snap.dPrevClose, snap.iVolume, snap.sError);
                }

                foreach (string sSymbol in args)
                {
                    source.GetHistoricalData(sSymbol, DateTime.Today.AddMonths(-3), DateTime.Today, TimeFrames.Daily);
                    Console.WriteLine("{0} ({1}): last close {2}, max high {3}, max low {4}, max volume {5}",
                        source.Symbol, source.Name, source.LastClose, source.MaxHigh, source.MaxLow, source.MaxHighVol);
                    for (int i = 0; i < Math.Min(3, source.PriceList.Count); i++)
                    {
                        PriceData bar = source.PriceList[i];
                        Console.WriteLine("  {0:yyyy-MM-dd} {1} {2} {3} {4} {5}", bar.date, bar.dOpen, bar.dHigh, bar.dLow, bar.dClose, bar.iVolume);
                    }
                }
            }
        }
    }
}
