/*
 * StockTicker fills a scrolling ticker with one item per symbol. On each Update it requests a
 * snapshot for all symbols in a single comma-separated call, routes each returned quote to its
 * item by symbol, then remeasures. DataSourceFactory is the process-wide singleton that chooses
 * where quotes and symbol lists come from. It holds numbered DataSourceInfo entries, with built-in
 * entry 0 as the fallback, and Load can add more from DLLs named in configuration. Its Source and
 * Symbols are created lazily from the entry at QuoteSourceIndex and logged in with the stored
 * credentials; changing the index or the credentials drops the cached objects so that the next
 * access rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using Trading;
using System.Diagnostics;

namespace WindowsApplication1
{
    class StockTicker : TickerBase
    {
        public StockTicker(Rectangle rect) : base(rect)
        {
        }

        /// <summary>
        /// Appends rather than replaces, so calling Load twice with the same list gives duplicate
        /// items.
        /// </summary>
        public void Load(List<string> listSymbols)
        {
            foreach (string symbol in listSymbols)
            {
                this.Items.Add(new StockTickerItem(symbol));
            }
        }

        /// <summary>
        /// Linear scan returning the first item whose symbol is exactly equal (case-sensitive), or
        /// null; the foreach cast expects every entry in Items to be a StockTickerItem.
        /// </summary>
        public StockTickerItem FindBySymbol(string sSymbol)
        {
            foreach (StockTickerItem item in this.Items)
            {
                if (item.Symbol == sSymbol)
                {
                    return item;
                }
            }

            return null;
        }

        public override void Update(Graphics g)
        {
            Trace.WriteLine("Updating prices...");

            StringBuilder sbCommaList = new StringBuilder();

            // Builds, for example, AAA,BBB,CCC from three items: the first symbol has no comma and
            // each later one is prefixed by one. With no items the request string is empty.
            if (this.Items.Count > 0)
            {
                sbCommaList.Append(((StockTickerItem)Items[0]).Symbol);
            }

            for (int index = 1; index < this.Items.Count; index++)
            {
                sbCommaList.Append(",");
                sbCommaList.Append(((StockTickerItem)Items[index]).Symbol);
            }

            List<SnapshotPriceData> listSnapshot = DataSourceFactory.Instance.Source.GetSnapshot(sbCommaList.ToString());

            // Quotes for unknown symbols are ignored, and an item missing from the snapshot keeps
            // its previous price or error text.
            foreach (SnapshotPriceData sp in listSnapshot)
            {
                StockTickerItem item = FindBySymbol(sp.sSymbol);

                if (item != null)
                {
                    // An error from the source replaces the shown price; a good quote clears any
                    // earlier error inside UpdatePrice.
                    if (sp.sError != null)
                    {
                        item.Error = sp.sError;
                    }
                    else
                    {
                        item.UpdatePrice((float)sp.dClose, (float)sp.dPrevClose);
                    }
                }
            }

            // Remeasure after the new strings are set, because the price text width changes and
            // the total width drives wrapping while scrolling.
            RecalculateSizes(g);
        }
    }

    class DataSourceFactory
    {
        public class DataSourceInfo
        {
            public string Name { get; set; }
            public QuoteSource Source { get; set; }
            public SymbolStore Store { get; set; }
        }

        /// <summary>
        /// Built by the static initializer; the constructor is private, so Instance is the only way
        /// to reach the factory.
        /// </summary>
        static DataSourceFactory instance = new DataSourceFactory();


        QuoteSource m_sourceQuotes;
        SymbolStore m_storeSymbols;
        /// <summary>
        /// Key into m_mapSources for the active entry; it starts at 0, the built-in entry.
        /// </summary>
        int m_iQuoteSourceIndex;
        public string file { get; set; }
        string m_sUserName;
        string m_sPassword;

        Dictionary<int, DataSourceInfo> m_mapSources = new Dictionary<int, DataSourceInfo>();

        /// <summary>
        /// Registers the built-in entry under key 0, which every fallback path below indexes
        /// directly.
        /// </summary>
        DataSourceFactory()
        {
            DataSourceInfo info = new DataSourceInfo();

            info.Name = "Yahoo";
            info.Store = new LocalSymbolStore();
            info.Source = new IEXDataSource();

            m_mapSources.Add(0, info);
        }

        public static DataSourceFactory Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// An unknown key falls back to 0 instead of throwing, so setting 5 with only entry 0
        /// loaded leaves the index at 0. Either way both cached objects are dropped, and the next
        /// Source or Symbols access logs in to the chosen entry.
        /// </summary>
        public int QuoteSourceIndex
        {
            get { return m_iQuoteSourceIndex; }
            set 
            {
                if (!m_mapSources.ContainsKey(value))
                {
                    m_iQuoteSourceIndex = 0;
                    Trace.WriteLine("Data source not loaded: " + value + ". Reverting to default.");
                }
                else
                {
                    m_iQuoteSourceIndex = value; 
                }

                m_sourceQuotes = null; 
                m_storeSymbols = null;
            }
        }

        /// <summary>
        /// Changing credentials drops only the quote source; a symbol store already created keeps
        /// its earlier login.
        /// </summary>
        public string UserName
        {
            get { return m_sUserName; }
            set
            {
                m_sUserName = value;
                m_sourceQuotes = null;
            }
        }

        public string Password
        {
            set
            {
                m_sPassword = value;
                m_sourceQuotes = null;
            }
        }

        /// <summary>
        /// Built by CreateSource on first use or after any setter above has reset it.
        /// </summary>
        public QuoteSource Source
        {
            get
            {
                if (m_sourceQuotes == null)
                {
                    CreateSource();
                }

                return m_sourceQuotes;
            }
        }

        public SymbolStore Symbols
        {
            get
            {
                if (m_storeSymbols == null)
                {
                    CreateSymbolStore();
                }

                return m_storeSymbols;
            }
        }

        /// <summary>
        /// Scans sPath for files whose name contains .dll in any case. Each one configured under
        /// DataSources/ plus its file name has its assembly loaded and its named source and store
        /// classes constructed. A missing folder returns silently. Any exception, such as a
        /// duplicate id, a non-numeric id or an unknown class name, is traced and ends the scan,
        /// while entries added so far stay.
        /// </summary>
        public void Load(string sPath, Config config)
        {
            if(!System.IO.Directory.Exists(sPath))
            {
                return;
            }

            try
            {
                foreach(string sFile in System.IO.Directory.EnumerateFiles(sPath).Where(file => file.ToLower().Contains(".dll")))
                {
                    System.IO.FileInfo f = new System.IO.FileInfo(sFile);

                    string sID = config.GetValue("DataSources/" + f.Name + "/id");

                    if (sID == null) // not a valid DLL providing a datasource 
                    {
                        continue; 
                    }

                    // it is a valid DLL: 

                    string sStoreClass = config.GetValue("DataSources/" + f.Name + "/store");
                    string sSourceClass = config.GetValue("DataSources/" + f.Name + "/source");
                    string sName = config.GetValue("DataSources/" + f.Name + "/name");
                    // The same argument list is passed to both the source and the store
                    // constructors.
                    // No args entry, or an empty one, means the parameterless constructors.
                    string sArgs = config.GetValue("DataSources/" + f.Name + "/args");
                    // For example, args a,b passes two strings, a and b, to each constructor;
                    // values are not trimmed, so a, b makes the second one start with a space.
                    string[] sArguments = string.IsNullOrEmpty(sArgs) ? new string[0] : sArgs.Split(new char[] { ',' });

                    System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(sFile);
                    object instance = Activator.CreateInstance(assembly.GetType(sSourceClass), sArguments);
                    DataSourceInfo info = new DataSourceInfo();

                    // as gives null when the class does not implement the interface, and the entry
                    // is still added with that null.
                    info.Source = instance as QuoteSource;

                    instance = Activator.CreateInstance(assembly.GetType(sStoreClass), sArguments);
                    info.Store = instance as SymbolStore;

                    info.Name = sName;

                    // The entry is added only after both objects exist, so a failure above leaves
                    // no half-filled entry under this id.
                    m_mapSources.Add(int.Parse(sID), info);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Calls f for each entry in dictionary enumeration order and stops as soon as it returns
        /// false.
        /// </summary>
        public void ForEach(Func<int, DataSourceInfo, bool> f)
        {
            foreach (KeyValuePair<int, DataSourceInfo> item in m_mapSources)
            {
                if (!f(item.Key, item.Value))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// If the chosen entry is missing or its Login throws, this falls back to entry 0 and
        /// resets the index, taking that store without calling Login on it.
        /// </summary>
        void CreateSymbolStore()
        {
            try
            {
                m_storeSymbols = m_mapSources[m_iQuoteSourceIndex].Store;
                m_storeSymbols.Login(m_sUserName, m_sPassword);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                m_iQuoteSourceIndex = 0;
                m_storeSymbols = m_mapSources[0].Store;
            }
        }

        /// <summary>
        /// Same fallback as CreateSymbolStore; Source reads the field afterwards rather than this
        /// return value.
        /// </summary>
        QuoteSource CreateSource()
        {
            try
            {
                m_sourceQuotes = m_mapSources[m_iQuoteSourceIndex].Source;
                m_sourceQuotes.Login(m_sUserName, m_sPassword);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                m_iQuoteSourceIndex = 0;
                m_sourceQuotes = m_mapSources[0].Source;
            }

            return m_sourceQuotes;
        }
    }
}
