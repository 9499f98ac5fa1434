namespace WindowsApplication1
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using Rss;

    /// <summary>
    /// News ticker class. Manages the collection of feeds and handles drawing, activation and movement of items 
    /// </summary>
    internal class NewsTicker
    {
        /// <summary>
        /// Offset at which the end of the news should go past 
        /// </summary>
        private float m_fEnd;

        /// <summary>
        /// Collection of feed entries
        /// </summary>
        private List<NewsTickerItem> m_listItems = new List<NewsTickerItem>();

        /// <summary>
        /// Feed list URIs
        /// </summary>
        private List<string> m_listFeedURIs = new List<string>();

        /// <summary>
        /// Font used for the ticker
        /// </summary>
        private Font m_font;

        /// <summary>
        /// The scroll normal 
        /// </summary>       
        private float m_fScrollOffsetNormal = -1.5f;
        
        /// <summary>
        /// The current scroll offset 
        /// </summary>
        private float m_fScrollOffset;

        /// <summary>
        /// window where the text appears
        /// </summary>
        private Rectangle m_rectWindow;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewsTicker"/> class.
        /// </summary> 
        /// <param name="rect">rect to work within</param>
        public NewsTicker(Rectangle rect)
        {
            // set the rectangle
            m_rectWindow = rect;

            // set the font as being Ariel and to a good display size 
            m_font = new Font("Arial", m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel);

            // set the scroll offset
            m_fScrollOffset = m_fScrollOffsetNormal;
        }

        /// <summary>
        /// Gets or sets the scroll offset.
        /// </summary>
        /// <value>The offset.</value>
        public float Offset
        {
            get
            {
                // This returns the normal speed, not the current offset. Setting changes only the
                // current offset until ResetOffset or ScrollSpeed restores it.
                return m_fScrollOffsetNormal;
            }

            set
            {
                m_fScrollOffset = value;
            }
        }

        /// <summary>
        /// Sets the scroll speed.
        /// </summary>
        public float ScrollSpeed
        {            
            set
            {
                // This sets both the normal and the current offset, so the new speed survives
                // ResetOffset.
                m_fScrollOffset = m_fScrollOffsetNormal = value;
            }
        }

        /// <summary>
        /// Resets the offset to the normal scroll offset
        /// </summary>
        public void ResetOffset()
        {
            m_fScrollOffset = m_fScrollOffsetNormal;
        }
            
        /// <summary>
        /// Gets or sets the view rect.
        /// </summary>
        /// <value>The view rect.</value>
        public Rectangle ViewRect
        {
            get
            {
                return m_rectWindow;
            }

            set
            {
                // The font is not rebuilt here. Set Font or FontName afterwards so the text height
                // follows the new rect.
                m_rectWindow = value;
            }
        }

        /// <summary>
        /// Gets the feed URIs.
        /// </summary>
        /// <value>The feed URIs.</value>
        public List<string> FeedURIs
        {
            get
            {
                // The live list is returned. Changes made by callers take effect at the next
                // Update and are written by Save.
                return m_listFeedURIs;
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font</value>
        public Font Font
        {
            get
            {
                return m_font;
            }

            set
            {
                // Only the family is kept; the size is always 85% of the view height, for example
                // 17 pixels for a 20-pixel strip.
                m_font = new Font(value.FontFamily.Name, m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Gets or sets the name of the font.
        /// </summary>
        /// <value>The name of the font.</value>
        public string FontName
        {
            get
            {
                return m_font.Name;
            }

            set
            {
                m_font = new Font(value, m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Hits the test.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>selected news ticker item or null</returns>
        public NewsTickerItem HitTest(Point point)
        {           
            // iterate through the items
            foreach (NewsTickerItem item in m_listItems)
            {
                // perform a hit test - if found then return it
                if (item.HitTest(point))
                {
                    // The first match in list order wins.
                    return item;
                }
            }

            // nope
            return null;
        }

        /// <summary>
        /// Activates the specified point.
        /// </summary>
        /// <param name="point">The point.</param>
        public void Activate(Point point)
        {
            // find it
            NewsTickerItem item = HitTest(point);

            // if we have one, invoke a process with the link in it 
            if (item != null)
            {
                // only web links are opened
                Uri uri;
                // Only absolute http or https links are opened. Relative links, file paths and
                // other schemes taken from feed content are never launched.
                if (Uri.TryCreate(item.Link, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    // invoke the process
                    Process.Start(uri.AbsoluteUri);
                }
            }
        }

        /// <summary>
        /// Loads the specified file with URIs in it. This method throws
        /// an Exception (containing inner exception)
        /// </summary>
        /// <param name="sFile">The file.</param>
        public void Load(string sFile)
        {
            // Entries are appended to the current list, so loading twice gives duplicates. Only
            // elements named exactly "feed" count. Any failure is rethrown as a plain Exception
            // carrying the original message.
            try
            {
                // create an XmlReader
                using (XmlReader reader = XmlReader.Create(sFile))
                {
                    // loop through all the contents 
                    while (reader.Read())
                    {
                        // if we have a feed entry it will have the name feed (lower case)
                        if (reader.Name == "feed")
                        {                  
                            // add to our list
                            m_listFeedURIs.Add(reader.ReadString());        
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // wrap this in an exception and throw
                throw new Exception("Error while loading news feeds: " + e.Message);
            }
        }

        /// <summary>
        /// Saves the specified file with URIs in it. If there are any 
        /// exceptions they are reported to the user
        /// </summary>
        /// <param name="sFile">The file.</param>
        public void Save(string sFile)
        {
            // This writes a Feeds root with one feed element per URI, the element name Load reads
            // back. Failures are shown in a message box and not thrown, so callers cannot tell
            // that the save failed.
            try
            {
                // create an XmlWriter
                using (XmlWriter writer = XmlWriter.Create(sFile))
                {
                    // start of all the entries
                    writer.WriteStartElement("Feeds");
                    
                    // loop through all the contents 
                    foreach (string sItem in m_listFeedURIs)
                    {                    
                        // output the element name and then the URI and then the end of the element
                        writer.WriteElementString("feed", sItem);
                    }

                    // end of the entries
                    writer.WriteEndElement();

                    // flush the stream we are using
                    writer.Flush();
                }
            }
            catch (Exception e)
            {
                // report it to the user
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Recalculates the sizes and offsets of news ticker items.
        /// </summary>
        /// <param name="g">The graphics object to use for measuring the text</param>
        /// <param name="listItems">The list of items to recalculate</param>
        public void RecalculateSizes(Graphics g, List<NewsTickerItem> listItems)
        {
            // find the lowest offset 
            float fLowest = float.MaxValue;
            int iIndexLowest = -1;

            // if there is no list fine then default to the member
            if (listItems == null)
            {
                // default it
                listItems = m_listItems;
            }

            // nothing to lay out
            if (listItems.Count == 0)
            {
                // An empty list has no item to anchor on. Returning here also keeps the modulo
                // below from dividing by zero.
                m_fEnd = 0;
                return;
            }

            // start of with the left most offset being the one that we should have the rest lining up to 
            for (int i = 0; i < listItems.Count; i++)
            {
                // an index must always exist
                if (listItems[i].Location.X < fLowest)
                {
                    // save the lowest 
                    fLowest = listItems[i].Location.X;

                    // set the index as well
                    iIndexLowest = i;
                }
            }                

            // have we scrolled past the left too much (slightly greater than zero ??)
            if (fLowest > 0)
            {
                // trouble in paradise ...
                Trace.WriteLine("fLowest was greater than zero");

                // need to find this last item and then put it at the very start
                iIndexLowest--;
                
                // correct for negative indexes 
                if (iIndexLowest < 0)
                {
                    // This wraps to the last item, the one that comes before the leftmost in
                    // scroll order. For example, with three items where the leftmost is at index 0
                    // with X 40 and index 2 is 100 wide, that item is placed at 40 - 115 = -75.
                    iIndexLowest = listItems.Count - 1;
                }

                // correct the fLowest pointer to sit at the start before the 
                fLowest = fLowest - (listItems[iIndexLowest].Size.Width + 15);            
            }
            
            // Items are laid out in order from the leftmost, wrapping round the list, each
            // followed by a 15-pixel gap. For example, if UpdateSizes returns 100, 200 and 100
            // starting from -75, the end moves -75 + 115 + 215 + 115 = 370, and taking away the
            // start gives 445.
            m_fEnd = fLowest;

            // work our the rest from this offset 
            for (int k = 0, index = iIndexLowest; k < listItems.Count;  k++)
            {
                // update the left and right of this item
               m_fEnd += listItems[index].UpdateSizes(g, m_fEnd, m_font) + 15;
                   
                // move to the next one
               index = (index + 1) % listItems.Count;
            }

            // size if when we come back round to start ....
            m_fEnd -= fLowest; 
        }

        /// <summary>
        /// Updates this instance to get the latest news.
        /// </summary>
        /// <param name="g">The graphics object</param>
        public void Update(Graphics g)
        {
            Trace.WriteLine("Updating news...");

            // create a local list and then update this (as we will be using this elsewere) then update the member list
            List<NewsTickerItem> listItems = new List<NewsTickerItem>();

            // go through all out news sources         
            foreach (string sUri in m_listFeedURIs)
            {
                // A feed that cannot be fetched or read is skipped; the others still show.
                try
                {
                    // gets whatever is out there 
                    RssFeed feed = RssFeed.FromUri(sUri);

                    // add a marker between news feeds        
                    NewsTickerItem nti = new NewsTickerItem(feed.MainChannel.Title, feed.MainChannel.Link, m_font, m_rectWindow, Brushes.White);
                    // Each feed contributes its channel title in white, followed by its stories in
                    // turquoise.
                    listItems.Add(nti);

                    // add all the new items  
                    foreach (RssItem item in feed.MainChannel.Items)
                    {            
                        nti = new NewsTickerItem(item.Title, item.Link, m_font, m_rectWindow, Brushes.Turquoise);
                        listItems.Add(nti);
                    }                            
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format("Failed to load news feed from {0}: {1}", sUri, e.Message));
                }
            }

            // we have now got a local list so we need to synchronize this with the member list
            // by carrying over the current horizontal positions of the existing entries
            int index;
            // Positions carry over by index, not by story. With 5 old items and 8 new ones, the
            // first 5 new items take the old X values and the last 3 keep the location they were
            // created with. The new list is fully laid out before the swap below, so Draw sees
            // either the old list or the finished new one.
            int iMax;
            PointF loc;
          
            // work out number to set exactly
            for (index = 0, iMax = Math.Min(listItems.Count, m_listItems.Count); index < iMax; index++)
            {
                // default the empty location
                loc = listItems[index].Location;

                // overload the X with the previous X
                loc.X = m_listItems[index].Location.X;

                // update this items location
                listItems[index].Location = loc;
            }

            // now recalulate all the other values
            RecalculateSizes(g, listItems);

            // and finally swizzle the old and new memebr items over in a thread-safe way
            Interlocked.Exchange(ref m_listItems, listItems);
        }

        /// <summary>
        /// Draws the specified graphics object.
        /// </summary>
        /// <param name="g">The graphics object to draw to</param>
        /// <param name="fUpdatePosition">should the scroll be updated</param>
        public void Draw(Graphics g, bool fUpdatePosition)
        {                   
            // the offset to start the drawing at
            float fScrollOffset = m_fScrollOffset;

            // start at the width of this viewn (its float on int assignment)
            float fEndPos = m_rectWindow.Width;           

            // but use the end of the news if it goes beyond this space 
            if (m_fEnd > fEndPos)
            {
                // use m_fEnd
                fEndPos = m_fEnd;
            }            
                
            // go through all the headings
            foreach (NewsTickerItem heading in m_listItems)
            {
                // do the correction test (will drop the item on the left - across to the right
                if (fUpdatePosition == true)
                {
                    // allow the update
                    heading.UpdatePosition(fScrollOffset, fEndPos);
                }

                // draw it 
                heading.Draw(g, m_font, fEndPos);
            }                                   
        }
    }
}
