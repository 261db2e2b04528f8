/*
 * Builds and shows an exam result page. The constructor reads and decrypts a local file of
 * candidate values, posts two of them to a server to fetch report data, and falls back to a local
 * serialized candidate file when that fails. It then merges the exam result XML into an HTML
 * template and loads the result into the embedded browser. Links clicked in the page are
 * intercepted by scheme: a print link captures the form's screen area into a bitmap that the print
 * handler later draws, and a close link closes the form. The borderless form is dragged by its
 * bottom panel through three mouse handlers that share a flag and an anchor point.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TORSALIO.Security;
using System.Xml;
using System.IO;
using System.Drawing;

namespace Testap_PC
{
    public partial class frmExamReport : Form
    {
        /// <summary>
        /// Key text hashed with SHA256 both to encrypt the request and to decrypt the reply in
        /// GetReportData, so it has to match the server's.
        /// </summary>
        private string EncodePwd = "ENCRYPTION_KEY_PLACEHOLDER";
        /// <summary>
        /// Screenshot made by CaptureScreen and drawn by printDocument1_PrintPage; each print
        /// request disposes the old one and replaces it.
        /// </summary>
        private Bitmap memoryImage;
        private string RootPath = Application.StartupPath + "\\Testap\\";
        /// <summary>
        /// Supplies the candidate values for the template; it stays a default instance if neither
        /// the server nor rp.cfg provides one.
        /// </summary>
        Testap.Candidate rp = new Testap.Candidate();
        /// <summary>
        /// Passing threshold, 700 unless the server reply replaces it; it is compared with the
        /// subject score to choose the stamp image.
        /// </summary>
        double PassScore = 700;
        /// <summary>
        /// Copies the screen area the form covers, from its Location and full Size, so anything
        /// drawn over the form at that moment also ends up in the print.
        /// </summary>
        private void CaptureScreen()
        {
            using (Graphics mygraphics = this.CreateGraphics())
            {
                Size s = this.Size;
                if (memoryImage != null) memoryImage.Dispose();
                memoryImage = new Bitmap(s.Width, s.Height, mygraphics);
                using (Graphics memoryGraphics = Graphics.FromImage(memoryImage))
                    memoryGraphics.CopyFromScreen(this.Location.X, this.Location.Y, 0, 0, s);
            }
        }

        /// <summary>
        /// XmlResult is the exam result XML; uld is the path of a base64, encrypted, serialized
        /// string list whose items at index 1 and 5 are sent to the server, so a missing file or a
        /// list shorter than six throws here.
        /// </summary>
        public frmExamReport(string XmlResult, string uld)
        {
            InitializeComponent();
            this.Icon = TORSALIO.Common.ClsPublic.iconCompany;
            this.panel1.BackColor = TORSALIO.Common.ClsPublic.colorReportBottomMove;
            string th = File.ReadAllText(uld);
            List<string> li = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(th), DataCryptor.getSHA256("ENCODE_PWD_PLACEHOLDER")));
            List<string> temp = new List<string>();
            temp.Add(li[1]);
            temp.Add(li[5]);
            List<string> ReportData = GetReportData(temp);

            // Only a reply of exactly 11 items is mapped by position; null or any other count
            // falls back to rp.cfg, and a failure there is swallowed, leaving rp as it was.
            if (ReportData != null && ReportData.Count==11)
            {
                rp.Email = ReportData[0];
                rp.Name = ReportData[1];
                rp.Picture = ReportData[2];
                rp.NameOnLicense = ReportData[3];
                rp.RoomName = ReportData[4];
                rp.SubjectId = ReportData[5];
                rp.RoomId = ReportData[6];
                rp.GroupCode = ReportData[7];
                rp.TestDate = ReportData[8];
                rp.SubjectName = ReportData[9];
                // Parsed with the current culture; text that does not parse throws out of the
                // constructor.
                PassScore = Convert.ToDouble(ReportData[10]);
            }
            else 
            {
                try
                {
                    rp = (Testap.Candidate)DataCryptor.BytesToObject(File.ReadAllBytes(Application.StartupPath + "\\rp.cfg"));
                }
                catch { 
                }
            }
            
            // ComplementReport recreates the active folder, so it must run before report.html is
            // written there and navigated to.
            string strHtmlReport = ComplementReport(XmlResult);
            File.WriteAllText(RootPath + "active\\" + "report.html", strHtmlReport);
            this.webBrowser.Navigate(getReportPagePath());
            // The final size is 944 by 645; the position is set from the primary screen's centre
            // minus fixed offsets of 475 and 310.
            this.Width = 950;
            this.Height = 690;
            this.Width = 944;
            this.Height = 645;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Top = Screen.PrimaryScreen.Bounds.Height / 2 - 310;
            this.Left = Screen.PrimaryScreen.Bounds.Width / 2 - 475;
            this.TopMost = true;
            // Puts the drag panel at (18, 585), 800 by 45, and in front of the browser so it
            // receives the mouse events.
            panel1.Top = 560 + 25;
            panel1.Left = 15 + 3;
            panel1.Width = 800;
            panel1.Height = 45;
            panel1.BringToFront();
        }
        /// <summary>
        /// Returns null without contacting the server when there is no connection, after showing a
        /// message. Otherwise the list is serialized, encrypted, base64-encoded, escaped and posted
        /// as the qstring form field. The reply is decoded the same way in reverse. Null is also
        /// returned when its first item contains ERROR or when any step throws.
        /// </summary>
        private List<string> GetReportData(List<string> SendData) 
        {
            try 
            {
                if (!TORSALIO.Common.ClsPublic.CheckInternet())
                {
                    System.Windows.Forms.MessageBox.Show(TORSALIO.Common.ClsPublic.str_InternetErrorNoUpload);
                    return null;
                }

                System.Net.WebClient webClient = new System.Net.WebClient();
                webClient.Proxy = TORSALIO.Common.ClsPublic.SwebProxy;
                string postData = "qstring=";
                string postDataEncode = Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(SendData), DataCryptor.getSHA256(EncodePwd)));
                postData = postData + UrlEncode(postDataEncode);
                webClient.Headers.Add("User-Agent", "Mozilla/5.0 (Windows; U; Windows NT 5.2; zh-TW; rv:1.9.1.5) Gecko/20141205 Firefox/3.5.5");
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                string result = System.Text.Encoding.UTF8.GetString(webClient.UploadData(TORSALIO.Common.ClsPublic.BasicUrl + "Mobile/1ICTGetReportData.aspx", "POST", System.Text.Encoding.UTF8.GetBytes(postData)));
                List<string> data = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(result), DataCryptor.getSHA256(EncodePwd)));
                // An empty reply list throws on data[0], and the catch below turns that into null
                // as well.
                if (data[0].Contains("ERROR")) { return null; }
                else 
                {
                    return data;
                }
            }
            catch 
            {
                 return null; 
            }
        }
        /// <summary>
        /// Escapes the three characters base64 can produce besides letters and digits, so the value
        /// survives form decoding; for example "ab+/=" becomes "ab%2B%2F%3D".
        /// </summary>
        public string UrlEncode(string FileData)
        {
            FileData = FileData.Replace("+", "%2B");
            FileData = FileData.Replace("/", "%2F");
            FileData = FileData.Replace("=", "%3D");
            FileData = FileData.Replace("+", "%2b");
            FileData = FileData.Replace("/", "%2f");
            FileData = FileData.Replace("=", "%3d");
            return FileData;
        }

        private string getReportPagePath()
        {
            return new Uri(RootPath + "active\\" + "report.html", UriKind.Absolute).AbsoluteUri;
        }
        /// <summary>
        /// Empties RootPath and extracts the template archive into both tmp and active. The
        /// templates are read from tmp, while the written page and its images live in active. The
        /// result XML is then parsed and its values are put into the template's placeholders.
        /// </summary>
        private string ComplementReport(string xml)
        {
            if (Directory.Exists(RootPath))
            {

                Directory.Delete(RootPath, true);
                Directory.CreateDirectory(RootPath);
            }
            if (!Directory.Exists(RootPath + "\\tmp\\")) Directory.CreateDirectory(RootPath + "\\tmp\\");
            if (!Directory.Exists(RootPath + "\\active\\")) Directory.CreateDirectory(RootPath + "\\active\\");
            DataCryptor.ZipDecompress(Application.StartupPath + TORSALIO.Common.ClsPublic.TestapZipRoot, RootPath + "tmp\\");
            DataCryptor.ZipDecompress(Application.StartupPath + TORSALIO.Common.ClsPublic.TestapZipRoot, RootPath + "active\\");
            string report = "";

            string SubjectName = "";
            string TotalTime = "";
            string Scores = "";
            // Small state machine for text nodes: categoryname sets 1, percentage sets 2, and
            // categoryid resets to 0. For example,
            // <categoryname>Networks</categoryname><percentage>80</percentage> stores
            // "Networks,80".
            int step = 0;
            string temp = "";
            List<string> categoryName_List = new List<string>();
            double TotalScores = 0;
            XmlReader reader = XmlReader.Create(new StringReader(xml));
            string nodeName = "";
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element: // The node is an element.

                        nodeName = reader.Name.ToLower();
                        switch (nodeName)
                        {
                            case "subject":

                                for (int i = 0; i < reader.AttributeCount; i++)
                                {
                                    reader.MoveToAttribute(i);
                                    switch (reader.Name.ToLower())
                                    {
                                        case "subjectname":
                                            SubjectName = reader.Value;
                                            break;
                                        case "scores":
                                            Scores = reader.Value;
                                            break;
                                        case "totaltime":
                                            TotalTime = reader.Value;
                                            break;
                                    }
                                }
                                break;
                            case "categoryid":
                                step = 0;
                                break;
                            case "categoryname":
                                step = 1;
                                temp = "";
                                break;
                            case "percentage":
                               step = 2;
                               break;
                            case "item":
                                for (int i = 0; i < reader.AttributeCount; i++)
                                {
                                    reader.MoveToAttribute(i);
                                    switch (reader.Name.ToLower())
                                    {
                                        case "scores":
                                            // Sums the scores attribute of every item element; the
                                            // total scales both the pass score and the candidate's
                                            // score to percentages below.
                                            TotalScores += System.Convert.ToDouble(reader.Value);
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        

                        break;
                    case XmlNodeType.Text:
                        switch (step)
                        {
                            case 1:
                                temp = reader.Value+",";
                                break;
                            case 2:
                                temp = temp+reader.Value;
                                categoryName_List.Add(temp);
                                break;
                        }
                        
                        break;
                }
            }
            report = "";
            report = File.ReadAllText(RootPath + "tmp\\modules\\examreport.html");
            report = report.Replace("{SUBJECTNAME}", SubjectName);
            report = report.Replace("{BASE64}", rp.Picture);
            report = report.Replace("{NAME}", rp.NameOnLicense);
            report = report.Replace("{ROOMINFO}", rp.RoomName);
            report = report.Replace("{EXAMDATE}", rp.TestDate);
            // TotalTime is in seconds; for example "3725" becomes "01:02:05". An empty or missing
            // attribute throws.
            report = report.Replace("{TOTALTIME}", TimeSpan.FromSeconds(Convert.ToInt32(TotalTime)).ToString());
            // For example, with a Scores value of 720 against a PassScore of 700, the pass stamp
            // is chosen.
            string PassOrNot = Convert.ToDouble(Scores) >= PassScore ? "<img id=\"Result\" src=\"images/02_stamp_pass.png\"/>": "<img id=\"Result\" src=\"images/02_stamp_fail.png\"/>";
            report = report.Replace("{PASSORNOT}", PassOrNot);
            report = report.Replace("{SCORE}", Scores);
            report = report.Replace("{PASSSCORE}", PassScore.ToString("0"));
            report = report.Replace("{YOURSCORE}", Scores);
            // For example, with PassScore 700 and TotalScores 1000, the result is 700 / 10 = 70.
            // With no scored items, the float division gives Infinity rather than throwing.
            report = report.Replace("{PASSSCOREMOD}", ((float)PassScore / ((float)TotalScores / 100.0F)).ToString());
            report = report.Replace("{YOURSCOREMOD}", ((float)Convert.ToDouble(Scores) / ((float)TotalScores / 100.0F)).ToString());
            string html_line = File.ReadAllText(RootPath + "tmp\\modules\\examreport_table.html");
            string html_line_content = "";
            for (int i = 0; i < categoryName_List.Count; i++)
            {
                // tmp[0] is the category name and tmp[1] its percentage; categories whose name
                // contains the fixed text below are left out of the table.
                string[] tmp = categoryName_List[i].Split(',');
                if (tmp[0].Contains("全国计算机"))
                {
                    continue;
                }
                // Each row appends a fresh copy of the row template. Earlier rows already had
                // {PERCENTAGE} replaced, so the next replacement only fills the newly appended
                // row.
                html_line_content += html_line.Replace("{TAGNAME}", tmp[0]);
                html_line_content = html_line_content.Replace("{PERCENTAGE}", tmp[1]+"%");
            }
            report = report.Replace("{CATEGORYSCORE}", html_line_content);
            return report;
        }

        /// <summary>
        /// Non-matching URLs navigate normally. print:finalreport clears TopMost so the print
        /// dialog can appear above the form, and captures the screen before the dialog opens so the
        /// dialog is not in the image. On any result other than Cancel, it prints landscape with
        /// 100-unit margins. hybrid:finishreport closes the form.
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

            switch (e.Url.Scheme.ToLower())
            {
                case "print":
                switch (e.Url.LocalPath.ToLower())
                {
                    case "finalreport":
                        this.TopMost = false;
                        CaptureScreen();
                        DialogResult dr = printDialog1.ShowDialog();
                        if (dr != DialogResult.Cancel)
                        {
                            this.printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                            printDocument1.PrinterSettings.DefaultPageSettings.Margins.Bottom = 100;
                            printDocument1.PrinterSettings.DefaultPageSettings.Margins.Left = 100;
                            printDocument1.PrinterSettings.DefaultPageSettings.Margins.Right = 100;
                            printDocument1.PrinterSettings.DefaultPageSettings.Margins.Top = 100;
                            printDocument1.PrinterSettings.DefaultPageSettings.Landscape = true;
                            printDocument1.Print();
                        }
                        break;
                }
                break;
                case "hybrid":

                    switch (e.Url.LocalPath.ToLower())
                    {
                        case "finishreport":
                            this.Close();
                            break;
                    }
                    break;
            }
            
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the cursor position relative to the panel. Because the panel moves with the
            // form, this anchor stays valid throughout the drag.
            MouseDown = true;
            MouseDownPoint = e.Location;
        }

        bool MouseDown = false;
        Point MouseDownPoint = new Point();

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseDown)
            {
                // For example, with the anchor at (10,5) and the cursor now at (14,5), the form
                // moves 4 pixels to the right.
                this.Location = new Point(this.Location.X + e.Location.X - MouseDownPoint.X, this.Location.Y + e.Location.Y - MouseDownPoint.Y);
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDown = false;
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Draws the screenshot at the top-left of the graphics and requests no further pages,
            // so exactly one page is printed.
            e.Graphics.DrawImage(memoryImage, 0, 0);
        }
    }
}
