namespace Testap_PC
{
    partial class frmTestIntro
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
            this.webBrowser = new WebKit.WebKitBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(284, 262);
            this.webBrowser.TabIndex = 2;
            this.webBrowser.Url = null;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            // 
            // frmTestIntro
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.webBrowser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmTestIntro";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "1Tap for Windows";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTestIntro_FormClosing);
            this.Load += new System.EventHandler(this.frmTestIntro_Load);
            this.ResumeLayout(false);
        }

        private WebKit.WebKitBrowser webBrowser;
    }
}
