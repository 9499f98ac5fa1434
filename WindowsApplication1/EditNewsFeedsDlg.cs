using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    public partial class EditNewsFeedsDlg : Form
    {
        /// <summary>
        /// One item per feed URI, held in its Text, in the order the feeds are read.
        /// </summary>
        public ListView.ListViewItemCollection Items
        {
            get { return m_listFeeds.Items; }
        }

        public EditNewsFeedsDlg()
        {
            InitializeComponent();
        }

        private void m_buttonAdd_Click(object sender, EventArgs e)
        {
            // Empty input is ignored, and a URI already listed is not added twice.
            if (m_textFeed.Text.Length > 0)
            {
                foreach (ListViewItem item in m_listFeeds.Items)
                {
                    if (item.Text == m_textFeed.Text)
                    {
                        m_textFeed.Text = "";
                        return;
                    }
                }

                m_listFeeds.Items.Add(m_textFeed.Text);
                m_textFeed.Text = "";
            }
        }

        private void m_buttonRemove_Click(object sender, EventArgs e)
        {
            // Removes from the highest selected index down, so the lower indices stay valid.
            for (int i = m_listFeeds.SelectedIndices.Count - 1; i >= 0; i--)
            {
                m_listFeeds.Items.RemoveAt(m_listFeeds.SelectedIndices[i]);
            }
        }

        /// <summary>
        /// Remove is enabled only while something is selected.
        /// </summary>
        private void m_listFeeds_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_buttonRemove.Enabled = (m_listFeeds.SelectedItems.Count > 0);
        }

        private void EditNewsFeedsDlg_Load(object sender, EventArgs e)
        {
            // Placed like EditSymbolsDlg: its top at the cursor, centred on it horizontally, inside
            // the working area and at least 60 pixels above its bottom.
            Rectangle rectWork = SystemInformation.WorkingArea;
            Top = Math.Min(Cursor.Position.Y, rectWork.Bottom - 60 - Size.Height);
            Left = Math.Max(rectWork.Left, Math.Min(Cursor.Position.X - Size.Width / 2, rectWork.Right - Size.Width));
        }
    }
}
