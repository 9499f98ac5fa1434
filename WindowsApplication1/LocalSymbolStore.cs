/*
 * Symbol store backed by an XML file. GetSymbolList reads the text of each element named symbol
 * from the file at sPath. Add and Delete change an in-memory list that is written out only when
 * Save writes it under a Symbols root. Login and Logout do nothing, and the lookup and launch
 * members point to a public quote website, with LaunchSymbol opening the page through
 * Process.Start.
 */
using System.Collections.Generic;
using Trading;
using System.Xml;
using System.Diagnostics;

namespace WindowsApplication1
{
    class LocalSymbolStore : SymbolStore
    {
        List<string> m_listSymbols = new List<string>();

        public void Login(string sUsername, string sPassword)
        {
        }

        public void Logout()
        {

        }

        public List<string> GetSymbolList(string sName, string sPath)
        {
            List<string> listSymbols = new List<string>();

            // sName is not used here, so the file path alone decides what is read, and the
            // in-memory list is neither read nor filled.
            using (XmlReader xmlR = XmlReader.Create(sPath))
            {
                while (xmlR.Read())
                {
                    if (xmlR.Name == "symbol")
                    {
                        listSymbols.Add(xmlR.ReadString());
                    }
                }
            }

            return listSymbols;
        }

        public void Add(string sSymbol)
        {
            m_listSymbols.Add(sSymbol);
        }

        public void Delete(string sSymbol)
        {
            m_listSymbols.Remove(sSymbol);
        }

        public void Save(string sName, string sPath)
        {
            using (XmlWriter xmlW = XmlWriter.Create(sPath))
            {
                xmlW.WriteStartElement("Symbols");

                foreach (string symbol in m_listSymbols)
                {
                    xmlW.WriteElementString("symbol", symbol);
                }

                xmlW.WriteEndElement();
                xmlW.Flush();
            }

            // The in-memory list is emptied after writing, so a later Save without new Add calls
            // writes an empty Symbols element.
            m_listSymbols.Clear();
        }

        public string LookupURL
        {
            get { return "http://finance.yahoo.com/lookup"; }
        }

        public void LaunchSymbol(string sSymbol)
        {
            Process.Start("http://finance.yahoo.com/q?s=" + sSymbol);
        }
    }
}
