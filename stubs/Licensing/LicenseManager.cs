// Stand-in for the vendor's licensing library (assembly Licensing), which is not to be had here.
// It answers as a licence server that always refuses: the trial data counts as downloaded, no
// days are left and no licence validates. No setting, date or key changes that.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Licensing
{
    /// <summary>
    /// States a product's licence can be in.
    /// </summary>
    public enum LicenseState
    {
        Trial,
        Licensed
    }

    /// <summary>
    /// Data held for the product on this machine.
    /// </summary>
    public class LicenseData
    {
        /// <summary>
        /// Product code computed from this machine and user, the same on every run.
        /// </summary>
        public string UniqueId
        {
            get
            {
                using (SHA1 sha = SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "\\" + Environment.UserName));
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < 10; i++)
                    {
                        if (i > 0 && i % 2 == 0)
                        {
                            sb.Append('-');
                        }
                        sb.AppendFormat("{0:X2}", hash[i]);
                    }
                    return sb.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Process-wide licence manager; every answer is the refusing server's.
    /// </summary>
    public class LicenseManager
    {
        private static readonly LicenseManager s_instance = new LicenseManager();
        private readonly LicenseData m_data = new LicenseData();

        public static LicenseManager Instance()
        {
            return s_instance;
        }

        public void Load(string sProductName, string sProductVersion)
        {
        }

        public void Clear(string sProductName, string sProductVersion)
        {
        }

        public bool Validate()
        {
            return false;
        }

        public LicenseState State
        {
            get { return LicenseState.Trial; }
        }

        public bool Downloaded
        {
            get { return true; }
        }

        public int DaysLeft
        {
            get { return 0; }
        }

        public LicenseData Data
        {
            get { return m_data; }
        }
    }
}
