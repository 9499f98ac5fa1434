using System;
using System.Collections.Generic;
using System.Xml;
using Rss;
using System.Diagnostics;

namespace WindowsApplication1
{
    /// <summary>
    /// Feed list kept in a local XML file of feed elements under a Feeds root.
    /// </summary>
    class LocalNewsReader : NewsReader
    {
        string m_sDataFile;
        List<string> m_listFeedURIs = new List<string>();

        public LocalNewsReader(string sFile)
        {
            m_sDataFile = sFile;
            // Loading appends to the list, so calling Load again duplicates every feed.
            Load();
        }

        public void Load()
        {
            try
            {
                using (XmlReader xmlR = XmlReader.Create(m_sDataFile))
                {
                    while (xmlR.Read())
                    {
                        // Matches feed elements at any depth; ReadString returns their text
                        // content.
                        if (xmlR.Name == "feed")
                        {
                            m_listFeedURIs.Add(xmlR.ReadString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("LocalNewsReader: Error while loading news feeds: " + e.Message);
            }
        }

        public void Save()
        {
            try
            {
                // Overwrites the whole file with the current list.
                using (XmlWriter xw = XmlWriter.Create(m_sDataFile))
                {
                    xw.WriteStartElement("Feeds");
                    foreach (string feed in m_listFeedURIs)
                    {
                        xw.WriteElementString("feed", feed);
                    }
                    xw.WriteEndElement();
                    xw.Flush();
                }
            }
            catch (Exception e)
            {
                throw new Exception("LocalNewsReader: Error while saving news feeds: " + e.Message);
            }
        }

        public List<RssFeed> Update()
        {
            List<RssFeed> listFeeds = new List<RssFeed>();

            foreach (string feed in m_listFeedURIs)
            {
                try
                {
                    RssFeed newsFeed = new RssFeed();
                    newsFeed.Load(feed);

                    listFeeds.Add(newsFeed);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format("Failed to load news feed from {0}: {1}", feed, e.Message));
                }
            }

            return listFeeds;
        }

        public void AddFeed(string sURI)
        {
            m_listFeedURIs.Add(sURI);
        }

        public void RemoveFeed(string sURI)
        {
            m_listFeedURIs.Remove(sURI);
        }

        public List<string> FeedURIs
        {
            get { return m_listFeedURIs; }
        }
    }
}
