namespace Callerio.CallerioNet.Sdk.Samples
{
    partial class MainForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.buttonConnect = new System.Windows.Forms.Button();
            this.groupBoxLogon = new System.Windows.Forms.GroupBox();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.textBoxPwd = new System.Windows.Forms.TextBox();
            this.labelPwd = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.comboBoxCommands = new System.Windows.Forms.ComboBox();
            this.buttonExecute = new System.Windows.Forms.Button();
            this.groupBoxCommands = new System.Windows.Forms.GroupBox();
            this.textBoxCompany = new System.Windows.Forms.TextBox();
            this.labelCompany = new System.Windows.Forms.Label();
            this.textBoxPid = new System.Windows.Forms.TextBox();
            this.labelPid = new System.Windows.Forms.Label();
            this.textBoxNewName = new System.Windows.Forms.TextBox();
            this.labelNewName = new System.Windows.Forms.Label();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.labelPath = new System.Windows.Forms.Label();
            this.textBoxOid = new System.Windows.Forms.TextBox();
            this.labelOid = new System.Windows.Forms.Label();
            this.textBoxDesc = new System.Windows.Forms.TextBox();
            this.labelDesc = new System.Windows.Forms.Label();
            this.textBoxLastname = new System.Windows.Forms.TextBox();
            this.labelLastname = new System.Windows.Forms.Label();
            this.textBoxFirstname = new System.Windows.Forms.TextBox();
            this.labelFirstname = new System.Windows.Forms.Label();
            this.textBoxDisplayname = new System.Windows.Forms.TextBox();
            this.labelDisplayname = new System.Windows.Forms.Label();
            this.listViewAnswer = new System.Windows.Forms.ListView();
            this.groupBoxLogon.SuspendLayout();
            this.groupBoxCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(202, 20);
            this.buttonConnect.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(83, 23);
            this.buttonConnect.TabIndex = 0;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.ButtonConnect_Click);
            // 
            // groupBoxLogon
            // 
            this.groupBoxLogon.Controls.Add(this.buttonLogin);
            this.groupBoxLogon.Controls.Add(this.buttonConnect);
            this.groupBoxLogon.Controls.Add(this.textBoxPwd);
            this.groupBoxLogon.Controls.Add(this.labelPwd);
            this.groupBoxLogon.Controls.Add(this.textBoxUsername);
            this.groupBoxLogon.Controls.Add(this.labelUsername);
            this.groupBoxLogon.Location = new System.Drawing.Point(9, 10);
            this.groupBoxLogon.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxLogon.Name = "groupBoxLogon";
            this.groupBoxLogon.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxLogon.Size = new System.Drawing.Size(304, 86);
            this.groupBoxLogon.TabIndex = 1;
            this.groupBoxLogon.TabStop = false;
            this.groupBoxLogon.Text = "Login to callerio net";
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new System.Drawing.Point(202, 48);
            this.buttonLogin.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(83, 23);
            this.buttonLogin.TabIndex = 4;
            this.buttonLogin.Text = "Login";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.ButtonLogin_Click);
            // 
            // textBoxPwd
            // 
            this.textBoxPwd.Location = new System.Drawing.Point(71, 48);
            this.textBoxPwd.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxPwd.Name = "textBoxPwd";
            this.textBoxPwd.Size = new System.Drawing.Size(115, 20);
            this.textBoxPwd.TabIndex = 3;
            this.textBoxPwd.UseSystemPasswordChar = true;
            this.textBoxPwd.TextChanged += new System.EventHandler(this.TextBoxPwd_TextChanged);
            // 
            // labelPwd
            // 
            this.labelPwd.AutoSize = true;
            this.labelPwd.Location = new System.Drawing.Point(15, 50);
            this.labelPwd.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPwd.Name = "labelPwd";
            this.labelPwd.Size = new System.Drawing.Size(53, 13);
            this.labelPwd.TabIndex = 2;
            this.labelPwd.Text = "Password";
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Location = new System.Drawing.Point(71, 24);
            this.textBoxUsername.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(115, 20);
            this.textBoxUsername.TabIndex = 1;
            this.textBoxUsername.TextChanged += new System.EventHandler(this.TextBoxUsername_TextChanged);
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new System.Drawing.Point(12, 27);
            this.labelUsername.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(55, 13);
            this.labelUsername.TabIndex = 0;
            this.labelUsername.Text = "Username";
            // 
            // comboBoxCommands
            // 
            this.comboBoxCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCommands.FormattingEnabled = true;
            this.comboBoxCommands.Location = new System.Drawing.Point(4, 23);
            this.comboBoxCommands.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.comboBoxCommands.Name = "comboBoxCommands";
            this.comboBoxCommands.Size = new System.Drawing.Size(174, 21);
            this.comboBoxCommands.TabIndex = 2;
            this.comboBoxCommands.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCommands_SelectedIndexChanged);
            // 
            // buttonExecute
            // 
            this.buttonExecute.Location = new System.Drawing.Point(182, 23);
            this.buttonExecute.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonExecute.Name = "buttonExecute";
            this.buttonExecute.Size = new System.Drawing.Size(56, 20);
            this.buttonExecute.TabIndex = 3;
            this.buttonExecute.Text = "Execute";
            this.buttonExecute.UseVisualStyleBackColor = true;
            this.buttonExecute.Click += new System.EventHandler(this.ButtonExecute_Click);
            // 
            // groupBoxCommands
            // 
            this.groupBoxCommands.Controls.Add(this.textBoxCompany);
            this.groupBoxCommands.Controls.Add(this.labelCompany);
            this.groupBoxCommands.Controls.Add(this.textBoxPid);
            this.groupBoxCommands.Controls.Add(this.labelPid);
            this.groupBoxCommands.Controls.Add(this.textBoxNewName);
            this.groupBoxCommands.Controls.Add(this.labelNewName);
            this.groupBoxCommands.Controls.Add(this.textBoxPath);
            this.groupBoxCommands.Controls.Add(this.labelPath);
            this.groupBoxCommands.Controls.Add(this.textBoxOid);
            this.groupBoxCommands.Controls.Add(this.labelOid);
            this.groupBoxCommands.Controls.Add(this.textBoxDesc);
            this.groupBoxCommands.Controls.Add(this.labelDesc);
            this.groupBoxCommands.Controls.Add(this.textBoxLastname);
            this.groupBoxCommands.Controls.Add(this.labelLastname);
            this.groupBoxCommands.Controls.Add(this.textBoxFirstname);
            this.groupBoxCommands.Controls.Add(this.labelFirstname);
            this.groupBoxCommands.Controls.Add(this.textBoxDisplayname);
            this.groupBoxCommands.Controls.Add(this.labelDisplayname);
            this.groupBoxCommands.Controls.Add(this.comboBoxCommands);
            this.groupBoxCommands.Controls.Add(this.buttonExecute);
            this.groupBoxCommands.Location = new System.Drawing.Point(11, 100);
            this.groupBoxCommands.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxCommands.Name = "groupBoxCommands";
            this.groupBoxCommands.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBoxCommands.Size = new System.Drawing.Size(302, 258);
            this.groupBoxCommands.TabIndex = 4;
            this.groupBoxCommands.TabStop = false;
            this.groupBoxCommands.Text = "Commands";
            // 
            // textBoxCompany
            // 
            this.textBoxCompany.Location = new System.Drawing.Point(76, 230);
            this.textBoxCompany.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxCompany.Name = "textBoxCompany";
            this.textBoxCompany.Size = new System.Drawing.Size(162, 20);
            this.textBoxCompany.TabIndex = 21;
            this.textBoxCompany.TextChanged += new System.EventHandler(this.TextBoxCompany_TextChanged);
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.Location = new System.Drawing.Point(22, 233);
            this.labelCompany.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(51, 13);
            this.labelCompany.TabIndex = 20;
            this.labelCompany.Text = "Company";
            this.labelCompany.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxPid
            // 
            this.textBoxPid.Location = new System.Drawing.Point(76, 207);
            this.textBoxPid.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxPid.Name = "textBoxPid";
            this.textBoxPid.Size = new System.Drawing.Size(162, 20);
            this.textBoxPid.TabIndex = 19;
            this.textBoxPid.TextChanged += new System.EventHandler(this.TextBoxPid_TextChanged);
            // 
            // labelPid
            // 
            this.labelPid.AutoSize = true;
            this.labelPid.Location = new System.Drawing.Point(11, 210);
            this.labelPid.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPid.Name = "labelPid";
            this.labelPid.Size = new System.Drawing.Size(62, 13);
            this.labelPid.TabIndex = 18;
            this.labelPid.Text = "Personal ID";
            this.labelPid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxNewName
            // 
            this.textBoxNewName.Location = new System.Drawing.Point(76, 185);
            this.textBoxNewName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxNewName.Name = "textBoxNewName";
            this.textBoxNewName.Size = new System.Drawing.Size(162, 20);
            this.textBoxNewName.TabIndex = 17;
            this.textBoxNewName.TextChanged += new System.EventHandler(this.TextBoxNewName_TextChanged);
            // 
            // labelNewName
            // 
            this.labelNewName.AutoSize = true;
            this.labelNewName.Location = new System.Drawing.Point(16, 187);
            this.labelNewName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelNewName.Name = "labelNewName";
            this.labelNewName.Size = new System.Drawing.Size(58, 13);
            this.labelNewName.TabIndex = 16;
            this.labelNewName.Text = "New name";
            this.labelNewName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(76, 162);
            this.textBoxPath.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(162, 20);
            this.textBoxPath.TabIndex = 15;
            this.textBoxPath.TextChanged += new System.EventHandler(this.TextBoxPath_TextChanged);
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(44, 164);
            this.labelPath.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(29, 13);
            this.labelPath.TabIndex = 14;
            this.labelPath.Text = "Path";
            this.labelPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxOid
            // 
            this.textBoxOid.Location = new System.Drawing.Point(76, 139);
            this.textBoxOid.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxOid.Name = "textBoxOid";
            this.textBoxOid.Size = new System.Drawing.Size(162, 20);
            this.textBoxOid.TabIndex = 13;
            this.textBoxOid.TextChanged += new System.EventHandler(this.TextBoxOid_TextChanged);
            // 
            // labelOid
            // 
            this.labelOid.AutoSize = true;
            this.labelOid.Location = new System.Drawing.Point(22, 141);
            this.labelOid.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelOid.Name = "labelOid";
            this.labelOid.Size = new System.Drawing.Size(52, 13);
            this.labelOid.TabIndex = 12;
            this.labelOid.Text = "Object ID";
            this.labelOid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxDesc
            // 
            this.textBoxDesc.Location = new System.Drawing.Point(76, 116);
            this.textBoxDesc.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxDesc.Name = "textBoxDesc";
            this.textBoxDesc.Size = new System.Drawing.Size(162, 20);
            this.textBoxDesc.TabIndex = 11;
            this.textBoxDesc.TextChanged += new System.EventHandler(this.TextBoxDesc_TextChanged);
            // 
            // labelDesc
            // 
            this.labelDesc.AutoSize = true;
            this.labelDesc.Location = new System.Drawing.Point(13, 119);
            this.labelDesc.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(60, 13);
            this.labelDesc.TabIndex = 10;
            this.labelDesc.Text = "Description";
            this.labelDesc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxLastname
            // 
            this.textBoxLastname.Location = new System.Drawing.Point(76, 94);
            this.textBoxLastname.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxLastname.Name = "textBoxLastname";
            this.textBoxLastname.Size = new System.Drawing.Size(162, 20);
            this.textBoxLastname.TabIndex = 9;
            this.textBoxLastname.TextChanged += new System.EventHandler(this.TextBoxLastname_TextChanged);
            // 
            // labelLastname
            // 
            this.labelLastname.AutoSize = true;
            this.labelLastname.Location = new System.Drawing.Point(20, 96);
            this.labelLastname.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLastname.Name = "labelLastname";
            this.labelLastname.Size = new System.Drawing.Size(53, 13);
            this.labelLastname.TabIndex = 8;
            this.labelLastname.Text = "Lastname";
            this.labelLastname.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxFirstname
            // 
            this.textBoxFirstname.Location = new System.Drawing.Point(76, 71);
            this.textBoxFirstname.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxFirstname.Name = "textBoxFirstname";
            this.textBoxFirstname.Size = new System.Drawing.Size(162, 20);
            this.textBoxFirstname.TabIndex = 7;
            this.textBoxFirstname.TextChanged += new System.EventHandler(this.TextBoxFirstname_TextChanged);
            // 
            // labelFirstname
            // 
            this.labelFirstname.AutoSize = true;
            this.labelFirstname.Location = new System.Drawing.Point(20, 73);
            this.labelFirstname.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFirstname.Name = "labelFirstname";
            this.labelFirstname.Size = new System.Drawing.Size(52, 13);
            this.labelFirstname.TabIndex = 6;
            this.labelFirstname.Text = "Firstname";
            this.labelFirstname.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxDisplayname
            // 
            this.textBoxDisplayname.Location = new System.Drawing.Point(76, 48);
            this.textBoxDisplayname.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textBoxDisplayname.Name = "textBoxDisplayname";
            this.textBoxDisplayname.Size = new System.Drawing.Size(162, 20);
            this.textBoxDisplayname.TabIndex = 5;
            this.textBoxDisplayname.TextChanged += new System.EventHandler(this.TextBoxDisplayname_TextChanged);
            // 
            // labelDisplayname
            // 
            this.labelDisplayname.AutoSize = true;
            this.labelDisplayname.Location = new System.Drawing.Point(5, 51);
            this.labelDisplayname.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDisplayname.Name = "labelDisplayname";
            this.labelDisplayname.Size = new System.Drawing.Size(67, 13);
            this.labelDisplayname.TabIndex = 4;
            this.labelDisplayname.Text = "Displayname";
            this.labelDisplayname.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // listViewAnswer
            // 
            this.listViewAnswer.Location = new System.Drawing.Point(319, 10);
            this.listViewAnswer.Name = "listViewAnswer";
            this.listViewAnswer.Size = new System.Drawing.Size(451, 348);
            this.listViewAnswer.TabIndex = 5;
            this.listViewAnswer.UseCompatibleStateImageBehavior = false;
            this.listViewAnswer.View = System.Windows.Forms.View.Details;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 371);
            this.Controls.Add(this.listViewAnswer);
            this.Controls.Add(this.groupBoxCommands);
            this.Controls.Add(this.groupBoxLogon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "callerio net sdk sample cs";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.groupBoxLogon.ResumeLayout(false);
            this.groupBoxLogon.PerformLayout();
            this.groupBoxCommands.ResumeLayout(false);
            this.groupBoxCommands.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.GroupBox groupBoxLogon;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.TextBox textBoxPwd;
        private System.Windows.Forms.Label labelPwd;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.ComboBox comboBoxCommands;
        private System.Windows.Forms.Button buttonExecute;
        private System.Windows.Forms.GroupBox groupBoxCommands;
        private System.Windows.Forms.TextBox textBoxDisplayname;
        private System.Windows.Forms.Label labelDisplayname;
        private System.Windows.Forms.TextBox textBoxCompany;
        private System.Windows.Forms.Label labelCompany;
        private System.Windows.Forms.TextBox textBoxPid;
        private System.Windows.Forms.Label labelPid;
        private System.Windows.Forms.TextBox textBoxNewName;
        private System.Windows.Forms.Label labelNewName;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.TextBox textBoxOid;
        private System.Windows.Forms.Label labelOid;
        private System.Windows.Forms.TextBox textBoxDesc;
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.TextBox textBoxLastname;
        private System.Windows.Forms.Label labelLastname;
        private System.Windows.Forms.TextBox textBoxFirstname;
        private System.Windows.Forms.Label labelFirstname;
        private System.Windows.Forms.ListView listViewAnswer;
    }
}
