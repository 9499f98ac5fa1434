namespace WindowsApplication1
{
    partial class OptionsDlg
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
            this.m_labelTransparency = new System.Windows.Forms.Label();
            this.m_trackTransparency = new System.Windows.Forms.TrackBar();
            this.m_checkClickThrough = new System.Windows.Forms.CheckBox();
            this.m_checkAlwaysOnTop = new System.Windows.Forms.CheckBox();
            this.m_checkLaunchAtStartup = new System.Windows.Forms.CheckBox();
            this.m_labelPosition = new System.Windows.Forms.Label();
            this.m_radioTop = new System.Windows.Forms.RadioButton();
            this.m_radioBottom = new System.Windows.Forms.RadioButton();
            this.m_labelUpdateInterval = new System.Windows.Forms.Label();
            this.m_numericUpdateInterval = new System.Windows.Forms.NumericUpDown();
            this.m_labelScrollStocks = new System.Windows.Forms.Label();
            this.m_numericScrollStocks = new System.Windows.Forms.NumericUpDown();
            this.m_labelScrollNews = new System.Windows.Forms.Label();
            this.m_numericScrollNews = new System.Windows.Forms.NumericUpDown();
            this.m_buttonStocksFont = new System.Windows.Forms.Button();
            this.m_buttonNewsFont = new System.Windows.Forms.Button();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_trackTransparency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpdateInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericScrollStocks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericScrollNews)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelTransparency
            // 
            this.m_labelTransparency.AutoSize = true;
            this.m_labelTransparency.Location = new System.Drawing.Point(5, 10);
            this.m_labelTransparency.Name = "m_labelTransparency";
            this.m_labelTransparency.Size = new System.Drawing.Size(72, 13);
            this.m_labelTransparency.Text = "Transparency";
            this.m_labelTransparency.TabIndex = 0;
            // 
            // m_trackTransparency
            // 
            this.m_trackTransparency.Location = new System.Drawing.Point(7, 26);
            this.m_trackTransparency.Maximum = 100;
            this.m_trackTransparency.Minimum = 10;
            this.m_trackTransparency.Name = "m_trackTransparency";
            this.m_trackTransparency.Size = new System.Drawing.Size(288, 45);
            this.m_trackTransparency.TickFrequency = 10;
            this.m_trackTransparency.Value = 100;
            this.m_trackTransparency.TabIndex = 1;
            this.m_trackTransparency.ValueChanged += new System.EventHandler(this.m_trackTransparency_ValueChanged);
            // 
            // m_checkClickThrough
            // 
            this.m_checkClickThrough.AutoSize = true;
            this.m_checkClickThrough.Location = new System.Drawing.Point(7, 75);
            this.m_checkClickThrough.Name = "m_checkClickThrough";
            this.m_checkClickThrough.Size = new System.Drawing.Size(88, 17);
            this.m_checkClickThrough.Text = "Click through";
            this.m_checkClickThrough.UseVisualStyleBackColor = true;
            this.m_checkClickThrough.TabIndex = 2;
            // 
            // m_checkAlwaysOnTop
            // 
            this.m_checkAlwaysOnTop.AutoSize = true;
            this.m_checkAlwaysOnTop.Location = new System.Drawing.Point(7, 98);
            this.m_checkAlwaysOnTop.Name = "m_checkAlwaysOnTop";
            this.m_checkAlwaysOnTop.Size = new System.Drawing.Size(92, 17);
            this.m_checkAlwaysOnTop.Text = "Always on top";
            this.m_checkAlwaysOnTop.UseVisualStyleBackColor = true;
            this.m_checkAlwaysOnTop.TabIndex = 3;
            // 
            // m_checkLaunchAtStartup
            // 
            this.m_checkLaunchAtStartup.AutoSize = true;
            this.m_checkLaunchAtStartup.Location = new System.Drawing.Point(7, 121);
            this.m_checkLaunchAtStartup.Name = "m_checkLaunchAtStartup";
            this.m_checkLaunchAtStartup.Size = new System.Drawing.Size(110, 17);
            this.m_checkLaunchAtStartup.Text = "Launch at startup";
            this.m_checkLaunchAtStartup.UseVisualStyleBackColor = true;
            this.m_checkLaunchAtStartup.TabIndex = 4;
            // 
            // m_labelPosition
            // 
            this.m_labelPosition.AutoSize = true;
            this.m_labelPosition.Location = new System.Drawing.Point(160, 77);
            this.m_labelPosition.Name = "m_labelPosition";
            this.m_labelPosition.Size = new System.Drawing.Size(44, 13);
            this.m_labelPosition.Text = "Position";
            this.m_labelPosition.TabIndex = 5;
            // 
            // m_radioTop
            // 
            this.m_radioTop.AutoSize = true;
            this.m_radioTop.Location = new System.Drawing.Point(160, 98);
            this.m_radioTop.Name = "m_radioTop";
            this.m_radioTop.Size = new System.Drawing.Size(44, 17);
            this.m_radioTop.Text = "Top";
            this.m_radioTop.UseVisualStyleBackColor = true;
            this.m_radioTop.TabIndex = 6;
            // 
            // m_radioBottom
            // 
            this.m_radioBottom.AutoSize = true;
            this.m_radioBottom.Location = new System.Drawing.Point(160, 121);
            this.m_radioBottom.Name = "m_radioBottom";
            this.m_radioBottom.Size = new System.Drawing.Size(58, 17);
            this.m_radioBottom.Text = "Bottom";
            this.m_radioBottom.UseVisualStyleBackColor = true;
            this.m_radioBottom.TabIndex = 7;
            // 
            // m_labelUpdateInterval
            // 
            this.m_labelUpdateInterval.AutoSize = true;
            this.m_labelUpdateInterval.Location = new System.Drawing.Point(5, 152);
            this.m_labelUpdateInterval.Name = "m_labelUpdateInterval";
            this.m_labelUpdateInterval.Size = new System.Drawing.Size(118, 13);
            this.m_labelUpdateInterval.Text = "Update every (minutes)";
            this.m_labelUpdateInterval.TabIndex = 8;
            // 
            // m_numericUpdateInterval
            // 
            this.m_numericUpdateInterval.Location = new System.Drawing.Point(160, 150);
            this.m_numericUpdateInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.m_numericUpdateInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericUpdateInterval.Name = "m_numericUpdateInterval";
            this.m_numericUpdateInterval.Size = new System.Drawing.Size(60, 20);
            this.m_numericUpdateInterval.TabIndex = 9;
            // 
            // m_labelScrollStocks
            // 
            this.m_labelScrollStocks.AutoSize = true;
            this.m_labelScrollStocks.Location = new System.Drawing.Point(5, 178);
            this.m_labelScrollStocks.Name = "m_labelScrollStocks";
            this.m_labelScrollStocks.Size = new System.Drawing.Size(99, 13);
            this.m_labelScrollStocks.Text = "Stocks scroll speed";
            this.m_labelScrollStocks.TabIndex = 10;
            // 
            // m_numericScrollStocks
            // 
            this.m_numericScrollStocks.DecimalPlaces = 1;
            this.m_numericScrollStocks.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.m_numericScrollStocks.Location = new System.Drawing.Point(160, 176);
            this.m_numericScrollStocks.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.m_numericScrollStocks.Minimum = new decimal(new int[] { 20, 0, 0, -2147483648 });
            this.m_numericScrollStocks.Name = "m_numericScrollStocks";
            this.m_numericScrollStocks.Size = new System.Drawing.Size(60, 20);
            this.m_numericScrollStocks.TabIndex = 11;
            this.m_numericScrollStocks.ValueChanged += new System.EventHandler(this.m_numericScrollStocks_ValueChanged);
            // 
            // m_labelScrollNews
            // 
            this.m_labelScrollNews.AutoSize = true;
            this.m_labelScrollNews.Location = new System.Drawing.Point(5, 204);
            this.m_labelScrollNews.Name = "m_labelScrollNews";
            this.m_labelScrollNews.Size = new System.Drawing.Size(93, 13);
            this.m_labelScrollNews.Text = "News scroll speed";
            this.m_labelScrollNews.TabIndex = 12;
            // 
            // m_numericScrollNews
            // 
            this.m_numericScrollNews.DecimalPlaces = 1;
            this.m_numericScrollNews.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.m_numericScrollNews.Location = new System.Drawing.Point(160, 202);
            this.m_numericScrollNews.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.m_numericScrollNews.Minimum = new decimal(new int[] { 20, 0, 0, -2147483648 });
            this.m_numericScrollNews.Name = "m_numericScrollNews";
            this.m_numericScrollNews.Size = new System.Drawing.Size(60, 20);
            this.m_numericScrollNews.TabIndex = 13;
            this.m_numericScrollNews.ValueChanged += new System.EventHandler(this.m_numericScrollNews_ValueChanged);
            // 
            // m_buttonStocksFont
            // 
            this.m_buttonStocksFont.Location = new System.Drawing.Point(226, 174);
            this.m_buttonStocksFont.Name = "m_buttonStocksFont";
            this.m_buttonStocksFont.Size = new System.Drawing.Size(69, 23);
            this.m_buttonStocksFont.Text = "Font";
            this.m_buttonStocksFont.UseVisualStyleBackColor = true;
            this.m_buttonStocksFont.TabIndex = 14;
            this.m_buttonStocksFont.Click += new System.EventHandler(this.m_buttonStocksFont_Click);
            // 
            // m_buttonNewsFont
            // 
            this.m_buttonNewsFont.Location = new System.Drawing.Point(226, 200);
            this.m_buttonNewsFont.Name = "m_buttonNewsFont";
            this.m_buttonNewsFont.Size = new System.Drawing.Size(69, 23);
            this.m_buttonNewsFont.Text = "Font";
            this.m_buttonNewsFont.UseVisualStyleBackColor = true;
            this.m_buttonNewsFont.TabIndex = 15;
            this.m_buttonNewsFont.Click += new System.EventHandler(this.m_buttonNewsFont_Click);
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point(175, 235);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(57, 23);
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.UseVisualStyleBackColor = true;
            this.m_buttonOK.TabIndex = 16;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(238, 235);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(57, 23);
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.TabIndex = 17;
            // 
            // OptionsDlg
            // 
            this.AcceptButton = this.m_buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(301, 270);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonNewsFont);
            this.Controls.Add(this.m_buttonStocksFont);
            this.Controls.Add(this.m_numericScrollNews);
            this.Controls.Add(this.m_labelScrollNews);
            this.Controls.Add(this.m_numericScrollStocks);
            this.Controls.Add(this.m_labelScrollStocks);
            this.Controls.Add(this.m_numericUpdateInterval);
            this.Controls.Add(this.m_labelUpdateInterval);
            this.Controls.Add(this.m_radioBottom);
            this.Controls.Add(this.m_radioTop);
            this.Controls.Add(this.m_labelPosition);
            this.Controls.Add(this.m_checkLaunchAtStartup);
            this.Controls.Add(this.m_checkAlwaysOnTop);
            this.Controls.Add(this.m_checkClickThrough);
            this.Controls.Add(this.m_trackTransparency);
            this.Controls.Add(this.m_labelTransparency);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.m_trackTransparency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpdateInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericScrollStocks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericScrollNews)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_labelTransparency;
        private System.Windows.Forms.TrackBar m_trackTransparency;
        private System.Windows.Forms.CheckBox m_checkClickThrough;
        private System.Windows.Forms.CheckBox m_checkAlwaysOnTop;
        private System.Windows.Forms.CheckBox m_checkLaunchAtStartup;
        private System.Windows.Forms.Label m_labelPosition;
        private System.Windows.Forms.RadioButton m_radioTop;
        private System.Windows.Forms.RadioButton m_radioBottom;
        private System.Windows.Forms.Label m_labelUpdateInterval;
        private System.Windows.Forms.NumericUpDown m_numericUpdateInterval;
        private System.Windows.Forms.Label m_labelScrollStocks;
        private System.Windows.Forms.NumericUpDown m_numericScrollStocks;
        private System.Windows.Forms.Label m_labelScrollNews;
        private System.Windows.Forms.NumericUpDown m_numericScrollNews;
        private System.Windows.Forms.Button m_buttonStocksFont;
        private System.Windows.Forms.Button m_buttonNewsFont;
        private System.Windows.Forms.Button m_buttonOK;
        private System.Windows.Forms.Button m_buttonCancel;
    }
}
