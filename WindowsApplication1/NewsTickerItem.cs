/*
 * Holds one news headline with its brush, current draw position and measured size. UpdateSizes
 * places it at a given X and measures it. UpdatePosition advances it by a scroll offset and wraps
 * it across a strip of width fWidth. Draw paints it, plus a wrapped second copy when it straddles
 * either edge.
 */
using System;
using System.Drawing;

using System.Xml.Xsl;
using System.Xml.XPath;
using System.Web;
using Rss;

namespace WindowsApplication1
{
    internal class NewsTickerItem
    {
        string m_sTitle;
        string m_sLink;
        PointF m_ptLocation;
        SizeF m_sizeTitle;
        Brush m_color;

        public PointF Location
        {
            get
            {
                return (m_ptLocation);
            }

            set
            {
                m_ptLocation = value;
            }
        }

        public SizeF Size
        {
            get
            {
                return (m_sizeTitle);
            }
        }

        public String Title
        {
            get
            {
                return (m_sTitle);
            }
            set
            {
                m_sTitle = value;
            }
        }

        public String Link
        {
            get
            {
                return (m_sLink);
            }
        }

        public NewsTickerItem(string sTitle, string sLink, Font font, Rectangle rect, Brush color)
        {
            this.m_sTitle = sTitle;
            this.m_sLink = sLink;
            this.m_color = color;
            // Only Y is set here; X and the size stay zero until UpdateSizes runs.
            this.m_ptLocation.Y = rect.Top;
        }

        public void UpdatePosition(float fOffset, float fWidth)
        {
            m_ptLocation.X += fOffset;

            // Wrapping waits until the whole title is off an edge. With fWidth 1000 and a title 80
            // wide, X -90 moves to 910, while X -10 stays where it is.
            if (fOffset < 0 && (m_ptLocation.X + m_sizeTitle.Width) < 0)
            {
                m_ptLocation.X = (fWidth + m_ptLocation.X);
            }
            else if (fOffset > 0 && (m_ptLocation.X > fWidth))
            {
                m_ptLocation.X -= fWidth;
            }
        }

        public float UpdateSizes(Graphics g, float fOffset, Font font)
        {
            m_ptLocation.X = fOffset;
            m_sizeTitle = g.MeasureString(m_sTitle, font);
            return (m_sizeTitle.Width);
        }

        public void Draw(Graphics g, Font font, float fWidth)
        {
            g.DrawString(m_sTitle, font, m_color, m_ptLocation);

            // A title partly past the left edge is drawn again fWidth further right, and one past
            // the right edge is drawn again fWidth further left. With fWidth 1000, X 950 repeats
            // at -50.
            if (m_ptLocation.X < 0)
            {
                g.DrawString(m_sTitle, font, m_color, fWidth + m_ptLocation.X, m_ptLocation.Y);
            }
            else if ((m_ptLocation.X + Size.Width) > fWidth)
            {
                g.DrawString(m_sTitle, font, m_color, -(fWidth - m_ptLocation.X), m_ptLocation.Y);
            }
        }

        public Boolean HitTest(Point pt)
        {
            // Only the horizontal span is tested, and both bounds are exclusive.
            if (pt.X > m_ptLocation.X && pt.X < (m_ptLocation.X + m_sizeTitle.Width))
            {
                return (true);
            }

            return (false);
        }
    }
}
