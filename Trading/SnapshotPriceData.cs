using System;

namespace Trading {
	/// <summary>
	/// One entry per requested symbol; a failed entry sets sError instead of throwing.
	/// </summary>
	[Serializable]
	public struct SnapshotPriceData {
		public string   sSymbol;
		public DateTime date;
		public double   dHigh;
		public double   dLow;
		public double   dOpen;
		public double   dClose;
		public double	dPrevClose;
		public UInt64   iVolume;
		public double   dAdjClose;
		public string	sError;
	}
}
