namespace Callerio.CallerioNet.UdpVersand.Gui
{
    partial class RawBytesForm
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
            this.radioButtonAnsi = new System.Windows.Forms.RadioButton();
            this.groupBoxDispMode = new System.Windows.Forms.GroupBox();
            this.radioButtonUnicode = new System.Windows.Forms.RadioButton();
            this.radioButtonHex = new System.Windows.Forms.RadioButton();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxDispMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonAnsi
            // 
            this.radioButtonAnsi.AutoSize = true;
            this.radioButtonAnsi.Location = new System.Drawing.Point(6, 19);
            this.radioButtonAnsi.Name = "radioButtonAnsi";
            this.radioButtonAnsi.Size = new System.Drawing.Size(45, 17);
            this.radioButtonAnsi.TabIndex = 2;
            this.radioButtonAnsi.TabStop = true;
            this.radioButtonAnsi.Text = "Ansi";
            this.radioButtonAnsi.UseVisualStyleBackColor = true;
            this.radioButtonAnsi.CheckedChanged += new System.EventHandler(this.ChangeByteMode);
            // 
            // groupBoxDispMode
            // 
            this.groupBoxDispMode.Controls.Add(this.radioButtonUnicode);
            this.groupBoxDispMode.Controls.Add(this.radioButtonHex);
            this.groupBoxDispMode.Controls.Add(this.radioButtonAnsi);
            this.groupBoxDispMode.Location = new System.Drawing.Point(669, 12);
            this.groupBoxDispMode.Name = "groupBoxDispMode";
            this.groupBoxDispMode.Size = new System.Drawing.Size(75, 95);
            this.groupBoxDispMode.TabIndex = 2;
            this.groupBoxDispMode.TabStop = false;
            this.groupBoxDispMode.Text = "Modus";
            // 
            // radioButtonUnicode
            // 
            this.radioButtonUnicode.AutoSize = true;
            this.radioButtonUnicode.Location = new System.Drawing.Point(6, 66);
            this.radioButtonUnicode.Name = "radioButtonUnicode";
            this.radioButtonUnicode.Size = new System.Drawing.Size(65, 17);
            this.radioButtonUnicode.TabIndex = 4;
            this.radioButtonUnicode.TabStop = true;
            this.radioButtonUnicode.Text = "Unicode";
            this.radioButtonUnicode.UseVisualStyleBackColor = true;
            this.radioButtonUnicode.CheckedChanged += new System.EventHandler(this.ChangeByteMode);
            // 
            // radioButtonHex
            // 
            this.radioButtonHex.AutoSize = true;
            this.radioButtonHex.Location = new System.Drawing.Point(5, 42);
            this.radioButtonHex.Name = "radioButtonHex";
            this.radioButtonHex.Size = new System.Drawing.Size(44, 17);
            this.radioButtonHex.TabIndex = 3;
            this.radioButtonHex.TabStop = true;
            this.radioButtonHex.Text = "Hex";
            this.radioButtonHex.UseVisualStyleBackColor = true;
            this.radioButtonHex.CheckedChanged += new System.EventHandler(this.ChangeByteMode);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(669, 291);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Schließen";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // RawBytesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 327);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxDispMode);
            this.Name = "RawBytesForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "RawBytesForm";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.RawBytesForm_Layout);
            this.groupBoxDispMode.ResumeLayout(false);
            this.groupBoxDispMode.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonAnsi;
        private System.Windows.Forms.GroupBox groupBoxDispMode;
        private System.Windows.Forms.RadioButton radioButtonUnicode;
        private System.Windows.Forms.RadioButton radioButtonHex;
        private System.Windows.Forms.Button buttonClose;
    }
}
