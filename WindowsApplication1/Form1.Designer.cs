namespace WindowsApplication1
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.m_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemUpdateNow = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemEditSymbols = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemEditNews = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSeparatorBuyNow = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemBuyNow = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSeparatorExit = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.m_contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemUpdateNow,
            this.MenuItemEditSymbols,
            this.MenuItemEditNews,
            this.MenuItemOptions,
            this.MenuSeparatorBuyNow,
            this.MenuItemBuyNow,
            this.MenuSeparatorExit,
            this.MenuItemExit});
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.ShowImageMargin = false;
            this.m_contextMenu.Size = new System.Drawing.Size(144, 148);
            // 
            // MenuItemUpdateNow
            // 
            this.MenuItemUpdateNow.Name = "MenuItemUpdateNow";
            this.MenuItemUpdateNow.Size = new System.Drawing.Size(143, 22);
            this.MenuItemUpdateNow.Text = "Update Now";
            this.MenuItemUpdateNow.Click += new System.EventHandler(this.MenuItemUpdateNow_Click);
            // 
            // MenuItemEditSymbols
            // 
            this.MenuItemEditSymbols.Name = "MenuItemEditSymbols";
            this.MenuItemEditSymbols.Size = new System.Drawing.Size(143, 22);
            this.MenuItemEditSymbols.Text = "Edit Symbols...";
            this.MenuItemEditSymbols.Click += new System.EventHandler(this.MenuItemEditSymbols_Click);
            // 
            // MenuItemEditNews
            // 
            this.MenuItemEditNews.Name = "MenuItemEditNews";
            this.MenuItemEditNews.Size = new System.Drawing.Size(143, 22);
            this.MenuItemEditNews.Text = "Edit News Feeds...";
            this.MenuItemEditNews.Click += new System.EventHandler(this.MenuItemEditNews_Click);
            // 
            // MenuItemOptions
            // 
            this.MenuItemOptions.Name = "MenuItemOptions";
            this.MenuItemOptions.Size = new System.Drawing.Size(143, 22);
            this.MenuItemOptions.Text = "Options...";
            this.MenuItemOptions.Click += new System.EventHandler(this.MenuItemOptions_Click);
            // 
            // MenuSeparatorBuyNow
            // 
            this.MenuSeparatorBuyNow.Name = "MenuSeparatorBuyNow";
            this.MenuSeparatorBuyNow.Size = new System.Drawing.Size(140, 6);
            // 
            // MenuItemBuyNow
            // 
            this.MenuItemBuyNow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.MenuItemBuyNow.Name = "MenuItemBuyNow";
            this.MenuItemBuyNow.Size = new System.Drawing.Size(143, 22);
            this.MenuItemBuyNow.Text = "Buy Now...";
            this.MenuItemBuyNow.Click += new System.EventHandler(this.MenuItemBuyNow_Click);
            // 
            // MenuSeparatorExit
            // 
            this.MenuSeparatorExit.Name = "MenuSeparatorExit";
            this.MenuSeparatorExit.Size = new System.Drawing.Size(140, 6);
            // 
            // MenuItemExit
            // 
            this.MenuItemExit.Name = "MenuItemExit";
            this.MenuItemExit.Size = new System.Drawing.Size(143, 22);
            this.MenuItemExit.Text = "Exit";
            this.MenuItemExit.Click += new System.EventHandler(this.MenuItemExit_Click);
            // 
            // m_notifyIcon
            // 
            this.m_notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.m_notifyIcon.BalloonTipTitle = "EliteTicker 2.0";
            this.m_notifyIcon.ContextMenuStrip = this.m_contextMenu;
            this.m_notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("m_notifyIcon.Icon")));
            this.m_notifyIcon.Text = "EliteTicker 2.0";
            this.m_notifyIcon.Visible = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(593, 20);
            this.ContextMenuStrip = this.m_contextMenu;
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDoubleClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.LocationChanged += new System.EventHandler(this.Form1_LocationChanged);
            this.m_contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip m_contextMenu;
        private System.Windows.Forms.ToolStripMenuItem MenuItemExit;
        private System.Windows.Forms.ToolStripSeparator MenuSeparatorExit;
        private System.Windows.Forms.ToolStripMenuItem MenuItemEditSymbols;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUpdateNow;
        private System.Windows.Forms.ToolStripMenuItem MenuItemOptions;
        private System.Windows.Forms.ToolStripMenuItem MenuItemEditNews;
        private System.Windows.Forms.ToolStripSeparator MenuSeparatorBuyNow;
        private System.Windows.Forms.ToolStripMenuItem MenuItemBuyNow;
        private System.Windows.Forms.NotifyIcon m_notifyIcon;
    }
}
