using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Net;
using System.IO;

namespace WindowsApplication1
{
    /// <summary>
    /// Client for the online reader account: logs in on construction and stores the session for
    /// later requests.
    /// </summary>
    public class GoogleReader
    {
        string m_sSID;
        string m_sAuth;
        string m_sToken;
        string m_sUsername;
        string m_sPassword;

        CookieContainer m_cookieJar = new CookieContainer();

        public GoogleReader(string sUsername, string sPassword)
        {
            m_sUsername = sUsername;
            m_sPassword = sPassword;

            Connect();
        }

        public List<string> GetFeedList()
        {
            string sList = SendGetRequest("https://www.google.com/reader/api/0/subscription/list");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sList);
            List<string> listFeedURI = new List<string>();

            foreach (XmlNode node in doc.SelectNodes("/object/list/object"))
            {
                string sID = node.SelectSingleNode("string[@name='id']").InnerText;
                // Drops the first five characters of each id so that only the feed address is
                // kept.
                sID = sID.Substring(5);

                listFeedURI.Add(sID);
            }

            return listFeedURI;
        }

        public void AddFeed(string sURI)
        {
            string sResp = SendRequest("https://www.google.com/reader/api/0/subscription/edit",
                            string.Format("ac=subscribe&s=feed/{0}&T={1}", Uri.EscapeDataString(sURI), m_sToken));

            if (sResp == null)
            {
                throw new Exception("Failed to add feed");
            }
        }

        public void DeleteFeed(string sURI)
        {
            string sResp = SendRequest("https://www.google.com/reader/api/0/subscription/edit",
                            string.Format("ac=unsubscribe&s=feed/{0}&T={1}", Uri.EscapeDataString(sURI), m_sToken));

            if (sResp == null)
            {
                throw new Exception("Failed to add feed");
            }
        }

        public void Update()
        {
        }

        bool Connect()
        {
            GetToken();
            // A failed login throws from GetSid rather than returning false.
            return m_sToken != null;
        }

        void GetToken()
        {
            // The session id must be stored first, because the token request is authorised with
            // its cookie and auth header.
            GetSid();
            m_sToken = SendGetRequest("https://www.google.com/reader/api/0/token");
        }

        void GetSid()
        {
            try
            {
                string sResponse = SendRequest("https://www.google.com/accounts/ClientLogin",
                    string.Format("service=reader&Email={0}&Passwd={1}",
                        Uri.EscapeDataString(m_sUsername ?? ""), Uri.EscapeDataString(m_sPassword ?? "")));

                // The login reply holds SID=, LSID= and Auth= values; the text between them is cut
                // out by index.
                int iIndex = sResponse.IndexOf("SID=");
                int iLSID = sResponse.IndexOf("LSID=");
                m_sSID = sResponse.Substring(iIndex + 4, iLSID - 5);

                // Auth runs to the end of the reply, so any trailing line break stays in the
                // value.
                int iAuthStart = sResponse.IndexOf("Auth=") + 5;
                m_sAuth = sResponse.Substring(iAuthStart);

                m_cookieJar.Add(new Cookie("SID", m_sSID, "/", ".google.com"));
            }
            catch (WebException we)
            {
                throw new Exception("Failed to log on to Google Reader:\n" + we.Message);
            }
        }

        string SendRequest(string sURL, string sParameters)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sURL);

            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.CookieContainer = m_cookieJar;
            // A request without parameters still sends an explicit zero-length body, as a POST
            // needs.
            request.ContentLength = 0;

            if (m_sAuth != null)
            {
                request.Headers.Add("Authorization", "GoogleLogin auth=" + m_sAuth);
            }

            if (sParameters != null)
            {
                request.ContentLength = sParameters.Length;

                using (Stream stream = request.GetRequestStream())
                {
                    // ASCII gives one byte per character, so the byte count matches ContentLength
                    // only for ASCII parameter text.
                    stream.Write(Encoding.ASCII.GetBytes(sParameters), 0, sParameters.Length);
                }
            }

            string sResponse;

            using (WebResponse webResp = request.GetResponse())
            {
                using (StreamReader streamRead = new StreamReader(webResp.GetResponseStream()))
                {
                    sResponse = streamRead.ReadToEnd();
                }
            }

            return sResponse;
        }

        string SendGetRequest(string sURL)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sURL);

            request.Method = "GET";
            request.CookieContainer = m_cookieJar;

            if (m_sAuth != null)
            {
                request.Headers.Add("Authorization", "GoogleLogin auth=" + m_sAuth);
            }

            string sResponse;

            using (Stream strm = ((HttpWebResponse)request.GetResponse()).GetResponseStream())
            {
                sResponse = new StreamReader(strm).ReadToEnd();
            }

            return sResponse;
        }
    }
}
