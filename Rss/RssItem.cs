/*
 * Captures the title, description and link of one RSS item node. Each child that is present is
 * HTML-decoded and trimmed, and a missing child leaves that property null.
 */
using System;
using System.Xml;
using System.Web;

namespace Rss
{
    public class RssItem
    {
        readonly string title;
        readonly string description;
        readonly string link;

        public string Title
        {
            get { return title; }
        }

        public string Description
        {
            get { return description; }
        }

        public string Link
        {
            get { return link; }
        }

        internal RssItem(XmlNode itemNode)
        {
            XmlNode node = itemNode.SelectSingleNode("title");
            if (node != null)
            {
                // Decoding runs before Trim, so an encoded entity such as &nbsp; at either end
                // becomes whitespace that Trim then strips.
                title = HttpUtility.HtmlDecode(node.InnerText).Trim();
            }

            node = itemNode.SelectSingleNode("description");
            if (node != null)
            {
                description = HttpUtility.HtmlDecode(node.InnerText).Trim();
            }

            node = itemNode.SelectSingleNode("link");
            if (node != null)
            {
                link = HttpUtility.HtmlDecode(node.InnerText).Trim();
            }
        }
    }
}
