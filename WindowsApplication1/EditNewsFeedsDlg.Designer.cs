namespace WindowsApplication1
{
    partial class EditNewsFeedsDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.m_buttonAdd = new System.Windows.Forms.Button();
            this.m_buttonRemove = new System.Windows.Forms.Button();
            this.m_labelFeeds = new System.Windows.Forms.Label();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_textFeed = new System.Windows.Forms.TextBox();
            this.m_listFeeds = new System.Windows.Forms.ListView();
            this.m_columnFeed = new System.Windows.Forms.ColumnHeader();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_buttonAdd
            // 
            this.m_buttonAdd.Location = new System.Drawing.Point(331, 25);
            this.m_buttonAdd.Name = "m_buttonAdd";
            this.m_buttonAdd.Size = new System.Drawing.Size(57, 23);
            this.m_buttonAdd.TabIndex = 2;
            this.m_buttonAdd.Text = "Add";
            this.m_buttonAdd.UseVisualStyleBackColor = true;
            this.m_buttonAdd.Click += new System.EventHandler(this.m_buttonAdd_Click);
            // 
            // m_buttonRemove
            // 
            this.m_buttonRemove.Enabled = false;
            this.m_buttonRemove.Location = new System.Drawing.Point(331, 52);
            this.m_buttonRemove.Name = "m_buttonRemove";
            this.m_buttonRemove.Size = new System.Drawing.Size(57, 23);
            this.m_buttonRemove.TabIndex = 4;
            this.m_buttonRemove.Text = "Remove";
            this.m_buttonRemove.UseVisualStyleBackColor = true;
            this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
            // 
            // m_labelFeeds
            // 
            this.m_labelFeeds.AutoSize = true;
            this.m_labelFeeds.Location = new System.Drawing.Point(5, 10);
            this.m_labelFeeds.Name = "m_labelFeeds";
            this.m_labelFeeds.Size = new System.Drawing.Size(64, 13);
            this.m_labelFeeds.TabIndex = 0;
            this.m_labelFeeds.Text = "News Feeds";
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point(268, 225);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(57, 23);
            this.m_buttonOK.TabIndex = 5;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_textFeed
            // 
            this.m_textFeed.Location = new System.Drawing.Point(7, 25);
            this.m_textFeed.Name = "m_textFeed";
            this.m_textFeed.Size = new System.Drawing.Size(318, 20);
            this.m_textFeed.TabIndex = 1;
            // 
            // m_listFeeds
            // 
            this.m_listFeeds.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnFeed});
            this.m_listFeeds.FullRowSelect = true;
            this.m_listFeeds.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_listFeeds.HideSelection = false;
            this.m_listFeeds.Location = new System.Drawing.Point(7, 52);
            this.m_listFeeds.Name = "m_listFeeds";
            this.m_listFeeds.Size = new System.Drawing.Size(318, 160);
            this.m_listFeeds.TabIndex = 3;
            this.m_listFeeds.UseCompatibleStateImageBehavior = false;
            this.m_listFeeds.View = System.Windows.Forms.View.Details;
            this.m_listFeeds.SelectedIndexChanged += new System.EventHandler(this.m_listFeeds_SelectedIndexChanged);
            // 
            // m_columnFeed
            // 
            this.m_columnFeed.Width = 296;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(331, 225);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(57, 23);
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // EditNewsFeedsDlg
            // 
            this.AcceptButton = this.m_buttonAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(401, 260);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_listFeeds);
            this.Controls.Add(this.m_textFeed);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_labelFeeds);
            this.Controls.Add(this.m_buttonRemove);
            this.Controls.Add(this.m_buttonAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditNewsFeedsDlg";
            this.ShowInTaskbar = false;
            this.Text = "Edit News Feeds";
            this.Load += new System.EventHandler(this.EditNewsFeedsDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button m_buttonAdd;
        private System.Windows.Forms.Button m_buttonRemove;
        private System.Windows.Forms.Label m_labelFeeds;
        private System.Windows.Forms.Button m_buttonOK;
        private System.Windows.Forms.TextBox m_textFeed;
        private System.Windows.Forms.ListView m_listFeeds;
        private System.Windows.Forms.ColumnHeader m_columnFeed;
        private System.Windows.Forms.Button m_buttonCancel;
    }
}
