using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using WindowsApplication1;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// The stock and news strips fetching from the web stand-in.
    /// </summary>
    public class StripTests
    {
        static string PriceText(Ticker ticker, string sSymbol)
        {
            return Get<string>(ticker.FindBySymbol(sSymbol), "m_sPrice");
        }

        [Fact]
        public void StockStripShowsLastChangeAndPercentAndKeepsTextOfUnknownSymbols()
        {
            string sFile = Path.GetTempFileName();
            File.WriteAllText(sFile, "<Symbols><symbol>UP</symbol><symbol>DOWN</symbol><symbol>GONE</symbol></Symbols>");
            // UP: 10.50 against 10.00 is +0.50, or 5%. DOWN: 8 against 10 is -2, or -20%.
            WriteQuotes("UP,Up Co,Today,1,1,1,10.50,10.00,100", "DOWN,Down Co,Today,1,1,1,8,10,100", "GONE,Gone Co,Today,1,1,1,5,4,100");
            Ticker ticker = new Ticker(new Rectangle(0, 0, 800, 40));
            ticker.Load(sFile);

            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                ticker.Update(g);
                // Expected text is built with the current culture's "f" format, as the strip
                // formats it.
                Assert.Equal(string.Format("{0:f} +{1:f} {2:f}%", 10.5, 0.5, 5.0), PriceText(ticker, "UP"));
                Assert.Equal(string.Format("{0:f} {1:f} {2:f}%", 8.0, -2.0, -20.0), PriceText(ticker, "DOWN"));
                string sGone = PriceText(ticker, "GONE");

                // GONE is now absent from the quotes, and its earlier text must stay.
                WriteQuotes("UP,Up Co,Today,1,1,1,10.50,10.00,100");
                ticker.Update(g);
                Assert.Equal(sGone, PriceText(ticker, "GONE"));

                // Laid out again from an on-screen leftmost item, the strip is as long as its items.
                ticker.Items.ForEach(i => i.Location = new PointF(2000, 0));
                ticker.RecalculateSizes(g);
                // Each item adds its width plus a 15 pixel gap. Compared to two decimals.
                Assert.Equal(ticker.Items.Sum(i => i.Size.Width + 15), Get<float>(ticker, "m_fEnd"), 2);
            }
        }

        [Fact]
        public void NewsStripGivesChannelTitleThenItemsAndSkipsFailedFeeds()
        {
            NewsTicker ticker = new NewsTicker(new Rectangle(0, 40, 800, 20));
            File.WriteAllText(Path.Combine(WebData, "news.test", "page.html"), "<html><body>Not a feed");
            // A missing file and a non-XML page come before the good feed, so a failed feed must
            // not stop the ones after it.
            ticker.FeedURIs.Add("http://news.test/missing.xml");
            ticker.FeedURIs.Add("http://news.test/page.html");
            ticker.FeedURIs.Add(FeedUri);

            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                ticker.Update(g);

                List<NewsTickerItem> items = Get<List<NewsTickerItem>>(ticker, "m_listItems");
                // The channel title comes first, then the items with the extra entity level
                // decoded.
                Assert.Equal(new[] { "Test Channel", "First & story", "Second story" }, items.Select(i => i.Title));
                Assert.Equal(new[] { Brushes.White, Brushes.Turquoise, Brushes.Turquoise }, items.Select(i => Get<Brush>(i, "m_color")));
                Assert.True(items[1].Location.X > items[0].Location.X);

                items.ForEach(i => i.Location = new PointF(2000, 0));
                ticker.RecalculateSizes(g, null);
                Assert.Equal(items.Sum(i => i.Size.Width + 15), Get<float>(ticker, "m_fEnd"), 2);
            }
        }
    }
}
