using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;
using System.Drawing;

namespace WindowsApplication1
{
    /// <summary>
    /// Represents a scolling item in the ticker
    /// </summary>
    class TickerItem
    {
        /// <summary>
        /// One symbol in the scrolling strip: its symbol text, formatted price text, measured sizes
        /// and current position.
        /// </summary>
        private string m_sSymbol;
        private string m_sPrice;
        private PointF m_ptLocation;
        SizeF m_sizeSymbol;
        SizeF m_sizePrice;
        float m_fLast;
        float m_fPrevClose;

        private bool m_fShowPercent = true;

        public PointF Location
        {
            get { return m_ptLocation; }
            set { m_ptLocation = value; }
        }

        public SizeF Size
        {
            // Symbol and price stand side by side: widths add, the taller height counts.
            get { return new SizeF(m_sizeSymbol.Width + m_sizePrice.Width, Math.Max(m_sizeSymbol.Height, m_sizePrice.Height)); }
        }

        public string Symbol
        {
            get { return m_sSymbol; }
            set { m_sSymbol = value; }
        }

        public bool ShowPercent
        {
            get { return m_fShowPercent; }
            set { m_fShowPercent = value; }
        }

        public TickerItem(string sSymbol, Rectangle rect)
        {
            m_sSymbol = sSymbol;
            m_ptLocation.Y = rect.Top;
            // Until UpdatePrice is called, last and previous close are both 0, so the percent part
            // is 0/0.
            FormatPrice();
        }

        /// <summary>
        /// Formats the price of this item as needed for display
        /// </summary>
        private void FormatPrice()
        {
            StringBuilder text = new StringBuilder();
            float fChange = m_fLast - m_fPrevClose;
            // Only a positive change gets "+". Negative values carry their own minus, and zero has
            // no sign. Example: last 10.50 and close 10.00 give "10.50 +0.50 5.00%".
            text.AppendFormat("{0:f} {1}{2:f}", m_fLast, (fChange > 0 ? "+" : ""), fChange);
            if (m_fShowPercent)
            {
                // Float division does not throw. A previous close of 0 shows NaN or infinity
                // instead.
                text.AppendFormat(" {0:f}%", fChange / m_fPrevClose * 100);
            }

            m_sPrice = text.ToString();
        }

        /// <summary>
        /// Updates the position of this scrolling item
        /// </summary>
        /// <param name="fOffset">Horizontal movement of item</param>
        /// <param name="fWidth">Space available to scroll</param>
        public void UpdatePosition(float fOffset, float fWidth)
        {
            m_ptLocation.X += fOffset;

            float fLen = m_sizeSymbol.Width + m_sizePrice.Width;

            // If moving left and we are off the left of the scroller
            if (fOffset < 0 && m_ptLocation.X + fLen < 0)
            {
                m_ptLocation.X = fWidth + m_ptLocation.X;
            }

            // If moving right and we are off the right of the scroller
            else if (fOffset > 0 && m_ptLocation.X > fWidth)
            {
                m_ptLocation.X = m_ptLocation.X - fWidth;
            }
        }

        /// <summary>
        /// Update the size of the string based on the current font
        /// </summary>
        /// <param name="g">Graphics display to use</param>
        /// <param name="fOffset">Starting location of text</param>
        /// <param name="font">Current font</param>
        /// <returns>Text length</returns>
        public float UpdateSizes(Graphics g, float fOffset, Font font)
        {
            // Lays the item out at fOffset and returns its width, so the caller can place the next
            // item right after it.
            m_ptLocation.X = fOffset;
            m_sizeSymbol = g.MeasureString(m_sSymbol, font);
            m_sizePrice = g.MeasureString(m_sPrice, font);

            return m_sizeSymbol.Width + m_sizePrice.Width;
        }

        /// <summary>
        /// Updates the price data for this item and re-formats the text
        /// </summary>
        /// <param name="fLast">Last trade price</param>
        /// <param name="fPrevClose">Close price for last day</param>
        public void UpdatePrice(float fLast, float fPrevClose)
        {
            m_fLast = fLast;
            m_fPrevClose = fPrevClose;
            FormatPrice();
        }

        /// <summary>
        /// Draws this item
        /// </summary>
        /// <param name="g">Graphics context</param>
        /// <param name="font">Font to use</param>
        /// <param name="fWidth">Space available to scroll</param>
        public void Draw(Graphics g, Font font, float fWidth)
        {
            PointF ptLoc = m_ptLocation;
            g.DrawString(m_sSymbol, font, Brushes.White, ptLoc);

            // Handle case where we need to wrap text around
            if (ptLoc.X < 0)
            {
                g.DrawString(m_sSymbol, font, Brushes.White, fWidth + ptLoc.X, ptLoc.Y);
            }
            else if (ptLoc.X + Size.Width > fWidth)
            {
                // -(fWidth - X) equals X - fWidth, the position one strip width to the left.
                g.DrawString(m_sSymbol, font, Brushes.White, -(fWidth - ptLoc.X), ptLoc.Y);
            }

            ptLoc.X += m_sizeSymbol.Width;
            float fChange = m_fLast - m_fPrevClose;

            // Yellow means unchanged, red means down, and lime means up from the previous close.
            Brush brushPrice = Brushes.Yellow;
            if (fChange < 0)
            {
                brushPrice = Brushes.Red;
            }
            else if (fChange > 0)
            {
                brushPrice = Brushes.Lime;
            }

            g.DrawString(m_sPrice, font, brushPrice, ptLoc);

            // Handle case where we need to wrap text around
            if (ptLoc.X < 0)
            {
                g.DrawString(m_sPrice, font, brushPrice, fWidth + ptLoc.X, ptLoc.Y);
            }
            else if (ptLoc.X + Size.Width > fWidth)
            {
                g.DrawString(m_sPrice, font, brushPrice, -(fWidth - ptLoc.X), ptLoc.Y);
            }
        }

        /// <summary>
        /// Checks whether the location is inside this item
        /// </summary>
        /// <param name="pt">Point to check (screen coordinates)</param>
        /// <returns>true if it is over, false otherwise</returns>
        public bool HitTest(Point pt)
        {
            // Only X is tested because the ticker is a single row. Both edges are exclusive.
            if (pt.X > m_ptLocation.X && pt.X < m_ptLocation.X + m_sizeSymbol.Width + m_sizePrice.Width)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The stock ticker itself
    /// </summary>
    class Ticker
    {
        private float m_fEnd;
        private Font m_font;
        private float m_fScrollOffset;
        /// <summary>
        /// Pixels moved per positional Draw. Negative values scroll to the left.
        /// </summary>
        private float m_fScrollOffsetNormal = -3;
        private Rectangle m_rectWindow;

        /// <summary>
        /// The getter returns the normal speed, while the setter changes only the current offset.
        /// ResetOffset brings the current offset back to normal.
        /// </summary>
        public float Offset
        {
            get { return m_fScrollOffsetNormal; }
            set { m_fScrollOffset = value; }
        }

        public float ScrollSpeed
        {
            // Sets both the normal and the current offset.
            set { m_fScrollOffset = m_fScrollOffsetNormal = value; }
        }

        public void ResetOffset()
        {
            m_fScrollOffset = m_fScrollOffsetNormal;
        }

        public Rectangle ViewRect
        {
            set { m_rectWindow = value; }
            get { return m_rectWindow; }
        }

        /// <summary>
        /// The master list of items in our ticker
        /// </summary>
        private List<TickerItem> m_listItems = new List<TickerItem>();
        public List<TickerItem> Items
        {
            get { return m_listItems; }
            set { m_listItems = value; }
        }

        public Font Font
        {
            get { return m_font; }
            // Font height is 85% of the view height in pixels. For example, a 20 px view gives a
            // 17 px font. The height used is the one in effect when the font is set.
            set { m_font = new Font(value.FontFamily.Name, m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel); }
        }

        public string FontName
        {
            get { return m_font.Name; }
            set { m_font = new Font(value, m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel); }
        }

        /// <summary>
        /// Constructor.  Creates a default ticker window.
        /// </summary>
        /// <param name="rect">Rectangle where we write</param>
        public Ticker(Rectangle rect)
        {
            m_rectWindow = rect;
            m_font = new Font("Arial", m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel);
            m_fScrollOffset = m_fScrollOffsetNormal;
        }

        /// <summary>
        /// Adds text to the ticker
        /// </summary>
        /// <param name="sText"></param>
        public void AddTickerItem(string sText)
        {
            TickerItem item = new TickerItem(sText, m_rectWindow);
            m_listItems.Add(item);
        }

        public void ReplaceItems(List<TickerItem> listItems)
        {
            // Swaps the list reference atomically. The old list object is not modified.
            System.Threading.Interlocked.Exchange(ref m_listItems, listItems);
        }

        /// <summary>
        /// See which item, if any, is under the cursor
        /// </summary>
        /// <param name="point">Point of latest mouse move message</param>
        /// <returns>TickerItem where mouse is over if exists, null otherwise</returns>
        public TickerItem HitTest(Point point)
        {
            foreach (TickerItem item in m_listItems)
            {
                if (item.HitTest(point))
                {
                    return item;
                }
            }

            return null;
        }

        public void Activate(Point point)
        {
            TickerItem item = HitTest(point);

            if (item != null)
            {
                System.Diagnostics.Process.Start("http://finance.yahoo.com/q?s=" + item.Symbol);
            }
        }

        /// <summary>
        /// Populates the ticker from a configuration file
        /// </summary>
        /// <param name="sFile">Name of file to read</param>
        public void Load(string sFile)
        {
            // Load failures are only traced. Symbols read before the error stay in the list.
            try
            {
                using (XmlReader reader = XmlReader.Create(sFile))
                {
                    while (reader.Read())
                    {
                        if (reader.Name == "symbol")
                        {
                            AddTickerItem(reader.ReadString());
                        }
                    }
                }
            }
            catch(Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Saves the symbols in the ticker to a configuration file
        /// </summary>
        /// <param name="sFile">Name of file to write</param>
        public void Save(string sFile)
        {
            try
            {
                using (XmlWriter writer = XmlWriter.Create(sFile))
                {
                    // Writes <Symbols><symbol>…</symbol>…</Symbols>, the element name Load looks for.
                    writer.WriteStartElement("Symbols");

                    foreach (TickerItem item in m_listItems)
                    {
                        writer.WriteElementString("symbol", item.Symbol);
                    }

                    writer.WriteEndElement();
                    writer.Flush();
                }
            }
            catch (Exception e)
            {
                // Unlike Load, save errors are shown to the user.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Recalculates the sizes of everything based on the font
        /// Call this whenever the font changes
        /// </summary>
        /// <param name="g">Graphics context to use for measurements</param>
        public void RecalculateSizes(Graphics g)
        {
            // With no items, m_fEnd is 0 and Draw wraps at the window width.
            if (m_listItems.Count == 0)
            {
                m_fEnd = 0;
                return;
            }

            // Find the leftmost value 
            float fLowest = float.MaxValue;
            // Layout restarts from the leftmost item, keeping the current scroll position instead
            // of jumping back to the start.
            int iLowestIndex = -1;

            int i, j;
            for (i = 0; i < m_listItems.Count; i++)
            {
                if (m_listItems[i].Location.X < fLowest)
                {
                    fLowest = m_listItems[i].Location.X;
                    iLowestIndex = i;
                }
            }

            System.Diagnostics.Trace.WriteLine(String.Format("fLowest = {0}, iLowestIndex = {1}", fLowest, iLowestIndex));

            // Start with what we think should be offscreen
            // Highly unlikely we'd be completely unaligned
            if (fLowest > 0)
            {
                System.Diagnostics.Trace.WriteLine("fLowest was greater than zero");

                // If the leftmost item is on screen, layout starts from the item before it in the
                // list, wrapping to the last.
                iLowestIndex--;

                if (iLowestIndex < 0)
                {
                    iLowestIndex = m_listItems.Count - 1;
                }

                // That item goes one width plus the 15 px gap to the left. Example: leftmost at 40
                // and previous width 100 gives -75.
                fLowest -= m_listItems[iLowestIndex].Size.Width + 15;
            }

            m_fEnd = fLowest;

            // Items are laid out in list order, circularly, from iLowestIndex, each followed by a
            // 15 px gap.
            for (j = iLowestIndex, i = 0; i < m_listItems.Count; i++)
            {
                m_fEnd += m_listItems[j].UpdateSizes(g, m_fEnd, m_font) + 15;
                j = (j + 1) % m_listItems.Count;
            }

            // This turns the end position into the strip length. Example: start -75 with 500 px of
            // items ends at 425, plus 75 gives 500.
            m_fEnd -= fLowest;
        }

        public TickerItem FindBySymbol(string sSymbol)
        {
            foreach (TickerItem item in m_listItems)
            {
                // Exact, case-sensitive match. With duplicate symbols only the first is ever
                // updated.
                if (item.Symbol == sSymbol)
                {
                    return item;
                }
            }

            return null;
        }
    
        /// <summary>
        /// Downloads the latest stock price data
        /// </summary>
        /// <param name="g">Graphics context</param>
        public void Update(Graphics g)
        {
            System.Diagnostics.Trace.WriteLine("Updating prices...");

            // Build our request
            StringBuilder request = new StringBuilder("http://finance.yahoo.com/d/quotes.csv?f=sl1p&s=");

            // Symbols are joined with "+", e.g. s=MSFT+IBM. An empty list sends no symbols.
            if(m_listItems.Count > 0)
            {
                request.Append(m_listItems[0].Symbol);
            }

            for (int i = 1; i < m_listItems.Count; i++)
            {
                request.Append("+");
                request.Append(m_listItems[i].Symbol);
            }

            // Send off the request
            WebRequest req = WebRequest.Create(request.ToString());
            // Network errors propagate to the caller, and no prices change.
            using (WebResponse response = req.GetResponse())
            {
                StreamReader reader = new StreamReader(response.GetResponseStream());

                string sLine;
                while ((sLine = reader.ReadLine()) != null)
                {
                    // Expects each line as symbol, last and previous close. The symbol's quotes
                    // are trimmed. A line with fewer than three fields throws out of Update.
                    string[] fields = sLine.Split(new char[] { ',' });
                    fields[0] = fields[0].Trim(new char[] { '\"' });
                    TickerItem item = FindBySymbol(fields[0]);

                    if (item != null)
                    {
                        float fLast, fPrevClose;
                        // Invariant culture matches the service's "." decimals whatever the user's
                        // locale. Unparsable prices leave the item unchanged.
                        if (float.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out fLast) &&
                            float.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out fPrevClose))
                        {
                            item.UpdatePrice(fLast, fPrevClose);
                        }
                    }
                }
            }

            // New prices change the text widths, so the layout is recomputed.
            RecalculateSizes(g);
        }

        public void Draw(Graphics g, bool fUpdatePosition)
        {
            float fUpdateOffset = m_fScrollOffset;
            float fDrawWidth = m_rectWindow.Width;
            // Wraps at the longer of the window and the strip, so a long list never overlaps
            // itself while a short one still wraps at the window edge.
            if (m_fEnd > fDrawWidth)
            {
                fDrawWidth = m_fEnd;
            }

            foreach (TickerItem item in m_listItems)
            {
                if (fUpdatePosition)
                {
                    item.UpdatePosition(fUpdateOffset, fDrawWidth);
                }

                item.Draw(g, m_font, fDrawWidth);
            }
        }
    }
}
