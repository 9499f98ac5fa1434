using System;

namespace Trading {
	// daily close price data structure
	[Serializable]
	public struct PriceData {
		public DateTime date;
		public double   dHigh;
		public double   dLow;
		public double   dOpen;
		public double   dClose;
		public UInt64   iVolume;
		public double   dAdjClose;
	}
}
