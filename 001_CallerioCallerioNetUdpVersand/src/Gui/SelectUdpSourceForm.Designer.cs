namespace Callerio.CallerioNet.UdpVersand.Gui
{
    partial class SelectUdpSourceForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectUdpSourceForm));
            this.listViewSources = new System.Windows.Forms.ListView();
            this.buttonAddSender = new System.Windows.Forms.Button();
            this.groupBoxParser = new System.Windows.Forms.GroupBox();
            this.buttonNetRareUserDefFields = new System.Windows.Forms.Button();
            this.ipAddressControlSenderIP = new IPAddressControlLib.IPAddressControl();
            this.labelSender = new System.Windows.Forms.Label();
            this.textBoxUdpSeparator = new System.Windows.Forms.MaskedTextBox();
            this.comboBoxUdpSource = new System.Windows.Forms.ComboBox();
            this.labelUdpSource = new System.Windows.Forms.Label();
            this.labelUdpNetSeperator = new System.Windows.Forms.Label();
            this.comboBoxUdpType = new System.Windows.Forms.ComboBox();
            this.labelUdpType = new System.Windows.Forms.Label();
            this.labelAddedSources = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonRemoveSender = new System.Windows.Forms.Button();
            this.groupBoxParser.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewSources
            // 
            this.listViewSources.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSources.Location = new System.Drawing.Point(12, 199);
            this.listViewSources.Name = "listViewSources";
            this.listViewSources.Size = new System.Drawing.Size(892, 263);
            this.listViewSources.TabIndex = 0;
            this.listViewSources.UseCompatibleStateImageBehavior = false;
            this.listViewSources.View = System.Windows.Forms.View.Details;
            this.listViewSources.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ListViewSources_ItemSelectionChanged);
            // 
            // buttonAddSender
            // 
            this.buttonAddSender.Location = new System.Drawing.Point(296, 12);
            this.buttonAddSender.Name = "buttonAddSender";
            this.buttonAddSender.Size = new System.Drawing.Size(75, 23);
            this.buttonAddSender.TabIndex = 10;
            this.buttonAddSender.Text = "Hinzufügen";
            this.buttonAddSender.UseVisualStyleBackColor = true;
            this.buttonAddSender.Click += new System.EventHandler(this.ButtonAddSender_Click);
            // 
            // groupBoxParser
            // 
            this.groupBoxParser.AutoSize = true;
            this.groupBoxParser.Controls.Add(this.buttonNetRareUserDefFields);
            this.groupBoxParser.Controls.Add(this.ipAddressControlSenderIP);
            this.groupBoxParser.Controls.Add(this.labelSender);
            this.groupBoxParser.Controls.Add(this.textBoxUdpSeparator);
            this.groupBoxParser.Controls.Add(this.comboBoxUdpSource);
            this.groupBoxParser.Controls.Add(this.labelUdpSource);
            this.groupBoxParser.Controls.Add(this.labelUdpNetSeperator);
            this.groupBoxParser.Controls.Add(this.comboBoxUdpType);
            this.groupBoxParser.Controls.Add(this.labelUdpType);
            this.groupBoxParser.Location = new System.Drawing.Point(12, 12);
            this.groupBoxParser.Name = "groupBoxParser";
            this.groupBoxParser.Size = new System.Drawing.Size(278, 150);
            this.groupBoxParser.TabIndex = 6;
            this.groupBoxParser.TabStop = false;
            this.groupBoxParser.Text = "UDP Paket Sender";
            // 
            // buttonNetRareUserDefFields
            // 
            this.buttonNetRareUserDefFields.Location = new System.Drawing.Point(183, 100);
            this.buttonNetRareUserDefFields.Name = "buttonNetRareUserDefFields";
            this.buttonNetRareUserDefFields.Size = new System.Drawing.Size(75, 23);
            this.buttonNetRareUserDefFields.TabIndex = 13;
            this.buttonNetRareUserDefFields.Text = "Felder ...";
            this.buttonNetRareUserDefFields.UseVisualStyleBackColor = true;
            this.buttonNetRareUserDefFields.Click += new System.EventHandler(this.ButtonNetRareUserDefFields_Click);
            // 
            // ipAddressControlSenderIP
            // 
            this.ipAddressControlSenderIP.AllowInternalTab = false;
            this.ipAddressControlSenderIP.AutoHeight = true;
            this.ipAddressControlSenderIP.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddressControlSenderIP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddressControlSenderIP.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipAddressControlSenderIP.Location = new System.Drawing.Point(78, 22);
            this.ipAddressControlSenderIP.MinimumSize = new System.Drawing.Size(87, 20);
            this.ipAddressControlSenderIP.Name = "ipAddressControlSenderIP";
            this.ipAddressControlSenderIP.ReadOnly = false;
            this.ipAddressControlSenderIP.Size = new System.Drawing.Size(95, 20);
            this.ipAddressControlSenderIP.TabIndex = 12;
            this.ipAddressControlSenderIP.Text = "...";
            // 
            // labelSender
            // 
            this.labelSender.AutoSize = true;
            this.labelSender.Location = new System.Drawing.Point(18, 25);
            this.labelSender.Name = "labelSender";
            this.labelSender.Size = new System.Drawing.Size(54, 13);
            this.labelSender.TabIndex = 11;
            this.labelSender.Text = "Sender IP";
            this.labelSender.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxUdpSeparator
            // 
            this.textBoxUdpSeparator.Location = new System.Drawing.Point(134, 102);
            this.textBoxUdpSeparator.Mask = "C";
            this.textBoxUdpSeparator.Name = "textBoxUdpSeparator";
            this.textBoxUdpSeparator.PromptChar = '*';
            this.textBoxUdpSeparator.Size = new System.Drawing.Size(17, 20);
            this.textBoxUdpSeparator.TabIndex = 9;
            this.textBoxUdpSeparator.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // comboBoxUdpSource
            // 
            this.comboBoxUdpSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUdpSource.FormattingEnabled = true;
            this.comboBoxUdpSource.Location = new System.Drawing.Point(78, 48);
            this.comboBoxUdpSource.Name = "comboBoxUdpSource";
            this.comboBoxUdpSource.Size = new System.Drawing.Size(141, 21);
            this.comboBoxUdpSource.TabIndex = 6;
            this.comboBoxUdpSource.SelectedIndexChanged += new System.EventHandler(this.ComboBoxUdpSource_SelectedIndexChanged);
            // 
            // labelUdpSource
            // 
            this.labelUdpSource.AutoSize = true;
            this.labelUdpSource.Location = new System.Drawing.Point(35, 51);
            this.labelUdpSource.Name = "labelUdpSource";
            this.labelUdpSource.Size = new System.Drawing.Size(37, 13);
            this.labelUdpSource.TabIndex = 5;
            this.labelUdpSource.Text = "Quelle";
            this.labelUdpSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelUdpNetSeperator
            // 
            this.labelUdpNetSeperator.AutoSize = true;
            this.labelUdpNetSeperator.Location = new System.Drawing.Point(75, 105);
            this.labelUdpNetSeperator.Name = "labelUdpNetSeperator";
            this.labelUdpNetSeperator.Size = new System.Drawing.Size(53, 13);
            this.labelUdpNetSeperator.TabIndex = 7;
            this.labelUdpNetSeperator.Text = "Seperator";
            this.labelUdpNetSeperator.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxUdpType
            // 
            this.comboBoxUdpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUdpType.FormattingEnabled = true;
            this.comboBoxUdpType.Location = new System.Drawing.Point(78, 75);
            this.comboBoxUdpType.Name = "comboBoxUdpType";
            this.comboBoxUdpType.Size = new System.Drawing.Size(94, 21);
            this.comboBoxUdpType.TabIndex = 4;
            this.comboBoxUdpType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxUdpType_SelectedIndexChanged);
            // 
            // labelUdpType
            // 
            this.labelUdpType.AutoSize = true;
            this.labelUdpType.Location = new System.Drawing.Point(47, 78);
            this.labelUdpType.Name = "labelUdpType";
            this.labelUdpType.Size = new System.Drawing.Size(25, 13);
            this.labelUdpType.TabIndex = 3;
            this.labelUdpType.Text = "Typ";
            this.labelUdpType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelAddedSources
            // 
            this.labelAddedSources.AutoSize = true;
            this.labelAddedSources.Location = new System.Drawing.Point(13, 180);
            this.labelAddedSources.Name = "labelAddedSources";
            this.labelAddedSources.Size = new System.Drawing.Size(150, 13);
            this.labelAddedSources.TabIndex = 11;
            this.labelAddedSources.Text = "erlaubte UDP-Versand Sender";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(822, 12);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 23);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "Fertig";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(822, 41);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonRemoveSender
            // 
            this.buttonRemoveSender.Location = new System.Drawing.Point(296, 41);
            this.buttonRemoveSender.Name = "buttonRemoveSender";
            this.buttonRemoveSender.Size = new System.Drawing.Size(75, 23);
            this.buttonRemoveSender.TabIndex = 14;
            this.buttonRemoveSender.Text = "Entfernen";
            this.buttonRemoveSender.UseVisualStyleBackColor = true;
            this.buttonRemoveSender.Click += new System.EventHandler(this.ButtonRemoveSender_Click);
            // 
            // SelectUdpSourceForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(917, 472);
            this.Controls.Add(this.buttonRemoveSender);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelAddedSources);
            this.Controls.Add(this.listViewSources);
            this.Controls.Add(this.groupBoxParser);
            this.Controls.Add(this.buttonAddSender);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectUdpSourceForm";
            this.Text = "Erlaubte UDP-Versand Sender";
            this.groupBoxParser.ResumeLayout(false);
            this.groupBoxParser.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView listViewSources;
        private System.Windows.Forms.Button buttonAddSender;
        private System.Windows.Forms.GroupBox groupBoxParser;
        private System.Windows.Forms.Button buttonNetRareUserDefFields;
        private IPAddressControlLib.IPAddressControl ipAddressControlSenderIP;
        private System.Windows.Forms.Label labelSender;
        private System.Windows.Forms.MaskedTextBox textBoxUdpSeparator;
        private System.Windows.Forms.ComboBox comboBoxUdpSource;
        private System.Windows.Forms.Label labelUdpSource;
        private System.Windows.Forms.Label labelUdpNetSeperator;
        private System.Windows.Forms.ComboBox comboBoxUdpType;
        private System.Windows.Forms.Label labelUdpType;
        private System.Windows.Forms.Label labelAddedSources;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonRemoveSender;
    }
}
