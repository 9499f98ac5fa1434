/*
 * Builds an RSS channel from its XML node: the constructor reads the channel's title and link and
 * wraps each item child in an RssItem. Items hands out a read-only wrapper over that list.
 */
using System.Collections.Generic;
using System.Xml;
using System.Web;

namespace Rss
{
    public class RssChannel
    {
        readonly string title;
        readonly string link;

        List<RssItem> items;

        public string Title
        {
            get { return title; }
        }

        public string Link
        {
            get { return link; }
        }
        public IList<RssItem> Items
        {
            get
            {
                return items.AsReadOnly();
            }
        }

        internal RssChannel(XmlNode channelNode)
        {
            items = new List<RssItem>();

            // Title and link are read without a null check, so the channel node must contain both
            // elements.
            title = channelNode.SelectSingleNode("title").InnerText;
            link = channelNode.SelectSingleNode("link").InnerText;

            XmlNodeList itemNodes = channelNode.SelectNodes("item");
            foreach (XmlNode node in itemNodes)
            {
                items.Add(new RssItem(node));
            }
        }
    }
}
