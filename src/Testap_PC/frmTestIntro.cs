/*
 * Shows full-screen introduction pages for a subject before a test starts. On load it posts an
 * encrypted request to the server and turns each returned string after the first into an HTML page
 * built from a template in the local package. It writes those pages to disk and opens the first in
 * the embedded WebKit browser. Links with the "hybrid" scheme are intercepted to page back and
 * forth or to finish with DialogResult.Yes. Closing is refused until bClose is set, so the form
 * closes only on starting the test or after a load error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TORSALIO.Common;
using TORSALIO.Security;
using Testap;
using System.Net;

namespace Testap_PC
{
    public partial class frmTestIntro : Form
    {
        private string SubjectId = "";
        private string GroupCode = "";
        /// <summary>
        /// getAssetsContent deletes and recreates this working folder on each call, so nothing kept
        /// here survives a reload.
        /// </summary>
        private string RootPath = Application.StartupPath + "\\Testap\\";
        /// <summary>
        /// Zero-based index of the page on screen, kept between 0 and lsIntroPage.Count - 1 by the
        /// Navigating handler.
        /// </summary>
        private int introPage = 0;
        private List<string> lsIntroPage = new List<string>();
        /// <summary>
        /// Its SHA-256 hash is the key for both the request and the response, so it must match the
        /// server's.
        /// </summary>
        private string encodedpassword = "<ENCRYPTION_PASSWORD>";

        public frmTestIntro(string SelectSubjectID, string sGroupCode)
        {
            InitializeComponent();
            this.Icon = ClsPublic.iconCompany;
            SubjectId = SelectSubjectID;
            GroupCode = sGroupCode;
            // Together with the borderless style from the designer, this makes the form cover the
            // whole primary screen.
            this.Width = Screen.PrimaryScreen.Bounds.Width;
            this.Height = Screen.PrimaryScreen.Bounds.Height;
            this.Location = new System.Drawing.Point(0, 0); 
        }

        private void frmTestIntro_Load(object sender, EventArgs e)
        {
             initIntro();     
        }

        public void initIntro()
        { 
            try
            {
                // The server reads this list by position: command, subject id, group code.
                List<string> query = new List<string>();
                query.Add("getsubjectinfo");
                query.Add(SubjectId);
                query.Add(GroupCode);
                WebClient webClient = new WebClient();
                webClient.Proxy = ClsPublic.SwebProxy;
                String postData = "qstring=@qstring";
                // The list is serialized, encrypted, Base64-encoded, and then its +, / and = are
                // escaped so they survive form decoding of qstring.
                postData = postData.Replace("@qstring",UrlEncode( System.Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(query), DataCryptor.getSHA256(encodedpassword)))));
                webClient.Encoding = System.Text.Encoding.UTF8;
                byte[] postArray = System.Text.Encoding.UTF8.GetBytes(postData);
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                Byte[] responseArray = webClient.UploadData(ClsPublic.BasicUrl + "Mobile/cpcenter.aspx", "POST", postArray);
                // The reply is unwound in reverse order: UTF-8 text, unescape, Base64 decode,
                // decrypt with the same key, deserialize to List<string>.
                List<string> subjects = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(System.Convert.FromBase64String(UrlDecode(System.Text.Encoding.UTF8.GetString(responseArray))), DataCryptor.getSHA256(encodedpassword)));

                    // Element 0 is skipped, so a reply of 4 items gives 3 pages, INTRO0 to INTRO2.
                    // An empty reply writes nothing and leaves the browser blank.
                    if (subjects.Count > 0)
                    {
                          lsIntroPage.Clear();
                        for (int s = 1; s < subjects.Count; s++)
                        {
                            lsIntroPage.Add(subjects[s]); 
                        }
                        // getAssetsContent wipes and re-extracts the working folder. It therefore
                        // has to run once, before any page is written; calling it inside the loop
                        // would delete earlier pages.
                        String sTemplate = getAssetsContent("INTRO.html");
                        for (int i = 0; i < lsIntroPage.Count; i++)
                        {
                            String stemp = "";
                            // With 3 pages, page 1 gets CURRENTPOS 1 and MAXPOS 2.
                            stemp = sTemplate.Replace("{CURRENTPOS}", i.ToString()).Replace("{MAXPOS}", (lsIntroPage.Count - 1).ToString());
                            string tmpIntro = lsIntroPage[i];
                            stemp = stemp.Replace("{INTRO}", tmpIntro);
                            // These swaps run after {INTRO} is inserted, so they also change
                            // matching text inside the intro content.
                            stemp = stemp.Replace("background-size:cover;", "background-repeat:no-repeat;");
                            stemp = stemp.Replace("80%", "100%"); 

                            // The INTROn.html name must match the one the Navigating handler
                            // builds from introPage.
                            File.WriteAllText(RootPath + "active\\INTRO" + i + ".html", stemp, Encoding.UTF8);
                        }
                        String uri = new Uri(RootPath + "active\\INTRO0.html", UriKind.Absolute).AbsoluteUri;
                        webBrowser.Navigate(uri);
                    } 
            }
            catch (Exception ex)
            {
                // A failure anywhere (network, decryption, cast, file) ends here. bClose must be
                // set before Close, or FormClosing would cancel it.
                MessageBox.Show(ClsPublic.str_ComeError + ex.Message);
                bClose = true;
                this.Close();
            }
            finally
            {
            }
        }

        /// <summary>
        /// Resets RootPath, unpacks the package archive into tmp and active, and returns the named
        /// file's text from tmp. On any failure it returns "", and initIntro then writes pages from
        /// an empty template.
        /// </summary>
        public string getAssetsContent(string url)
        {
            string text = "";
            try
            {
                // When the folder is missing, the CreateDirectory calls below build it along with
                // its subfolders.
                if (Directory.Exists(RootPath))
                {
                    Directory.Delete(RootPath, true);
                    Directory.CreateDirectory(RootPath);
                }
                if (!Directory.Exists(RootPath + "\\tmp\\")) Directory.CreateDirectory(RootPath + "\\tmp\\");
                if (!Directory.Exists(RootPath + "\\active\\")) Directory.CreateDirectory(RootPath + "\\active\\");

                DataCryptor.ZipDecompress(Application.StartupPath + ClsPublic.TestapZipRoot, RootPath + "tmp\\");
                // active gets the same files as tmp, so the generated pages sit beside the
                // unpacked assets.
                DataCryptor.ZipDecompress(Application.StartupPath + ClsPublic.TestapZipRoot, RootPath + "active\\");
                text =File.ReadAllText(RootPath + "tmp\\" + url);
                return text;
            }
            catch
            {
                return text;
            }

        }
        /// <summary>
        /// Only the three Base64 characters that matter in form data are escaped; for example
        /// "ab+/=" becomes "ab%2B%2F%3D".
        /// </summary>
        public String UrlEncode(String FileData)
        {
            FileData = FileData.Replace("+", "%2B");
            FileData = FileData.Replace("/", "%2F");
            FileData = FileData.Replace("=", "%3D");
            FileData = FileData.Replace("+", "%2b");
            FileData = FileData.Replace("/", "%2f");
            FileData = FileData.Replace("=", "%3d");

            return FileData;
        }
        /// <summary>
        /// Accepts both uppercase and lowercase hex escapes.
        /// </summary>
        public String UrlDecode(String FileData)
        {
            FileData = FileData.Replace("%2B", "+");
            FileData = FileData.Replace("%2F", "/");
            FileData = FileData.Replace("%3D", "=");
            FileData = FileData.Replace("%2b", "+");
            FileData = FileData.Replace("%2f", "/");
            FileData = FileData.Replace("%3d", "=");

            return FileData;
        }

        /// <summary>
        /// Read by FormClosing; set only when the test starts or loading fails.
        /// </summary>
        bool bClose = false;
        /// <summary>
        /// Non-hybrid URLs, including the local page files, return early and load normally. Every
        /// hybrid URL is cancelled at the end, including unknown paths and moves past either end;
        /// for example, "previousintro" on page 0 does nothing.
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            switch (e.Url.Scheme.ToLower())
            {
                case "hybrid":
                    switch (e.Url.LocalPath.ToLower())
                    {
                        case "starttest":
                            bClose = true;
                            // Setting DialogResult closes a modal form, and bClose is already
                            // true, so FormClosing lets it through.
                            this.DialogResult = DialogResult.Yes;
                            break;
                        case "previousintro":
                            if (this.introPage > 0)
                            {
                                introPage--;
                                String uri0 = new Uri(RootPath + "active\\INTRO" + this.introPage + ".html", UriKind.Absolute).AbsoluteUri;
                                webBrowser.Navigate(uri0);
                            }
                            break;
                        case "nextintro":
                            if (this.introPage < this.lsIntroPage.Count - 1)
                            {
                                introPage++;
                                string uri1 = new Uri(RootPath + "active\\INTRO" + this.introPage + ".html", UriKind.Absolute).AbsoluteUri;
                                webBrowser.Navigate(uri1);
                            }
                            break;
                    }
                    break;
                default:
                        return;
            }
            e.Cancel = true;
        }
        private void frmTestIntro_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refuses every close request, Alt+F4 included, while bClose is false.
            if (!bClose) e.Cancel = true;
        }
    } 
}
