using System;
using System.Xml;

namespace WindowsApplication1
{
    /// <summary>
    /// Settings kept in an XML file. A key is a path of elements below the root separated by '/',
    /// e.g. "Stocks/ScrollSpeed"; the value is the last element's text.
    /// </summary>
    class Config
    {
        private XmlDocument m_doc = new XmlDocument();

        public void Load(string sPath)
        {
            m_doc.Load(sPath);
        }

        public void Save(string sPath)
        {
            m_doc.Save(sPath);
        }

        /// <summary>
        /// Returns null when any element on the path is missing.
        /// </summary>
        public string GetValue(string sKey)
        {
            XmlElement element = m_doc.DocumentElement;

            foreach (string sName in sKey.Split('/'))
            {
                if (element == null)
                {
                    return null;
                }

                element = element[sName];
            }

            return (element == null) ? null : element.InnerText;
        }

        /// <summary>
        /// Creates the root and any missing elements on the path.
        /// </summary>
        public void SetValue(string sKey, string sValue)
        {
            if (m_doc.DocumentElement == null)
            {
                m_doc.AppendChild(m_doc.CreateElement("Config"));
            }

            XmlElement element = m_doc.DocumentElement;

            foreach (string sName in sKey.Split('/'))
            {
                XmlElement child = element[sName];
                if (child == null)
                {
                    child = (XmlElement)element.AppendChild(m_doc.CreateElement(sName));
                }

                element = child;
            }

            element.InnerText = sValue;
        }
    }
}
