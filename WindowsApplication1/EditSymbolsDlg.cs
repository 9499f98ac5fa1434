/*
 * Dialog for editing an ordered list of upper-case symbols. The user adds text from the box,
 * removes the selected entries, or moves one entry up or down, and each real change sets Modified.
 * The caller fills and reads the list through Symbols, and the dialog opens near the mouse cursor.
 */
using System;
using System.Windows.Forms;

namespace WindowsApplication1
{
    public partial class EditSymbolsDlg : Form
    {
        /// <summary>
        /// Add, remove and move set this flag, and nothing in this class clears it.
        /// </summary>
        private bool m_fModified;

        public ListBox.ObjectCollection Symbols
        {
            // This is the list box's own collection, so edits the caller makes through it do not
            // set Modified.
            get { return m_listSymbols.Items; }
        }

        public bool Modified
        {
            get { return m_fModified; }
        }

        public EditSymbolsDlg()
        {
            InitializeComponent();
        }

        private void m_buttonAdd_Click(object sender, EventArgs e)
        {
            // Empty text is ignored. The text is upper-cased for both the duplicate check and the
            // add, so the case-sensitive Contains compares entries in one form, and a duplicate
            // only clears the box.
            if (m_textSymbol.Text.Length > 0)
            {
                // Make sure it's not already in the listbox
                if (m_listSymbols.Items.Contains(m_textSymbol.Text.ToUpper()))
                {
                    m_textSymbol.Text = "";
                    return;
                }

                m_listSymbols.Items.Add(m_textSymbol.Text.ToUpper());
                m_textSymbol.Text = "";
                m_fModified = true;
            }
        }

        private void m_buttonRemove_Click(object sender, EventArgs e)
        {
            if (m_listSymbols.SelectedIndices.Count > 0)
            {
                // Removing from the highest selected index down keeps the lower indices valid.
                // With 1 and 3 selected, removing 1 first would shift the old 3 to 2.
                for (int i = m_listSymbols.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    m_listSymbols.Items.RemoveAt(m_listSymbols.SelectedIndices[i]);
                }
                
                m_fModified = true;
            }
        }

        private void m_listSymbols_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_listSymbols.SelectedItems.Count > 0)
            {
                m_buttonRemove.Enabled = true;
                m_buttonUp.Enabled = true;
                m_buttonDown.Enabled = true;
            }
            else
            {
                m_buttonRemove.Enabled = false;
                m_buttonUp.Enabled = false;
                m_buttonDown.Enabled = false;
            }
        }

        private void EditSymbolsDlg_Load(object sender, EventArgs e)
        {
			// Set to top of box
			Top = Cursor.Position.Y;
			// Keeps the bottom edge 60 pixels above the working area. With bottom 1040, height 300
			// and cursor Y 900, the sum 1200 exceeds 980, so Top becomes 680.
			if (Top + Size.Height > SystemInformation.WorkingArea.Bottom - 60)
			{
				Top = SystemInformation.WorkingArea.Bottom - 60 - Size.Height;
			}

			// Center box horzontally on mouse position
			Left = Cursor.Position.X - Size.Width / 2;
			if (Left + Size.Width > SystemInformation.WorkingArea.Right)
			{
				Left = SystemInformation.WorkingArea.Right - Size.Width;
			}
			// The left clamp runs last, so a dialog wider than the working area stays at its left
			// edge.
			if (Left < SystemInformation.WorkingArea.Left)
			{
				Left = SystemInformation.WorkingArea.Left;
			}
        }

        private void m_buttonUp_Click(object sender, EventArgs e)
        {
            int iIndex = m_listSymbols.SelectedIndex;

            // Index 0 cannot move up, and -1 means no selection. After the swap the selection
            // moves too, so the same item stays selected.
            if (iIndex > 0)
            {
                object o = m_listSymbols.Items[iIndex - 1];
                m_listSymbols.Items[iIndex - 1] = m_listSymbols.Items[iIndex];
                m_listSymbols.Items[iIndex] = o;
                m_listSymbols.SelectedIndex--;

                m_fModified = true;
            }
        }

        private void m_buttonDown_Click(object sender, EventArgs e)
        {
            int iIndex = m_listSymbols.SelectedIndex;

            if (iIndex < m_listSymbols.Items.Count - 1)
            {
                object o = m_listSymbols.Items[iIndex + 1];
                m_listSymbols.Items[iIndex + 1] = m_listSymbols.Items[iIndex];
                m_listSymbols.Items[iIndex] = o;
                m_listSymbols.SelectedIndex++;

                m_fModified = true;
            }
        }

        private void m_linkSymbolLookup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the symbol lookup page through the shell.
            System.Diagnostics.Process.Start("http://finance.yahoo.com/lookup");
        }
    }
}
