using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    public partial class OptionsDlg : Form
    {
        /// <summary>
        /// Fonts are handed back as the same objects unless the user picks another one, since the
        /// caller compares the references to see a change.
        /// </summary>
        private Font m_fontStocks;
        private Font m_fontNews;

        /// <summary>
        /// Raised as the transparency and the scroll speeds change, so the strip shows them live.
        /// </summary>
        public event TransparencyChanged OnTransparencyChanged;
        public event ScrollSpeedChanged OnScrollSpeedChanged;
        public event ScrollSpeedChanged OnNewsScrollSpeedChanged;

        public OptionsDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The window's opacity, 0 to 1; the track bar holds it in percent.
        /// </summary>
        public double Transparency
        {
            get { return m_trackTransparency.Value / 100.0; }
            set { m_trackTransparency.Value = (int)Math.Round(value * 100); }
        }

        public bool ClickThrough
        {
            get { return m_checkClickThrough.Checked; }
            set { m_checkClickThrough.Checked = value; }
        }

        public bool PositionBottom
        {
            get { return m_radioBottom.Checked; }
            set
            {
                m_radioBottom.Checked = value;
                m_radioTop.Checked = !value;
            }
        }

        public bool AlwaysOnTop
        {
            get { return m_checkAlwaysOnTop.Checked; }
            set { m_checkAlwaysOnTop.Checked = value; }
        }

        public bool LaunchAtStartup
        {
            get { return m_checkLaunchAtStartup.Checked; }
            set { m_checkLaunchAtStartup.Checked = value; }
        }

        /// <summary>
        /// Minutes between updates, at least 1.
        /// </summary>
        public int UpdateInterval
        {
            get { return (int)m_numericUpdateInterval.Value; }
            set { m_numericUpdateInterval.Value = value; }
        }

        /// <summary>
        /// Signed pixels per frame; a negative speed scrolls to the left.
        /// </summary>
        public float ScrollSpeedStocks
        {
            get { return (float)m_numericScrollStocks.Value; }
            set { m_numericScrollStocks.Value = (decimal)value; }
        }

        public float ScrollSpeedNews
        {
            get { return (float)m_numericScrollNews.Value; }
            set { m_numericScrollNews.Value = (decimal)value; }
        }

        public Font StocksFont
        {
            get { return m_fontStocks; }
            set
            {
                m_fontStocks = value;
                m_buttonStocksFont.Text = value.Name;
            }
        }

        public Font NewsFont
        {
            get { return m_fontNews; }
            set
            {
                m_fontNews = value;
                m_buttonNewsFont.Text = value.Name;
            }
        }

        private void m_trackTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (OnTransparencyChanged != null)
            {
                OnTransparencyChanged(Transparency);
            }
        }

        private void m_numericScrollStocks_ValueChanged(object sender, EventArgs e)
        {
            if (OnScrollSpeedChanged != null)
            {
                OnScrollSpeedChanged(ScrollSpeedStocks);
            }
        }

        private void m_numericScrollNews_ValueChanged(object sender, EventArgs e)
        {
            if (OnNewsScrollSpeedChanged != null)
            {
                OnNewsScrollSpeedChanged(ScrollSpeedNews);
            }
        }

        private void m_buttonStocksFont_Click(object sender, EventArgs e)
        {
            Font font = PickFont(StocksFont);
            if (font != null)
            {
                StocksFont = font;
            }
        }

        private void m_buttonNewsFont_Click(object sender, EventArgs e)
        {
            Font font = PickFont(NewsFont);
            if (font != null)
            {
                NewsFont = font;
            }
        }

        /// <summary>
        /// Returns the font picked in a FontDialog, or null when it is cancelled.
        /// </summary>
        private Font PickFont(Font font)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font = font;
                return (dlg.ShowDialog(this) == DialogResult.OK) ? dlg.Font : null;
            }
        }
    }
}
