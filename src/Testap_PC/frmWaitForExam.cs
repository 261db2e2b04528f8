/*
 * Holds a full-screen waiting screen until a proctor opens the exam. On load it centres the
 * controls and posts an encrypted request built from clsMemberInfo. A returned key is stored as
 * clsMemberInfo.ExamHashKey, and the 5-second timer starts. Each tick posts the group code and
 * that key to fetch the exam status. "1" stores the proctor details, builds ExamData and closes
 * the form. "-1" sets KillCandidate and closes it. Error replies are shown in waitMsg while
 * polling goes on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Testap;
using Testap_PC.Properties;
using TORSALIO.Common;
using TORSALIO.Security; 

namespace Testap_PC
{
    public partial class frmWaitForExam : Form
    {
        public string ProctorName = "";
        public string ProctorEmail = "";

        private string Email = "";
        private string Password = "";
        private string GroupCode = "";
        private string SubjectName = "";
        /// <summary>
        /// Its SHA-256 hash encrypts every request and decrypts every reply, so it must match the
        /// server's.
        /// </summary>
        private string EncodePwd = "<ENCRYPTION_PASSWORD>";

        private string BasicUrl = "http://exam-service.example/ExamWebService/";
        private string HashCodeKey = "";
        /// <summary>
        /// Set to true only when the proctor cancels (reply "-1"), just before the form closes.
        /// </summary>
        public bool KillCandidate = false;
        /// <summary>
        /// Built once the exam opens. A non-empty errMsg keeps the form open.
        /// </summary>
        private Testap.ExamData publicED=null;

        public frmWaitForExam(string GroupCode, string Email, string Password, string SubjectName, string SubjectId)
        {
            InitializeComponent();
            this.Icon = ClsPublic.iconCompany;
            // These lines override the designer's text, fonts, logo and colour.
            this.Text = "等待監評";

            waitMsg.Text = "監評人員尚未開放考試，請稍待…"; 
            btnClose.Text = "離開考試環境";

            lbMsg.Font = new System.Drawing.Font("微軟正黑體", 18F);
            btnClose.Font = new System.Drawing.Font("微軟正黑體", 15.75F);
            waitMsg.Font = new System.Drawing.Font("微軟正黑體", 18F);
            this.pbLogo.BackgroundImage = Resources._07_CARE_Watilogo;

            this.BackColor = Color.FromArgb(13, 114, 187);
        }

        private delegate void CloseForm();

        /// <summary>
        /// These numeric values are never compared with server codes. CheckExamStatus sets them by
        /// matching reply strings.
        /// </summary>
        public enum ExamProctorStatus
        {
            Wait = 0, Open = 1, Cancel = 2
        }
        /// <summary>
        /// Wraps the status so it can pass through CheckExamStatus's object parameter. The single
        /// instance te is shared by every tick.
        /// </summary>
        private class TimerExamState
        {
            public ExamProctorStatus status = ExamProctorStatus.Wait;
        }
        private TimerExamState te = new TimerExamState();

        private void DoClose()
        {
            timer1.Enabled = false;
            this.Close();
        }
        /// <summary>
        /// Sends six positional fields from clsMemberInfo, encrypted like the status requests, and
        /// stores the returned key for polling.
        /// </summary>
        private void RequestProctor()
        {
            string FileData = "qstring=";
            List<string> qstring = new List<string>();
            qstring.Add(clsMemberInfo.GroupCode);
            qstring.Add(clsMemberInfo.Email);
            qstring.Add(clsMemberInfo.Password);
            qstring.Add(clsMemberInfo.SubjectName);
            qstring.Add(clsMemberInfo.SubjectId);
            qstring.Add(clsMemberInfo.retakeSubjects);
            string sendPara = System.Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(qstring), DataCryptor.getSHA256(EncodePwd)));
            FileData +=UrlEncode(sendPara);
            try
            {
                // Returning here skips starting the timer, so polling never begins after a failed
                // connection check or a WebException.
                if (!ClsPublic.CheckInternet())
                {
                    this.waitMsg.Text = ClsPublic.str_Internet_problem;
                    return;
                }
                System.Net.WebClient webClient = new System.Net.WebClient();
                webClient.Proxy = ClsPublic.SwebProxy;
                webClient.Headers.Add("User-Agent", "Mozilla/5.0 (Windows; U; Windows NT 5.2; zh-TW; rv:1.9.1.5) Gecko/20091102 Firefox/3.5.5");
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                string response = System.Text.Encoding.UTF8.GetString(webClient.UploadData(ClsPublic.BasicUrl + "/1CRequestProctor.aspx", "POST", System.Text.Encoding.UTF8.GetBytes(FileData)));
                List<string> lsResult = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(System.Convert.FromBase64String(response), DataCryptor.getSHA256(EncodePwd)));
                // An error reply is shown but does not return, so the timer still starts below.
                if (lsResult[0].Contains("ERROR"))
                {
                    String strERR = "\n" + ClsPublic.str_ComeError + lsResult[0].Replace("ERROR=", "");
                    strERR += ClsPublic.str_PleaseReloginOrContactUs;
                    this.waitMsg.Text = strERR;
                }
                else
                {
                    clsMemberInfo.ExamHashKey = lsResult[0];
                }
            }
            catch (System.Net.WebException)
            {
                this.waitMsg.Text = ClsPublic.str_Internet_problem;
                return;
            }
            // With the designer's 5000 ms interval, the first status check comes about 5 s after
            // load.
            timer1.Enabled = true;
        }
        /// <summary>
        /// Runs from the WinForms timer tick on the UI thread, so it can set waitMsg directly. Its
        /// request is synchronous.
        /// </summary>
        private void CheckExamStatus(Object state)
        {
            TimerExamState ss = (TimerExamState)state;
            string FileData = "qstring=";
            List<string> qstring = new List<string>();
            qstring.Add(clsMemberInfo.GroupCode);
            // Only the group code and the key from RequestProctor are sent.
            qstring.Add(clsMemberInfo.ExamHashKey);
            string sendPara = System.Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(qstring), DataCryptor.getSHA256(EncodePwd)));
            FileData += UrlEncode(sendPara);
            try
            {
                if (!ClsPublic.CheckInternet())
                {
                    this.waitMsg.Text = ClsPublic.str_Internet_problem;
                    return;
                }
                System.Net.WebClient webClient = new System.Net.WebClient();
                webClient.Proxy = ClsPublic.SwebProxy;
                webClient.Headers.Add("User-Agent", "Mozilla/5.0 (Windows; U; Windows NT 5.2; zh-TW; rv:1.9.1.5) Gecko/20091102 Firefox/3.5.5");
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                string response = System.Text.Encoding.UTF8.GetString(webClient.UploadData(ClsPublic.BasicUrl + "/1CUpdateCandidateStatus.aspx", "POST", System.Text.Encoding.UTF8.GetBytes(FileData)));
                List<string> lsResult = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(System.Convert.FromBase64String(response), DataCryptor.getSHA256(EncodePwd)));
                // Returns with the timer still enabled, so the next tick retries.
                if (lsResult[0].Contains("ERROR"))
                {
                    String strERR = "\n" + ClsPublic.str_ComeError + lsResult[0].Replace("ERROR=", "");
                    strERR += ClsPublic.str_PleaseReloginOrContactUs;
                    this.waitMsg.Text = strERR;
                    return;
                }
                else
                {
                    // 1:允許 0:未開放 -1:監評人員取消考試權限
                    if (lsResult[0] == "1")  // yes
                    {
                        // In a "1" reply, index 1 holds the proctor email and index 2 the name.
                        clsMemberInfo.ProctorEmail = lsResult[1];
                        clsMemberInfo.ProctorName = lsResult[2];
                        ss.status = ExamProctorStatus.Open;
                        publicED = new ExamData(new Candidate());
                        // When errMsg is set, the timer keeps running, so later ticks poll again
                        // and rebuild ExamData.
                        if (publicED.errMsg != "")
                        {
                            this.waitMsg.Text = publicED.errMsg;
                        }
                        else
                        {
                            // The timer is stopped before Close so that no tick fires on a closing
                            // form.
                            timer1.Enabled = false;
                            this.Close();
                        }
                        return;
                    }
                    else if (lsResult[0] == "-1")  //Cancel
                    {
                        // Any other non-error code, such as "0", falls through and leaves the
                        // screen waiting for the next tick.
                        timer1.Enabled = false;
                        ss.status = ExamProctorStatus.Cancel;
                        this.waitMsg.Text = ClsPublic.str_proctorIsCancelTest;
                        KillCandidate = true;
                        this.Close();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Other failures show the message; polling continues.
                this.waitMsg.Text = ClsPublic.str_ComeError + ex.Message;
            } 
        }

        /// <summary>
        /// Runs before the form is first shown, so the screen appears only after RequestProctor
        /// returns.
        /// </summary>
        private void frmWaitForExam_Load(object sender, EventArgs e)
        {
            this.Location = new System.Drawing.Point(0, 0); 
            this.Width = Screen.PrimaryScreen.Bounds.Width;
            this.Height = Screen.PrimaryScreen.Bounds.Height;
            
            // On a 1920 × 1080 screen, the 419 × 191 logo goes to (960 - 209, 540 - 95 - 200) =
            // (751, 245), using integer division.
            this.pbLogo.Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2 - pbLogo.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - pbLogo.Height / 2 - 200);
            // The vertical position uses lbMsg's height; with 1080 and 300 it is (1080 - 300) / 2
            // + 50 = 440.
            this.waitMsg.Location = new System.Drawing.Point((this.Width - waitMsg.Width) / 2, (this.Height -lbMsg.Height) / 2 + 50);
            this.lbMsg.Location = new System.Drawing.Point((this.Width - lbMsg.Width) / 2, (this.Height - lbMsg.Height) / 2 + 100);

            btnClose.Location = new System.Drawing.Point(this.Width / 2 - btnClose.Width / 2, this.Height / 2 - btnClose.Height / 2 + 150);
            RequestProctor();
        }
        /// <summary>
        /// Stops polling and closes only when the user confirms with Yes.
        /// </summary>
        private void pbClose_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(ClsPublic.str_SureClose, ClsPublic.str_Close,System.Windows.Forms.MessageBoxButtons.YesNo);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                timer1.Enabled = false;
                this.Close(); 
            }
        }

        /// <summary>
        /// Escapes only +, / and =; for example "a+b=" becomes "a%2Bb%3D".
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
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Every tick passes the same te, so its status carries over from one poll to the next.
            CheckExamStatus(te);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The timer is stopped first so that no status poll runs during close.
            timer1.Enabled = false;
            this.Close();
        }

        private void frmWaitForExam_FormClosing(object sender, FormClosingEventArgs e)
        { 
        }
    }
}
