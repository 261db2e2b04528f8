namespace Testap_PC
{
    partial class frmConfirm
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
            this.lbSubjectTitle = new System.Windows.Forms.Label();
            this.cbRead = new System.Windows.Forms.CheckBox();
            this.cbAgree = new System.Windows.Forms.CheckBox();
            this.lbRoomId = new System.Windows.Forms.Label();
            this.lbNameOnLicense = new System.Windows.Forms.Label();
            this.lbEmail = new System.Windows.Forms.Label();
            this.lbGroupName = new System.Windows.Forms.Label();
            this.lbTestRoom = new System.Windows.Forms.Label();
            this.cbSubjectId = new System.Windows.Forms.ComboBox();
            this.pbPowered = new System.Windows.Forms.PictureBox();
            this.pbRule = new System.Windows.Forms.PictureBox();
            this.pbCancel = new System.Windows.Forms.PictureBox();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.txIdentityCard = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbPowered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lbSubjectTitle
            // 
            this.lbSubjectTitle.AutoSize = true;
            this.lbSubjectTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbSubjectTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbSubjectTitle.Location = new System.Drawing.Point(115, 248);
            this.lbSubjectTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbSubjectTitle.Name = "lbSubjectTitle";
            this.lbSubjectTitle.Size = new System.Drawing.Size(9, 12);
            this.lbSubjectTitle.TabIndex = 27;
            this.lbSubjectTitle.Text = "-";
            // 
            // cbRead
            // 
            this.cbRead.BackColor = System.Drawing.Color.Transparent;
            this.cbRead.Location = new System.Drawing.Point(160, 322);
            this.cbRead.Name = "cbRead";
            this.cbRead.Size = new System.Drawing.Size(290, 33);
            this.cbRead.TabIndex = 26;
            this.cbRead.Text = "是，我已了解。";
            this.cbRead.UseVisualStyleBackColor = false;
            this.cbRead.CheckedChanged += new System.EventHandler(this.cbRead_CheckedChanged);
            // 
            // cbAgree
            // 
            this.cbAgree.BackColor = System.Drawing.Color.Transparent;
            this.cbAgree.Location = new System.Drawing.Point(160, 284);
            this.cbAgree.Name = "cbAgree";
            this.cbAgree.Size = new System.Drawing.Size(290, 33);
            this.cbAgree.TabIndex = 25;
            this.cbAgree.Text = "是，我同意遵守。";
            this.cbAgree.UseVisualStyleBackColor = false;
            this.cbAgree.CheckedChanged += new System.EventHandler(this.cbAgree_CheckedChanged);
            // 
            // lbRoomId
            // 
            this.lbRoomId.AutoSize = true;
            this.lbRoomId.BackColor = System.Drawing.Color.Transparent;
            this.lbRoomId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbRoomId.Location = new System.Drawing.Point(396, 65);
            this.lbRoomId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbRoomId.Name = "lbRoomId";
            this.lbRoomId.Size = new System.Drawing.Size(9, 12);
            this.lbRoomId.TabIndex = 22;
            this.lbRoomId.Text = "-";
            this.lbRoomId.Visible = false;
            // 
            // lbNameOnLicense
            // 
            this.lbNameOnLicense.BackColor = System.Drawing.Color.Transparent;
            this.lbNameOnLicense.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbNameOnLicense.Location = new System.Drawing.Point(222, 149);
            this.lbNameOnLicense.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbNameOnLicense.Name = "lbNameOnLicense";
            this.lbNameOnLicense.Size = new System.Drawing.Size(258, 38);
            this.lbNameOnLicense.TabIndex = 21;
            this.lbNameOnLicense.Text = "-";
            this.lbNameOnLicense.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbNameOnLicense.Click += new System.EventHandler(this.lbNameOnLicense_Click);
            // 
            // lbEmail
            // 
            this.lbEmail.BackColor = System.Drawing.Color.Transparent;
            this.lbEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbEmail.Location = new System.Drawing.Point(222, 103);
            this.lbEmail.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(258, 38);
            this.lbEmail.TabIndex = 20;
            this.lbEmail.Text = "-";
            this.lbEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbEmail.Click += new System.EventHandler(this.lbEmail_Click);
            // 
            // lbGroupName
            // 
            this.lbGroupName.BackColor = System.Drawing.Color.Transparent;
            this.lbGroupName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbGroupName.Location = new System.Drawing.Point(110, 59);
            this.lbGroupName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbGroupName.Name = "lbGroupName";
            this.lbGroupName.Size = new System.Drawing.Size(370, 38);
            this.lbGroupName.TabIndex = 19;
            this.lbGroupName.Text = "一一一一一一一一";
            this.lbGroupName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbGroupName.Click += new System.EventHandler(this.lbGroupName_Click);
            // 
            // lbTestRoom
            // 
            this.lbTestRoom.BackColor = System.Drawing.Color.Transparent;
            this.lbTestRoom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbTestRoom.Location = new System.Drawing.Point(110, 12);
            this.lbTestRoom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbTestRoom.Name = "lbTestRoom";
            this.lbTestRoom.Size = new System.Drawing.Size(370, 38);
            this.lbTestRoom.TabIndex = 18;
            this.lbTestRoom.Text = "-";
            this.lbTestRoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbTestRoom.Click += new System.EventHandler(this.lbTestRoom_Click);
            // 
            // cbSubjectId
            // 
            this.cbSubjectId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubjectId.FormattingEnabled = true;
            this.cbSubjectId.Items.AddRange(new object[] {
            "ICT Exam 2014",
            "請選擇要測驗的科目：",
            "Documents 2010 核心能力",
            "Presentations 2010 核心能力",
            "Spreadsheets 2010 核心能力"});
            this.cbSubjectId.Location = new System.Drawing.Point(113, 244);
            this.cbSubjectId.Margin = new System.Windows.Forms.Padding(4);
            this.cbSubjectId.Name = "cbSubjectId";
            this.cbSubjectId.Size = new System.Drawing.Size(367, 20);
            this.cbSubjectId.TabIndex = 17;
            this.cbSubjectId.Visible = false;
            // 
            // pbPowered
            // 
            this.pbPowered.BackColor = System.Drawing.Color.Transparent;
            this.pbPowered.BackgroundImage = global::Testap_PC.Properties.Resources._02_bt_CCRule;
            this.pbPowered.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbPowered.Location = new System.Drawing.Point(12, 323);
            this.pbPowered.Name = "pbPowered";
            this.pbPowered.Size = new System.Drawing.Size(142, 33);
            this.pbPowered.TabIndex = 24;
            this.pbPowered.TabStop = false;
            this.pbPowered.Click += new System.EventHandler(this.pbPowered_Click);
            this.pbPowered.MouseLeave += new System.EventHandler(this.pbPowered_MouseLeave);
            this.pbPowered.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbPowered_MouseMove);
            // 
            // pbRule
            // 
            this.pbRule.BackColor = System.Drawing.Color.Transparent;
            this.pbRule.BackgroundImage = global::Testap_PC.Properties.Resources._02_bt_testRule;
            this.pbRule.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbRule.Location = new System.Drawing.Point(12, 284);
            this.pbRule.Name = "pbRule";
            this.pbRule.Size = new System.Drawing.Size(142, 33);
            this.pbRule.TabIndex = 23;
            this.pbRule.TabStop = false;
            this.pbRule.Click += new System.EventHandler(this.pbRule_Click);
            this.pbRule.MouseLeave += new System.EventHandler(this.pbRule_MouseLeave);
            this.pbRule.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbRule_MouseMove);
            // 
            // pbCancel
            // 
            this.pbCancel.BackColor = System.Drawing.Color.Transparent;
            this.pbCancel.BackgroundImage = global::Testap_PC.Properties.Resources._04_bt_cancel;
            this.pbCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbCancel.Location = new System.Drawing.Point(342, 294);
            this.pbCancel.Margin = new System.Windows.Forms.Padding(4);
            this.pbCancel.Name = "pbCancel";
            this.pbCancel.Size = new System.Drawing.Size(142, 53);
            this.pbCancel.TabIndex = 16;
            this.pbCancel.TabStop = false;
            this.pbCancel.Click += new System.EventHandler(this.pbCancel_Click);
            this.pbCancel.MouseLeave += new System.EventHandler(this.pbCancel_MouseLeave);
            this.pbCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbCancel_MouseMove);
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pbImage.Location = new System.Drawing.Point(14, 106);
            this.pbImage.Margin = new System.Windows.Forms.Padding(4);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(100, 100);
            this.pbImage.TabIndex = 15;
            this.pbImage.TabStop = false;
            // 
            // txIdentityCard
            // 
            this.txIdentityCard.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txIdentityCard.ForeColor = System.Drawing.Color.Red;
            this.txIdentityCard.Location = new System.Drawing.Point(220, 199);
            this.txIdentityCard.Name = "txIdentityCard";
            this.txIdentityCard.Size = new System.Drawing.Size(246, 15);
            this.txIdentityCard.TabIndex = 28;
            this.txIdentityCard.Text = "請在此輸入您的身分證字號！";
            this.txIdentityCard.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txIdentityCard_MouseClick);
            // 
            // frmConfirm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.BackgroundImage = global::Testap_PC.Properties.Resources._02_bg_ciw;
            this.ClientSize = new System.Drawing.Size(500, 368);
            this.Controls.Add(this.pbCancel);
            this.Controls.Add(this.txIdentityCard);
            this.Controls.Add(this.lbSubjectTitle);
            this.Controls.Add(this.cbRead);
            this.Controls.Add(this.cbAgree);
            this.Controls.Add(this.pbPowered);
            this.Controls.Add(this.pbRule);
            this.Controls.Add(this.lbRoomId);
            this.Controls.Add(this.lbNameOnLicense);
            this.Controls.Add(this.lbEmail);
            this.Controls.Add(this.lbGroupName);
            this.Controls.Add(this.lbTestRoom);
            this.Controls.Add(this.cbSubjectId);
            this.Controls.Add(this.pbImage);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmConfirm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "確認考生資料";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.CornflowerBlue;
            this.Load += new System.EventHandler(this.frmConfirm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmConfirm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmConfirm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmConfirm_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pbPowered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbSubjectTitle;
        private System.Windows.Forms.CheckBox cbRead;
        private System.Windows.Forms.CheckBox cbAgree;
        private System.Windows.Forms.PictureBox pbPowered;
        private System.Windows.Forms.PictureBox pbRule;
        private System.Windows.Forms.Label lbRoomId;
        private System.Windows.Forms.Label lbNameOnLicense;
        private System.Windows.Forms.Label lbEmail;
        private System.Windows.Forms.Label lbGroupName;
        private System.Windows.Forms.Label lbTestRoom;
        private System.Windows.Forms.ComboBox cbSubjectId;
        private System.Windows.Forms.PictureBox pbCancel;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.TextBox txIdentityCard;
    }
}
