namespace WindowsApplication1
{
    partial class EditSymbolsDlg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSymbolsDlg));
            this.m_buttonAdd = new System.Windows.Forms.Button();
            this.m_buttonRemove = new System.Windows.Forms.Button();
            this.m_labelSymbols = new System.Windows.Forms.Label();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_textSymbol = new System.Windows.Forms.TextBox();
            this.m_listSymbols = new System.Windows.Forms.ListBox();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonUp = new System.Windows.Forms.Button();
            this.m_buttonDown = new System.Windows.Forms.Button();
            this.m_linkSymbolLookup = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // m_buttonAdd
            // 
            this.m_buttonAdd.Location = new System.Drawing.Point(231, 25);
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
            this.m_buttonRemove.Location = new System.Drawing.Point(231, 52);
            this.m_buttonRemove.Name = "m_buttonRemove";
            this.m_buttonRemove.Size = new System.Drawing.Size(57, 23);
            this.m_buttonRemove.TabIndex = 4;
            this.m_buttonRemove.Text = "Remove";
            this.m_buttonRemove.UseVisualStyleBackColor = true;
            this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
            // 
            // m_labelSymbols
            // 
            this.m_labelSymbols.AutoSize = true;
            this.m_labelSymbols.Location = new System.Drawing.Point(5, 10);
            this.m_labelSymbols.Name = "m_labelSymbols";
            this.m_labelSymbols.Size = new System.Drawing.Size(46, 13);
            this.m_labelSymbols.TabIndex = 0;
            this.m_labelSymbols.Text = "Symbols";
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point(168, 225);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(57, 23);
            this.m_buttonOK.TabIndex = 5;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_textSymbol
            // 
            this.m_textSymbol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.m_textSymbol.Location = new System.Drawing.Point(7, 25);
            this.m_textSymbol.Name = "m_textSymbol";
            this.m_textSymbol.Size = new System.Drawing.Size(218, 20);
            this.m_textSymbol.TabIndex = 1;
            // 
            // m_listSymbols
            // 
            this.m_listSymbols.FormattingEnabled = true;
            this.m_listSymbols.Location = new System.Drawing.Point(7, 52);
            this.m_listSymbols.Name = "m_listSymbols";
            this.m_listSymbols.Size = new System.Drawing.Size(218, 160);
            this.m_listSymbols.TabIndex = 3;
            this.m_listSymbols.SelectedIndexChanged += new System.EventHandler(this.m_listSymbols_SelectedIndexChanged);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(231, 225);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(57, 23);
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonUp
            // 
            this.m_buttonUp.Enabled = false;
            this.m_buttonUp.Image = global::WindowsApplication1.Properties.Resources.Up;
            this.m_buttonUp.Location = new System.Drawing.Point(232, 94);
            this.m_buttonUp.Name = "m_buttonUp";
            this.m_buttonUp.Size = new System.Drawing.Size(56, 23);
            this.m_buttonUp.TabIndex = 7;
            this.m_buttonUp.UseVisualStyleBackColor = true;
            this.m_buttonUp.Click += new System.EventHandler(this.m_buttonUp_Click);
            // 
            // m_buttonDown
            // 
            this.m_buttonDown.Enabled = false;
            this.m_buttonDown.Image = ((System.Drawing.Image)(resources.GetObject("m_buttonDown.Image")));
            this.m_buttonDown.Location = new System.Drawing.Point(232, 119);
            this.m_buttonDown.Name = "m_buttonDown";
            this.m_buttonDown.Size = new System.Drawing.Size(56, 23);
            this.m_buttonDown.TabIndex = 8;
            this.m_buttonDown.UseVisualStyleBackColor = true;
            this.m_buttonDown.Click += new System.EventHandler(this.m_buttonDown_Click);
            // 
            // m_linkSymbolLookup
            // 
            this.m_linkSymbolLookup.AutoSize = true;
            this.m_linkSymbolLookup.Location = new System.Drawing.Point(8, 219);
            this.m_linkSymbolLookup.Name = "m_linkSymbolLookup";
            this.m_linkSymbolLookup.Size = new System.Drawing.Size(80, 13);
            this.m_linkSymbolLookup.TabIndex = 9;
            this.m_linkSymbolLookup.TabStop = true;
            this.m_linkSymbolLookup.Text = "Symbol Lookup";
            this.m_linkSymbolLookup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkSymbolLookup_LinkClicked);
            // 
            // EditSymbolsDlg
            // 
            this.AcceptButton = this.m_buttonAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(301, 260);
            this.Controls.Add(this.m_linkSymbolLookup);
            this.Controls.Add(this.m_buttonDown);
            this.Controls.Add(this.m_buttonUp);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_listSymbols);
            this.Controls.Add(this.m_textSymbol);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_labelSymbols);
            this.Controls.Add(this.m_buttonRemove);
            this.Controls.Add(this.m_buttonAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditSymbolsDlg";
            this.ShowInTaskbar = false;
            this.Text = "Edit Symbols";
            this.Load += new System.EventHandler(this.EditSymbolsDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button m_buttonAdd;
        private System.Windows.Forms.Button m_buttonRemove;
        private System.Windows.Forms.Label m_labelSymbols;
        private System.Windows.Forms.Button m_buttonOK;
        private System.Windows.Forms.TextBox m_textSymbol;
        private System.Windows.Forms.ListBox m_listSymbols;
        private System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.Button m_buttonUp;
        private System.Windows.Forms.Button m_buttonDown;
        private System.Windows.Forms.LinkLabel m_linkSymbolLookup;
    }
}
