/*
 * Parses an RSS document, fetched from a URI or given as text, into RssChannel objects, one for
 * each child node of the root rss element. FromUri and FromText build a new feed through the
 * private XmlNode constructor, while Load refills an existing instance in place.
 */
using System.Xml;
using System.IO;
using System.Net;
using System.Collections.Generic;

namespace Rss
{
	public class RssFeed
	{
		private List<RssChannel> channels = new List<RssChannel>();
		public IList<RssChannel> Channels
		{
			// Callers get a read-only wrapper over the live list, so a later Load shows through
			// it.
			get { return channels.AsReadOnly(); }
		}
		public RssChannel MainChannel
		{
			// Throws if no channel was parsed.
			get { return Channels[0]; }
		}

		private RssFeed(XmlNode xmlNode)
		{
			XmlNode rssNode = xmlNode.SelectSingleNode("rss");
			XmlNodeList children = rssNode.ChildNodes;
			foreach (XmlNode child in children)
			{
				RssChannel channel = new RssChannel(child);
				channels.Add(channel);
			}
		}

		public RssFeed()
		{
		}

        public void Load(string uri)
        {
            WebClient client = new WebClient();
            XmlDocument doc;
            using (Stream stream = client.OpenRead(uri))
            {
                TextReader tr = new StreamReader(stream);
                XmlTextReader reader = new XmlTextReader(tr);
                // With the resolvers set to null, external DTDs and entities are not fetched
                // during parsing.
                reader.XmlResolver = null;
                doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(reader);
            }

            // The list is cleared only after the download and parse succeed, so the old channels
            // stay in place when either of them throws.
            channels.Clear();

			XmlNode rssNode = doc.SelectSingleNode("rss");
			XmlNodeList children = rssNode.ChildNodes;
			foreach (XmlNode child in children)
			{
				RssChannel channel = new RssChannel(child);
				channels.Add(channel);
			}
        }

        public static RssFeed FromUri(string uri)
		{
			WebClient client = new WebClient();
			XmlDocument doc;
			using(Stream stream = client.OpenRead(uri))
			{
				TextReader tr = new StreamReader(stream);
				XmlTextReader reader = new XmlTextReader(tr);
				reader.XmlResolver = null;
				doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(reader);
			}
			
			return new RssFeed(doc);
		}

		public static RssFeed FromText(string rssText)
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(rssText);
			return new RssFeed(doc);
		}
	}
}
