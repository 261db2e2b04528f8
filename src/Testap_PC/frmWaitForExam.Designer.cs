using Testap_PC.Properties;

namespace Testap_PC
{
    partial class frmWaitForExam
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
            this.components = new System.ComponentModel.Container();
            this.lbMsg = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            this.waitMsg = new System.Windows.Forms.Label();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lbMsg
            // 
            this.lbMsg.ForeColor = System.Drawing.Color.White;
            this.lbMsg.Location = new System.Drawing.Point(44, 323);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(700, 300);
            this.lbMsg.TabIndex = 2;
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(322, 381);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(183, 45);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "離開考試環境";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // waitMsg
            // 
            this.waitMsg.AutoEllipsis = true;
            this.waitMsg.ForeColor = System.Drawing.Color.White;
            this.waitMsg.Location = new System.Drawing.Point(12, 287);
            this.waitMsg.Name = "waitMsg";
            this.waitMsg.Size = new System.Drawing.Size(771, 319);
            this.waitMsg.TabIndex = 4;
            this.waitMsg.Text = "監評人員尚未開放考試，請稍待…";
            this.waitMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbLogo
            // 
            this.pbLogo.BackgroundImage = Resources._07_SYDEDEX_Watilogo;
            this.pbLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLogo.Location = new System.Drawing.Point(235, 113);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(419, 191);
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // 
            // frmWaitForExam
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(41, 128, 185);
            this.ClientSize = new System.Drawing.Size(795, 438);
            this.Controls.Add(this.waitMsg);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.pbLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmWaitForExam";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "等待監評";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWaitForExam_FormClosing);
            this.Load += new System.EventHandler(this.frmWaitForExam_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label waitMsg;
    }
}
