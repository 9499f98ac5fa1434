using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

using Newtonsoft.Json;

namespace Trading
{
    /// <summary>
    /// Field names match the JSON keys of one quote object, so the deserializer maps them directly;
    /// renaming a field stops it from being filled.
    /// </summary>
    public class Quote
    {
        public string symbol;
        public string companyName;
        public string primaryExchange;
        public string sector;
        public string calculationPrice;
        public float open;
        public long openTime;
        public float close;
        public long closeTime;
        public float high;
        public float low;
        public float latestPrice;
        public string latestSource;
        public string latestTime;
        public long latestUpdate;
        public long latestVolume;
        /// <summary>
        /// Nullable fields stay null when the response holds null for them, where a plain float or
        /// long would fail to deserialize.
        /// </summary>
        public float? iexRealtimePrice;
        public long? iexRealtimeSize;
        public long? iexLastUpdated;
        public float delayedPrice;
        public long delayedPriceTime;
        public float previousClose;
        public float change;
        public float changePercent;

        public float? iexMarketPercent;
        public long? iexVolume;

        public long avgTotalVolume;
        public float? iexBidPrice;
        public long? iexBidSize;
        public float? iexAskPrice;
        public long? iexAskSize;
        public long marketCap;
        public float? peRatio;
        public float week52High;
        public float week52Low;
        public float ytdChange;
    }

    /// <summary>
    /// One bar of a chart response; intraday and historical bars share this type, so fields missing
    /// from a response keep their default of zero or null.
    /// </summary>
    public class Chart
    {
        /*
         * Intraday Specific
        */

        public string minute;
        public float marketAverage;
        public float marketNotional;
        public long marketNumberOfTrades;
        public float marketHigh;
        public float marketLow;
        public long marketVolume;
        public float marketChangeOverTime;

        // iex only
        public float average;
        public float notional;
        public long numberOfTrades;
        public long[] simplifyFactor;
        public float high;
        public float low;
        public long volume;
        public string label;
        public float changeOverTime;

        /*
         * Historical Specific
        */
        public string date;
        public float open;
        public float close;

        public long unadjustedVolume;
        public float change;
        public float changePercent;
        public float vwap;
    }


    /// <summary>
    /// Price list, name and extremes are set only by GetHistoricalData; reading them before the
    /// first call gives null or zero.
    /// </summary>
    public class IEXDataSource : QuoteSource, IDisposable
    {
        #region QuoteSource Members


        public List<PriceData> PriceList { get; private set; }

        /// <summary>
        /// Index 0 is the newest bar because GetHistoricalData reverses the list; an empty list
        /// throws here.
        /// </summary>
        public double LastClose
        {
            get
            {
                return(PriceList[0].dClose);
            }
        }

        /// <summary>
        /// Never assigned by this class, so it stays null.
        /// </summary>
        public string Name { get; private set; }

        public string Symbol { get; private set; }

        public double MaxHigh { get; private set; }

        public double MaxLow { get; private set; }

        public ulong MaxHighVol { get; private set; }

        public void Dispose()
        {
        }

        /// <summary>
        /// The URL always asks for a six month chart, so dateStart, dateEnd and timeFrame have no
        /// effect.
        /// </summary>
        public void GetHistoricalData(string sSymbol, DateTime dateStart, DateTime dateEnd, TimeFrames timeFrame)
        {
            string sURL = string.Format("https://api.iextrading.com/1.0/stock/{0}/chart/6m", sSymbol);

            using (WebResponse wr = WebRequest.Create(sURL).GetResponse())
            {
                StreamReader sr = new StreamReader(wr.GetResponseStream());

                string inline;

                PriceList = new List<PriceData>();

                // Start values sit on the opposite extremes so that the first bar replaces both.
                MaxHigh = double.MinValue;
                MaxLow = double.MaxValue;
                MaxHighVol = 0;

                sSymbol = sSymbol.ToUpper();
                Symbol = sSymbol;

                // Each line is parsed as a whole JSON array, so a response split over several
                // lines would fail to deserialize.
                while ((inline = sr.ReadLine()) != null)
                {
                    List<Chart> listCharts = JsonConvert.DeserializeObject<List<Chart>>(inline);

                    foreach (Chart chart in listCharts)
                    {
                        PriceData pdLatest = new PriceData();

                        pdLatest.date   = DateTime.Parse(chart.date);

                        pdLatest.dHigh  = chart.high;
                        pdLatest.dLow   = chart.low;
                        pdLatest.dOpen  = chart.open;
                        pdLatest.dClose = chart.close;
                        // A negative volume would wrap to a huge value in this unchecked cast.
                        pdLatest.iVolume = (ulong)chart.volume;

                        // This source gives no adjusted close, so the plain close fills it.
                        pdLatest.dAdjClose = chart.close;

                        PriceList.Add(pdLatest);

                        if (pdLatest.dHigh > MaxHigh)
                        {
                            MaxHigh = pdLatest.dHigh;
                        }

                        if (pdLatest.dLow < MaxLow)
                        {
                            MaxLow = pdLatest.dLow;
                        }

                        if (pdLatest.iVolume > MaxHighVol)
                        {
                            MaxHighVol = pdLatest.iVolume;
                        }
                    }
                }

                // Bars arrive oldest first; reversing puts the newest at index 0, which LastClose
                // depends on.
                PriceList.Reverse();
            }
        }

        /// <summary>
        /// sSymbols is a comma separated list put into the URL as is; the response maps each symbol
        /// to an object whose "quote" entry holds the data.
        /// </summary>
        public List<SnapshotPriceData> GetSnapshot(string sSymbols)
        {
            string sURL = string.Format("https://api.iextrading.com/1.0/stock/market/batch?symbols={0}&types=quote", sSymbols);

            List<SnapshotPriceData> listPriceData = new List<SnapshotPriceData>();

            using (WebResponse wr = WebRequest.Create(sURL).GetResponse())
            {
                StreamReader sr = new StreamReader(wr.GetResponseStream());

                string inline;

                while ((inline = sr.ReadLine()) != null)
                {
                    Dictionary<string, Dictionary<string, Quote>> mapQuotes = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string,Quote>>>(inline);

                    foreach (KeyValuePair<string, Dictionary<string, Quote>> entry in mapQuotes)
                    {
                        // unpack the quote
                        Quote q = entry.Value["quote"];

                        SnapshotPriceData pdLatest = new SnapshotPriceData();

                        // The delayed price stands in for both close and adjusted close.
                        pdLatest.dClose = pdLatest.dAdjClose = q.delayedPrice;
                        pdLatest.sSymbol = q.symbol;
                        // closeTime counts milliseconds from the Unix epoch; 86400000 gives 2
                        // January 1970.
                        pdLatest.date = new DateTime(1970, 1, 1).AddMilliseconds(q.closeTime);
                        pdLatest.dHigh = q.high;
                        pdLatest.dLow = q.low;
                        pdLatest.dOpen = q.open;
                        pdLatest.dPrevClose = q.previousClose;
                        pdLatest.iVolume = (ulong)q.latestVolume;

                        listPriceData.Add(pdLatest);
                    }
                }
            }

            return listPriceData;
        }

        public void Login(string sUsername, string sPassword)
        {
        }

        public void Logout()
        {
        }

        #endregion
    }
}
