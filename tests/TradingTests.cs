using System;
using System.Linq;
using Trading;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Both quote sources of the Trading library against the web stand-in.
    /// </summary>
    public class TradingTests
    {
        public TradingTests()
        {
            // 9000000000 is beyond the range of int and uint. "Beta, Inc." holds a comma inside
            // quotes.
            WriteQuotes("AAA,Alpha,Today,12,14,11,13,12.5,9000000000", "BBB,\"Beta, Inc.\",Today,5,6,4,5.5,5,50");
            // Rows: days before today, open, high, low, close, volume, adjusted close.
            WriteHistory("AAA", "3,10,11,9,10,100,10", "1,11,13,10,12,300,11", "2,10,12,8,11,200,11", "40,1,99,1,1,5000000000,1");
            WriteHistory("BBB", "1,5,6,4,5,70,5", "2,5,7,3,6,20,6");
        }

        [Fact]
        public void YahooHistoryIsNewestFirstWithTodaysBarAndOffsetExtremes()
        {
            YahooDataSource yahoo = new YahooDataSource(true);
            // Lowercase input is expected back as "AAA". The 10-day range leaves out day 40, and
            // day 0 comes from today's quote.
            yahoo.GetHistoricalData("aaa", DateTime.Today.AddDays(-10), DateTime.Today, TimeFrames.Daily);

            Assert.Equal(new[] { 0, 1, 2, 3 }, yahoo.PriceList.Select(p => (DateTime.Today - p.date).Days));
            Assert.Equal(13, yahoo.LastClose);
            Assert.Equal("AAA", yahoo.Symbol);
            Assert.Equal("Alpha", yahoo.Name);
            // Day 1 closes at 12 with 11 adjusted, so its high 13 counts as 12; today's bar has 14.
            Assert.Equal(14, yahoo.MaxHigh);
            // The lowest low, from day 2, where close equals adjusted close, so no offset applies.
            Assert.Equal(8, yahoo.MaxLow);
            // From today's quote volume.
            Assert.Equal(9000000000ul, yahoo.MaxHighVol);

            // A snapshot of another symbol leaves the history's name and extremes alone.
            yahoo.GetSnapshot("BBB");
            Assert.Equal(new object[] { "Alpha", 14.0, 8.0, 9000000000ul }, new object[] { yahoo.Name, yahoo.MaxHigh, yahoo.MaxLow, yahoo.MaxHighVol });

            // Ending yesterday, no bar for today is added.
            yahoo.GetHistoricalData("BBB", DateTime.Today.AddDays(-10), DateTime.Today.AddDays(-1), TimeFrames.Daily);
            Assert.Equal(new[] { 1, 2 }, yahoo.PriceList.Select(p => (DateTime.Today - p.date).Days));
            Assert.Equal(70ul, yahoo.MaxHighVol);
            Assert.Equal("Beta, Inc.", yahoo.Name);

            // Weekly over 60 days: the newest bar is older than yesterday, and day 40's volume now
            // counts.
            yahoo.GetHistoricalData("AAA", DateTime.Today.AddDays(-60), DateTime.Today, TimeFrames.Weekly);
            Assert.True(yahoo.PriceList[0].date < DateTime.Today.AddDays(-1));
            Assert.Equal(5000000000ul, yahoo.MaxHighVol);
        }

        [Fact]
        public void IexHistoryIsNewestFirstAndExtremesBelongToEachSymbol()
        {
            IEXDataSource iex = new IEXDataSource();
            // The dates passed in are not used. Day 40 is included, and there is no bar for today.
            iex.GetHistoricalData("aaa", DateTime.MinValue, DateTime.MinValue, TimeFrames.Daily);
            Assert.Equal(new[] { 1, 2, 3, 40 }, iex.PriceList.Select(p => (DateTime.Today - p.date).Days));
            // Day 1's close, not the quote's last price.
            Assert.Equal(12, iex.LastClose);
            Assert.Equal(99, iex.MaxHigh);
            Assert.Equal(1, iex.MaxLow);
            Assert.Equal(5000000000ul, iex.MaxHighVol);

            // Extremes start over for each symbol: BBB's high 7 and volume 70.
            iex.GetHistoricalData("BBB", DateTime.MinValue, DateTime.MinValue, TimeFrames.Daily);
            Assert.Equal("BBB", iex.Symbol);
            Assert.Equal(7, iex.MaxHigh);
            Assert.Equal(70ul, iex.MaxHighVol);
        }

        [Fact]
        public void SnapshotsOfBothSourcesCarryTheQuoteFields()
        {
            YahooDataSource yahoo = new YahooDataSource(false);
            SnapshotPriceData[] snaps = yahoo.GetSnapshot("AAA,NOPE,BBB").ToArray();
            // Yahoo returns an entry for each requested symbol, and an unknown one carries an
            // error.
            Assert.Equal(new[] { "AAA", "NOPE", "BBB" }, snaps.Select(s => s.sSymbol));
            Assert.Equal(new object[] { DateTime.Today, 12.0, 14.0, 11.0, 13.0, 12.5, 9000000000ul, null },
                new object[] { snaps[0].date, snaps[0].dOpen, snaps[0].dHigh, snaps[0].dLow, snaps[0].dClose, snaps[0].dPrevClose, snaps[0].iVolume, snaps[0].sError });
            Assert.Equal("Invalid Symbol", snaps[1].sError);
            Assert.Null(snaps[2].sError);

            SnapshotPriceData[] iex = new IEXDataSource().GetSnapshot("AAA,NOPE,BBB").ToArray();
            // IEX leaves unknown symbols out.
            Assert.Equal(new[] { "AAA", "BBB" }, iex.Select(s => s.sSymbol));
            Assert.Equal(new object[] { DateTime.Today, 12.0, 14.0, 11.0, 13.0, 12.5, 9000000000ul },
                new object[] { iex[0].date, iex[0].dOpen, iex[0].dHigh, iex[0].dLow, iex[0].dClose, iex[0].dPrevClose, iex[0].iVolume });
        }
    }
}
