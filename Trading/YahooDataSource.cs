using System;
using System.Collections.Generic;
using System.Text;

using System.Net;
using System.IO;
using System.Diagnostics;

namespace Trading
{
	/// <summary>
	/// With fGetCurrentData true, every historical fetch also requests the current quote, which
	/// sets Name and may add today's bar.
	/// </summary>
	public class YahooDataSource : QuoteSource, IDisposable
	{
		private List<PriceData> m_listPriceData = new List<PriceData>();
		private double m_dLow = double.MaxValue;
		private double m_dHigh = double.MinValue;
		private ulong m_iVolumeHigh = 0;
		private string m_sName;
		private string m_sSymbol;
		private bool m_fGetCurrentData = true;

		public YahooDataSource(bool fGetCurrentData) {
			m_fGetCurrentData = fGetCurrentData;
		}

		#region Public Methods

		#region QuoteSource Members

		public List<PriceData> PriceList {
			get { return m_listPriceData; }
		}

		/// <summary>
		/// Index 0 is the newest row, with any current bar put in front of it; an empty list
		/// throws.
		/// </summary>
		public double LastClose {
			get { return m_listPriceData[0].dClose; }
		}

		public string Name {
			get { return m_sName; }
		}

		public string Symbol {
			get { return m_sSymbol; }
		}

		public double MaxHigh {
			get { return m_dHigh; }
		}

		public double MaxLow {
			get { return m_dLow; }
		}

		public ulong MaxHighVol
		{
			get { return m_iVolumeHigh; }
		}

		public void Login(string sUsername, string sPassword) {
			// No login needed with non-pro version
		}

		public void Logout() {
			// No logout needed either
		}

		/*
		 * http://ichart.yahoo.com/table.csv 
		 * ?s=^GSPC&a=00&b=1&c=1987&d=04&e=7&f=2005&g=d&ignore=.csv
		 */

		private char GetTimeFrame(TimeFrames tf) {
			// Any other time frame falls back to daily.
			char cTimeFrame = 'd';

			switch (tf) {
				case TimeFrames.Daily:
					cTimeFrame = 'd';
					break;
				case TimeFrames.Weekly:
					cTimeFrame = 'w';
					break;
				case TimeFrames.Monthly:
					cTimeFrame = 'm';
					break;
			}

			return cTimeFrame;
		}

		public void GetHistoricalData(string sSymbol, DateTime dateStart, DateTime dateEnd, TimeFrames timeFrame) {
			StringBuilder sb = new StringBuilder("http://ichart.finance.yahoo.com/table.csv?s=");

			sSymbol = sSymbol.ToUpper();
			m_sSymbol = sSymbol;
			sb.Append(sSymbol);
			// The URL takes months counted from zero, so January is sent as 00 and December as 11.
			sb.AppendFormat("&a={0:D2}&b={1}&c={2}", dateStart.Month-1, dateStart.Day, dateStart.Year);
			sb.AppendFormat("&d={0:D2}&e={1}&f={2}&g={3}&ignore=.csv", dateEnd.Month-1, dateEnd.Day, dateEnd.Year, GetTimeFrame(timeFrame));

			using (WebResponse wr = WebRequest.Create(sb.ToString()).GetResponse()) {
				StreamReader sr = new StreamReader(wr.GetResponseStream());

				// read out header and discard
				sr.ReadLine();

				// ParseQuotes starts after the header, so this read has to stay before it.
				ParseQuotes(sr);
			}

			//
			// Determine whether or not we need to grab a tick quote from the intraday quote
			//
			bool fShowPrice = false;

			// A current bar is added only for daily data whose end date is today or later.
			if (dateEnd >= DateTime.Now.Date && timeFrame == TimeFrames.Daily) {
				fShowPrice = true;
			}
	
			if (m_fGetCurrentData) {

				GetCurrentData(sSymbol, fShowPrice);

			}
		}

		public List<SnapshotPriceData> GetSnapshot(string sSymbols) {
			StringBuilder sb = new StringBuilder("http://finance.yahoo.com/d/quotes.csv?f=ohgl1vpd1sn&s=");

			// build the symbol string 
			string [] sSplit = sSymbols.Split(',');
			// Split always returns at least one element, so this check always holds.
			if (sSplit.Length > 0) {
				sb.Append(sSplit[0]);
			}

			for (int i = 1; i < sSplit.Length; i++) {
				sb.Append("+");
				sb.Append(sSplit[i]);
			}

			List<SnapshotPriceData> listPriceData = new List<SnapshotPriceData>(sSplit.Length);

			using (WebResponse wr = WebRequest.Create(sb.ToString()).GetResponse()) {
				StreamReader sr = new StreamReader(wr.GetResponseStream());

				string inline;

				while ((inline = sr.ReadLine()) != null) {
					string [] sParse = inline.Split(',');

					char [] ch = new char[1];
					ch[0] = '"';

					sParse[6] = sParse[6].Trim(ch);

					SnapshotPriceData pdLatest = new SnapshotPriceData();

					pdLatest.sSymbol	= sParse[7].Trim(ch);

					// A close of N/A marks a symbol the service does not know.
					if (sParse[3] == "N/A") {
						pdLatest.sError = "Invalid Symbol";
					} else {
						try {
							pdLatest.date = DateTime.Parse(sParse[6]);
							// TryParse leaves zero in any field it cannot read rather than
							// throwing.
							double.TryParse(sParse[0], out pdLatest.dOpen);
							double.TryParse(sParse[1], out pdLatest.dHigh);
							double.TryParse(sParse[2], out pdLatest.dLow);
							double.TryParse(sParse[3], out pdLatest.dAdjClose);
							pdLatest.dClose = pdLatest.dAdjClose;
							ulong.TryParse(sParse[4], out pdLatest.iVolume);
							double.TryParse(sParse[5], out pdLatest.dPrevClose);
						} catch (Exception ex) {
							pdLatest.sError = "Invalid Symbol Data";
							Trace.WriteLine("YahooDataSource parsing error: " + ex.Message);
						}
					}
					listPriceData.Add(pdLatest);
				}
			}

			return(listPriceData);
		}

		#endregion

		private void GetCurrentData(string sSymbol, bool fShowPrice) {
			StringBuilder sb;
			string [] sSplit;
			char [] ch = new char[1];

			sb = new StringBuilder("http://finance.yahoo.com/d/quotes.csv?f=ohgl1vpd1n&s=");
			sb.Append(sSymbol);

			using (WebResponse wr = WebRequest.Create(sb.ToString()).GetResponse()) {
				StreamReader sr = new StreamReader(wr.GetResponseStream());

				sSplit = sr.ReadLine().Split(',');

				// merge company names that hold commas
				for (int i = 8; i < sSplit.Length; i++) {
					sSplit[7] += "," + sSplit[i];
				}

				// 6, 7
				ch[0] = '"';

				sSplit[6] = sSplit[6].Trim(ch);
				m_sName = sSplit[7].Trim(ch);

				if (fShowPrice) {
					PriceData pdCurrent;
					pdCurrent.date    = DateTime.Parse(sSplit[6]);

					// The current quote is dropped when history already holds a bar for that date;
					// an empty history throws here.
					if (m_listPriceData[0].date >= pdCurrent.date) {
						return;
					}
					
					pdCurrent.dOpen   = Double.Parse(sSplit[0]);
					pdCurrent.dHigh   = Double.Parse(sSplit[1]);
					pdCurrent.dLow    = Double.Parse(sSplit[2]);
					pdCurrent.dAdjClose = pdCurrent.dClose  = Double.Parse(sSplit[3]);
					pdCurrent.iVolume = UInt64.Parse(sSplit[4]);

					m_listPriceData.Insert(0, pdCurrent);

					if (pdCurrent.dHigh > m_dHigh) {
						m_dHigh = pdCurrent.dHigh;
					}

					if (pdCurrent.dLow < m_dLow) {
						m_dLow = pdCurrent.dLow;
					}

					if (pdCurrent.iVolume > m_iVolumeHigh) {
						m_iVolumeHigh = pdCurrent.iVolume;
					}
				}
			}
		}
		
		/// <summary>
		/// Rows are taken newest first and kept in that order, so index 0 is the latest bar.
		/// </summary>
		private void ParseQuotes(StreamReader reader) {
			string inline;
			string [] line;
			PriceData pd;

			m_listPriceData.Clear();
			m_dHigh = double.MinValue;
			m_dLow = double.MaxValue;
			m_iVolumeHigh = 0;

			while ((inline = reader.ReadLine()) != null) {
				line = inline.Split(',');

				pd.date   = DateTime.Parse(line[0]);
				pd.dOpen   = Double.Parse(line[1]);
				pd.dHigh   = Double.Parse(line[2]);
				pd.dLow    = Double.Parse(line[3]);
				pd.dClose  = Double.Parse(line[4]);
				pd.iVolume = UInt64.Parse(line[5]);
				pd.dAdjClose = Double.Parse(line[6]);

				m_listPriceData.Add(pd);	

				// The gap between close and adjusted close shifts high and low; with close 50,
				// adjusted 48 and high 52, the high used is 50.
				double dOffset = pd.dClose - pd.dAdjClose; 
				if (pd.dHigh - dOffset > m_dHigh) {
					m_dHigh = pd.dHigh - dOffset;
				}
				if (pd.dLow - dOffset < m_dLow) {
					m_dLow = pd.dLow - dOffset;
				}
				if (pd.iVolume > m_iVolumeHigh) {
					m_iVolumeHigh = pd.iVolume;
				}
			}
		}

		#region IDisposable Members

		public void Dispose() {
		}

		#endregion

		#endregion
	}
}
