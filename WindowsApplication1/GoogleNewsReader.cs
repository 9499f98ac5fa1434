using System.Collections.Generic;
using Rss;
using System.Diagnostics;

namespace WindowsApplication1
{
    /// <summary>
    /// Feed list kept in an online reader account; adds and removals are queued locally and only
    /// sent to the account by Save.
    /// </summary>
    class GoogleNewsReader : NewsReader
    {
        List<string> m_listFeedURIs = new List<string>();
        List<string> m_listAdded;
        List<string> m_listRemoved;
        GoogleReader m_reader;

        public GoogleNewsReader(GoogleReader reader)
        {
            m_reader = reader;
            // Fetches the subscription list over the network, so construction fails if the account
            // cannot be read.
            m_listFeedURIs = m_reader.GetFeedList();
        }

        public void Load()
        {
        }

        /// <summary>
        /// Sends queued additions before removals, then drops the queues so a second Save sends
        /// nothing again.
        /// </summary>
        public void Save()
        {
            if (m_listAdded != null)
            {
                foreach (string feed in m_listAdded)
                {
                    m_reader.AddFeed(feed);
                }

                m_listAdded.Clear();
                m_listAdded = null;
            }

            if (m_listRemoved != null)
            {
                foreach (string feed in m_listRemoved)
                {
                    m_reader.DeleteFeed(feed);
                }

                m_listRemoved.Clear();
                m_listRemoved = null;
            }
        }

        public List<RssFeed> Update()
        {
            List<RssFeed> listFeeds = new List<RssFeed>();

            foreach (string feed in m_listFeedURIs)
            {
                // A feed that cannot be fetched or read is skipped; the others still load.
                try
                {
                    RssFeed newsFeed = new RssFeed();
                    newsFeed.Load(feed);

                    listFeeds.Add(newsFeed);
                }
                catch (System.Exception e)
                {
                    Trace.WriteLine(string.Format("GoogleNewsReader: Failed to load news feed from {0}: {1}", feed, e.Message));
                }
            }

            return listFeeds;
        }

        public void AddFeed(string sURI)
        {
            if (m_listAdded == null)
            {
                m_listAdded = new List<string>();
            }

            // A feed removed since the last Save is still in the account: its removal is dropped.
            if (m_listRemoved == null || !m_listRemoved.Remove(sURI))
            {
                m_listAdded.Add(sURI);
            }
            // Added to the visible list at once so Update already loads it before Save.
            m_listFeedURIs.Add(sURI);
        }

        public void RemoveFeed(string sURI)
        {
            if (m_listRemoved == null)
            {
                m_listRemoved = new List<string>();
            }

            m_listRemoved.Add(sURI);
            m_listFeedURIs.Remove(sURI);
        }

        public List<string> FeedURIs
        {
            get { return m_listFeedURIs; }
        }
    }
}
