using System;
using System.Collections.Generic;

namespace Trading
{
	/// <summary>
	/// Yahoo turns these into d, w and m; IEX ignores them.
	/// </summary>
	public enum TimeFrames {
		Daily,
		Weekly,
		Monthly
	}

	/// <summary>
	/// Implementations fill the price list and extremes in GetHistoricalData and keep the newest
	/// bar at index 0.
	/// </summary>
	public interface QuoteSource : IDisposable {
		List<PriceData> PriceList { get; }
		double LastClose { get; }
		string Name { get; }
		string Symbol { get; }
		double MaxHigh { get; }
		double MaxLow { get; }
		ulong MaxHighVol { get; }

		void Login(string sUsername, string sPassword);
		void Logout();

		void GetHistoricalData(string sSymbol, DateTime dateStart, DateTime dateEnd, TimeFrames timeFrame);

		List<SnapshotPriceData> GetSnapshot(string sSymbols);
	}
}
