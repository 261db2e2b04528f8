// Stand-in for the WebKit browser control (a renderer), which can't be had here.
// It renders nothing and runs no script: a local page's text is shown as it is, and a URL typed
// into the address box and confirmed with Enter goes to Navigate, so a page's links can be followed.
using System;
using System.IO;
using System.Windows.Forms;

namespace WebKit
{
    public class WebKitBrowser : Control
    {
        private TextBox address = new TextBox();
        private RichTextBox page = new RichTextBox();

        public event WebBrowserNavigatingEventHandler Navigating;
        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        public bool IsWebBrowserContextMenuEnabled { get; set; }
        public Uri Url { get; set; }

        public WebKitBrowser()
        {
            page.ReadOnly = true;
            page.Dock = DockStyle.Fill;
            address.Dock = DockStyle.Top;
            address.KeyDown += address_KeyDown;
            Controls.Add(page);
            Controls.Add(address);
        }

        private void address_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) Navigate(address.Text);
        }

        /// <summary>
        /// Raises Navigating; unless it is cancelled, a local file is read, shown and completed.
        /// </summary>
        public void Navigate(string url)
        {
            Uri uri = new Uri(url);
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(uri, "");
            if (Navigating != null) Navigating(this, e);
            if (e.Cancel || !uri.IsFile) return;
            page.Text = File.ReadAllText(uri.LocalPath);
            address.Text = uri.AbsoluteUri;
            Url = uri;
            if (DocumentCompleted != null) DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(uri));
        }

        public string StringByEvaluatingJavaScriptFromString(string script)
        {
            return "";
        }
    }
}
