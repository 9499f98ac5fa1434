/*
 * Ticker item for one symbol. It draws the symbol in white, followed by either an error text in
 * yellow or a price line colored by direction. Items start with the No Data error until
 * UpdatePrice succeeds. UpdateSizes must run after any change so that Size and Draw use current
 * widths.
 */
using System.Text;
using System.Drawing;

namespace WindowsApplication1
{
    class StockTickerItem : TickerItemBase
    {
        string m_sSymbol;
        string m_sPrice;
        SizeF m_sizeSymbol;
        SizeF m_sizePrice;
        string m_sError;
        float m_fLast;
        float m_fPrevClose;
        bool m_fShowPercent = true;

        public StockTickerItem(string sSymbol)
        {
            m_sSymbol = sSymbol;
            m_sError = "No Data";
        }

        public string Symbol
        {
            get { return m_sSymbol; }
            set { m_sSymbol = value; }
        }

        /// <summary>
        /// Adds the symbol and price widths, e.g. 40 + 120 gives 160; the taller height counts.
        /// </summary>
        public SizeF Size { get { return new SizeF(m_sizeSymbol.Width + m_sizePrice.Width, System.Math.Max(m_sizeSymbol.Height, m_sizePrice.Height)); } }

        /// <summary>
        /// Write-only and prefixed, so setting x shows Error: x until the next UpdatePrice.
        /// </summary>
        public string Error
        {
            set { m_sError = "Error: " + value; }
        }

        public void Activate()
        {
            DataSourceFactory.Instance.Symbols.LaunchSymbol(this.Symbol);
        }

        /// <summary>
        /// For example, last 101.5 and previous close 100 give 101.50 +1.50 1.50%. A negative
        /// change already carries its minus sign, and a zero change gets no sign.
        /// </summary>
        void FormatPrice()
        {
            StringBuilder sb = new StringBuilder();
            float fChange = (m_fLast - m_fPrevClose);

            sb.AppendFormat("{0:f} {1}{2:f}", m_fLast, (fChange > 0 ? "+" : ""), fChange);

            if (m_fShowPercent)
            {
                sb.AppendFormat(" {0:f}%", (fChange / m_fPrevClose) * 100);
            }

            m_sPrice = sb.ToString();
        }

        public void UpdatePrice(float fLast, float fPrevClose)
        {
            m_fLast = fLast;
            m_fPrevClose = fPrevClose;
            m_sError = null;

            FormatPrice();
        }

        /// <summary>
        /// Measures the error text when present, else the price, matching the branch in Draw so
        /// that the measured width equals what is drawn.
        /// </summary>
        public float UpdateSizes(Graphics g, Font font)
        {
            m_sizeSymbol = g.MeasureString(m_sSymbol, font);

            if (m_sError != null)
            {
                m_sizePrice = g.MeasureString(m_sError, font);
            }
            else
            {
                m_sizePrice = g.MeasureString(m_sPrice, font);
            }

            return m_sizeSymbol.Width + m_sizePrice.Width;
        }

        /// <summary>
        /// pt is a struct copy, so moving X past the symbol leaves the caller's point unchanged. An
        /// unchanged price is drawn yellow, a fall red and a rise lime.
        /// </summary>
        public void Draw(Graphics g, Font font, PointF pt)
        {
            g.DrawString(m_sSymbol, font, Brushes.White, pt);

            pt.X += m_sizeSymbol.Width;

            if (m_sError != null)
            {
                g.DrawString(m_sError, font, Brushes.Yellow, pt);
            }
            else
            {
                float fChange = (m_fLast - m_fPrevClose);
                Brush brushChange = Brushes.Yellow;

                if (fChange < 0)
                {
                    brushChange = Brushes.Red;
                }
                else if (fChange > 0)
                {
                    brushChange = Brushes.Lime;
                }

                g.DrawString(m_sPrice, font, brushChange, pt);
            }
        }
    }
}
