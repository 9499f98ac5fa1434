/*
 * Ticker item that draws one fixed message in light steel blue, measured with the ticker's font.
 */
using System.Drawing;

namespace WindowsApplication1
{
    class DownloadingTickerItem : TickerItemBase
    {
        SizeF m_size;
        string m_sMessage;

        public DownloadingTickerItem(string sMessage)
        {
            m_sMessage = sMessage;
        }

        public SizeF Size { get { return m_size; } }

        public void Activate()
        {

        }

        /// <summary>
        /// Caches the measured size so Size follows the latest font, and returns the width that the
        /// ticker adds to its total.
        /// </summary>
        public float UpdateSizes(Graphics g, Font font)
        {
            m_size = g.MeasureString(m_sMessage, font);

            return m_size.Width;
        }

        public void Draw(Graphics g, Font font, PointF pt)
        {
            g.DrawString(m_sMessage, font, Brushes.LightSteelBlue, pt);
        }
    }
}
