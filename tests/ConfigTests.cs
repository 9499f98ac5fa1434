using System.IO;
using WindowsApplication1;
using Xunit;

namespace Tests
{
    public class ConfigTests
    {
        [Fact]
        public void MissingKeyIsNullAndNestedValueSurvivesSaveAndLoad()
        {
            string sFile = Path.GetTempFileName();
            File.WriteAllText(sFile, "<Config><Position>Top</Position></Config>");
            Config config = new Config();
            config.Load(sFile);

            Assert.Null(config.GetValue("Stocks/Font"));
            Assert.Null(config.GetValue("Position/Missing"));

            // Setting a three-level key must create the missing levels; the reload proves they
            // were written and Position kept.
            config.SetValue("DataSources/quotes.dll/id", "3");
            config.Save(sFile);
            Config reloaded = new Config();
            reloaded.Load(sFile);

            Assert.Equal("3", reloaded.GetValue("DataSources/quotes.dll/id"));
            Assert.Equal("Top", reloaded.GetValue("Position"));
        }
    }
}
