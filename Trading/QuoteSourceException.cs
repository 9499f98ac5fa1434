using System;

namespace Trading
{
	/// <summary>
	/// Retry is true by default; a thrower sets it to false when repeating the request cannot help.
	/// </summary>
	public class QuoteSourceException : Exception
	{
		private bool m_fRetry = true;

		public QuoteSourceException(string sMessage) : base(sMessage) {
		}

		public bool Retry {
			get { return m_fRetry; }
			set { m_fRetry = value; }
		}
	}
}
