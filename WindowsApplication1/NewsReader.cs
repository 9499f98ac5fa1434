using System.Collections.Generic;
using Rss;

namespace WindowsApplication1
{
    /// <summary>
    /// Source of the news feed list, stored either locally or in an online account.
    /// </summary>
    interface NewsReader
    {
        void Load();
        void Save();

        // returns the list of RSS feeds
        List<RssFeed> Update();

        void AddFeed(string sURI);
        void RemoveFeed(string sURI);

        // returns the list of feeds
        List<string> FeedURIs
        {
            get;
        }
    }
}
