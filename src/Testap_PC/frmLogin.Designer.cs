namespace Testap_PC
{
    partial class frmLogin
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pbLogin = new System.Windows.Forms.PictureBox();
            this.tbGroupcode = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.lbMsg = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lkForgot = new System.Windows.Forms.LinkLabel();
            this.lkRegister = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbLogin
            // 
            this.pbLogin.BackColor = System.Drawing.Color.Transparent;
            this.pbLogin.BackgroundImage = global::Testap_PC.Properties.Resources._03_bt_login;
            this.pbLogin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbLogin.Location = new System.Drawing.Point(274, 263);
            this.pbLogin.Margin = new System.Windows.Forms.Padding(5);
            this.pbLogin.Name = "pbLogin";
            this.pbLogin.Size = new System.Drawing.Size(104, 45);
            this.pbLogin.TabIndex = 0;
            this.pbLogin.TabStop = false;
            this.pbLogin.Click += new System.EventHandler(this.pbLogin_Click);
            this.pbLogin.MouseLeave += new System.EventHandler(this.pbLogin_MouseLeave);
            this.pbLogin.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbLogin_MouseMove);
            // 
            // tbGroupcode
            // 
            this.tbGroupcode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbGroupcode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbGroupcode.Location = new System.Drawing.Point(99, 97);
            this.tbGroupcode.Margin = new System.Windows.Forms.Padding(5);
            this.tbGroupcode.MaxLength = 10;
            this.tbGroupcode.Name = "tbGroupcode";
            this.tbGroupcode.Size = new System.Drawing.Size(279, 15);
            this.tbGroupcode.TabIndex = 1;
            this.tbGroupcode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbGroupcode_MouseMove);
            // 
            // tbUsername
            // 
            this.tbUsername.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbUsername.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbUsername.Location = new System.Drawing.Point(99, 153);
            this.tbUsername.Margin = new System.Windows.Forms.Padding(5);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(279, 15);
            this.tbUsername.TabIndex = 2;
            this.tbUsername.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbUsername_MouseMove);
            // 
            // tbPassword
            // 
            this.tbPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPassword.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbPassword.Location = new System.Drawing.Point(99, 208);
            this.tbPassword.Margin = new System.Windows.Forms.Padding(5);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(279, 15);
            this.tbPassword.TabIndex = 3;
            this.tbPassword.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbPassword_MouseMove);
            // 
            // pbClose
            // 
            this.pbClose.BackColor = System.Drawing.Color.Transparent;
            this.pbClose.BackgroundImage = global::Testap_PC.Properties.Resources._01_bt_close;
            this.pbClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbClose.Location = new System.Drawing.Point(383, 0);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(27, 27);
            this.pbClose.TabIndex = 4;
            this.pbClose.TabStop = false;
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.BackColor = System.Drawing.Color.Transparent;
            this.lbMsg.Location = new System.Drawing.Point(25, 255);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(0, 12);
            this.lbMsg.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.lbVersion);
            this.panel1.Controls.Add(this.pbClose);
            this.panel1.Location = new System.Drawing.Point(-1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(411, 90);
            this.panel1.TabIndex = 9;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel2.Location = new System.Drawing.Point(6, 11);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(161, 60);
            this.panel2.TabIndex = 17;
            this.panel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseClick);
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.ForeColor = System.Drawing.Color.White;
            this.lbVersion.Location = new System.Drawing.Point(181, 13);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(0, 12);
            this.lbVersion.TabIndex = 10;
            // 
            // lkForgot
            // 
            this.lkForgot.AutoSize = true;
            this.lkForgot.BackColor = System.Drawing.Color.Transparent;
            this.lkForgot.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkForgot.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.lkForgot.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lkForgot.LinkColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.lkForgot.Location = new System.Drawing.Point(139, 280);
            this.lkForgot.Name = "lkForgot";
            this.lkForgot.Size = new System.Drawing.Size(65, 12);
            this.lkForgot.TabIndex = 21;
            this.lkForgot.TabStop = true;
            this.lkForgot.Text = "忘記密碼？";
            this.lkForgot.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lkForgot.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkForgot_LinkClicked);
            // 
            // lkRegister
            // 
            this.lkRegister.AutoSize = true;
            this.lkRegister.BackColor = System.Drawing.Color.Transparent;
            this.lkRegister.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lkRegister.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.lkRegister.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lkRegister.LinkColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.lkRegister.Location = new System.Drawing.Point(9, 280);
            this.lkRegister.Name = "lkRegister";
            this.lkRegister.Size = new System.Drawing.Size(65, 12);
            this.lkRegister.TabIndex = 20;
            this.lkRegister.TabStop = true;
            this.lkRegister.Text = "註冊新帳號";
            this.lkRegister.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lkRegister.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkRegister_LinkClicked);
            // 
            // frmLogin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.BackgroundImage = global::Testap_PC.Properties.Resources._01_bg_glad_tw;
            this.ClientSize = new System.Drawing.Size(410, 330);
            this.Controls.Add(this.pbLogin);
            this.Controls.Add(this.lkForgot);
            this.Controls.Add(this.lkRegister);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.tbUsername);
            this.Controls.Add(this.tbGroupcode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "考生登入";
            this.TransparencyKey = System.Drawing.Color.FromArgb(64, 0, 0);
            this.Load += new System.EventHandler(this.frmLogin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbLogin;
        private System.Windows.Forms.TextBox tbGroupcode;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.PictureBox pbClose;
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.LinkLabel lkForgot;
        private System.Windows.Forms.LinkLabel lkRegister;
    }
}
