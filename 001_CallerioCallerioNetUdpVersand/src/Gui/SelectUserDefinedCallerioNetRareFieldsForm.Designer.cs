namespace Callerio.CallerioNet.UdpVersand.Gui
{
    partial class SelectUserDefinedCallerioNetRareFieldsForm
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
            this.labelAvailableFields = new System.Windows.Forms.Label();
            this.listBoxAvailableFields = new System.Windows.Forms.ListBox();
            this.buttonAddField = new System.Windows.Forms.Button();
            this.buttonRemoveField = new System.Windows.Forms.Button();
            this.labelSelectedFields = new System.Windows.Forms.Label();
            this.listBoxSelectedFields = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelAvailableFields
            // 
            this.labelAvailableFields.AutoSize = true;
            this.labelAvailableFields.Location = new System.Drawing.Point(12, 9);
            this.labelAvailableFields.Name = "labelAvailableFields";
            this.labelAvailableFields.Size = new System.Drawing.Size(92, 13);
            this.labelAvailableFields.TabIndex = 0;
            this.labelAvailableFields.Text = "verfügbare Felder";
            // 
            // listBoxAvailableFields
            // 
            this.listBoxAvailableFields.FormattingEnabled = true;
            this.listBoxAvailableFields.Location = new System.Drawing.Point(12, 25);
            this.listBoxAvailableFields.Name = "listBoxAvailableFields";
            this.listBoxAvailableFields.Size = new System.Drawing.Size(140, 225);
            this.listBoxAvailableFields.TabIndex = 1;
            this.listBoxAvailableFields.SelectedIndexChanged += new System.EventHandler(this.ListBoxFields_SelectedIndexChanged);
            // 
            // buttonAddField
            // 
            this.buttonAddField.Location = new System.Drawing.Point(158, 100);
            this.buttonAddField.Name = "buttonAddField";
            this.buttonAddField.Size = new System.Drawing.Size(83, 23);
            this.buttonAddField.TabIndex = 2;
            this.buttonAddField.Text = "Hinzufügen >";
            this.buttonAddField.UseVisualStyleBackColor = true;
            this.buttonAddField.Click += new System.EventHandler(this.ButtonAddField_Click);
            // 
            // buttonRemoveField
            // 
            this.buttonRemoveField.Location = new System.Drawing.Point(158, 129);
            this.buttonRemoveField.Name = "buttonRemoveField";
            this.buttonRemoveField.Size = new System.Drawing.Size(83, 23);
            this.buttonRemoveField.TabIndex = 3;
            this.buttonRemoveField.Text = "< Entfernen";
            this.buttonRemoveField.UseVisualStyleBackColor = true;
            this.buttonRemoveField.Click += new System.EventHandler(this.ButtonRemoveField_Click);
            // 
            // labelSelectedFields
            // 
            this.labelSelectedFields.AutoSize = true;
            this.labelSelectedFields.Location = new System.Drawing.Point(247, 9);
            this.labelSelectedFields.Name = "labelSelectedFields";
            this.labelSelectedFields.Size = new System.Drawing.Size(130, 13);
            this.labelSelectedFields.TabIndex = 4;
            this.labelSelectedFields.Text = "Feld Anordnung im Paket";
            // 
            // listBoxSelectedFields
            // 
            this.listBoxSelectedFields.FormattingEnabled = true;
            this.listBoxSelectedFields.Location = new System.Drawing.Point(247, 25);
            this.listBoxSelectedFields.Name = "listBoxSelectedFields";
            this.listBoxSelectedFields.Size = new System.Drawing.Size(140, 225);
            this.listBoxSelectedFields.TabIndex = 5;
            this.listBoxSelectedFields.SelectedIndexChanged += new System.EventHandler(this.ListBoxFields_SelectedIndexChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(393, 25);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(83, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "Fertig";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(393, 54);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SelectUserDefinedCallerioNetRareFieldsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(488, 262);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listBoxSelectedFields);
            this.Controls.Add(this.labelSelectedFields);
            this.Controls.Add(this.buttonRemoveField);
            this.Controls.Add(this.buttonAddField);
            this.Controls.Add(this.listBoxAvailableFields);
            this.Controls.Add(this.labelAvailableFields);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectUserDefinedCallerioNetRareFieldsForm";
            this.Text = "Benutzerdefinierte Felder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelAvailableFields;
        private System.Windows.Forms.ListBox listBoxAvailableFields;
        private System.Windows.Forms.Button buttonAddField;
        private System.Windows.Forms.Button buttonRemoveField;
        private System.Windows.Forms.Label labelSelectedFields;
        private System.Windows.Forms.ListBox listBoxSelectedFields;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
