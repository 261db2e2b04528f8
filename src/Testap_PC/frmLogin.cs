/*
 * Login window that gates an exam session: it collects group code, user name and password, runs
 * clsMember.Login on a worker thread, and continues when clsMember raises OnLoginFinish, handled
 * by LoginFinish. LoginFinish calls LoadModule, which chains modal dialogs for confirmation,
 * introduction, waiting and the exam panel, and hides this window, the desktop and the taskbar
 * along the way. On load the form offers to upload or delete files left in the upload folder and
 * warns when the install path has non-ASCII characters. NotifyServerOffline reports a cancelled
 * session to the server. The window is borderless, so the panel1 mouse handlers let the user drag
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Data;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Testap;
using TORSALIO.Utilities;
using TORSALIO.Security;
using TORSALIO.Common;
using TaskbarHide;
using System.IO.Compression;



namespace Testap_PC
{
    public partial class frmLogin : Form
    {       
        #region "Variables"
        /// <summary>
        /// NotifyServerOffline encrypts with the SHA-256 hash of this string, from
        /// DataCryptor.getSHA256, so the receiving side must derive its key from the same string.
        /// </summary>
        string EncodePwd = "ENCODE_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Drag state: panel1_MouseDown sets this and panel1_MouseUp clears it, and
        /// panel1_MouseMove reads it; MouseDownPoint is the press position in panel1's own
        /// coordinates.
        /// </summary>
        bool MouseDown = false;
        Point MouseDownPoint = new Point();
        /// <summary>
        /// Path of the leftover upload file being sent in frmLogin_Load's loop; each pass
        /// overwrites it.
        /// </summary>
        string tmpULDFile = "";
        #endregion

        #region "Init"

        public frmLogin()
        {
            InitializeComponent();
            this.Icon = ClsPublic.iconCompany;
            lkForgot.Text = ClsPublic.strForgotPassword;
            lkRegister.Text = ClsPublic.strRegister;
            pbLogin.BackgroundImage = ClsPublic.imgLoginBtn;
            
            pbClose.BackgroundImage = ClsPublic.imgLoginClose;

            // These fonts replace the designer's. The text boxes keep 14.75 pt only at 96 DPI,
            // because the else branch below drops them to 13.75 pt.
            tbGroupcode.Font = new Font("微軟正黑體", 14.75f);
            tbUsername.Font = new Font("微軟正黑體", 14.75f);
            tbPassword.Font = new Font("微軟正黑體", 14.75f);
            lbVersion.Font = new Font("微軟正黑體", 9.75f);
            lkForgot.Font = new Font("微軟正黑體", 12f);
            lkRegister.Font = new Font("微軟正黑體", 12f);

            this.Font = new Font("微軟正黑體", 12f);

            float dx;
            // The DPI is read once from a temporary Graphics, which is disposed right away because
            // it holds a device context.
            Graphics graphics = this.CreateGraphics();
            dx = graphics.DpiX;
            graphics.Dispose();

            // At exactly 96 DPI the three text boxes move down 5 px; at any other DPI they keep
            // their designer positions. For tbGroupcode, designer (99, 97) becomes (99, 102) here
            // and (129, 111) after the shift below; at other DPI it ends at (129, 106).
            if (dx == 96)
            {
                tbGroupcode.Location = new Point(99, tbGroupcode.Location.Y + 5);
                tbUsername.Location = new Point(99, tbUsername.Location.Y + 5);
                tbPassword.Location = new Point(99, tbPassword.Location.Y + 5);
                lkRegister.Location = new Point(22, 280);

            }
            else
            {
                tbGroupcode.Font = new Font("微軟正黑體", 13.75f);
                tbUsername.Font = new Font("微軟正黑體", 13.75f);
                tbPassword.Font = new Font("微軟正黑體", 13.75f);



            }

            // From here on the designer layout is replaced for a 450 by 360 window. The offsets
            // below add to whatever position the DPI branch left, so a change to either part moves
            // the final result.
            this.BackgroundImage = Properties.Resources._01_bg_care;
          

            lbVersion.Location = new Point(181, 13);
            this.ClientSize = new Size(450, 360);

           
            panel1.Size = new Size(450, 90);
            pbClose.Location = new Point(418, 8);
            pbClose.Size = new Size(22, 22);
            // With the image cleared, the close area at (418, 8) shows only what the background
            // image draws there.
            pbClose.BackgroundImage = null;
            lbVersion.ForeColor = Color.Black;
            lbVersion.Location = new Point(320, 22);
            tbGroupcode.Location = new Point(tbGroupcode.Location.X + 30, tbGroupcode.Location.Y + 9);
            tbUsername.Location = new Point(tbUsername.Location.X + 30, tbUsername.Location.Y + 18);
            tbPassword.Location = new Point(tbPassword.Location.X + 30, tbPassword.Location.Y + 30);
            lbMsg.Location = new Point(lbMsg.Location.X + 6, lbMsg.Location.Y + 38);
            // lkRegister ends at (30, 322) at 96 DPI, after the earlier move to (22, 280), and at
            // (17, 322) otherwise.
            lkRegister.Location = new Point(lkRegister.Location.X + 8, lkRegister.Location.Y + 42);
            lkForgot.Location = new Point(lkForgot.Location.X + 5, lkForgot.Location.Y + 42);

            // pbLogin moves from (274, 263) to (262, 293). The image set here must match the one
            // pbLogin_MouseLeave restores, or leaving the button shows a different picture.
            pbLogin.Location = new Point(pbLogin.Location.X - 12, pbLogin.Location.Y + 30);
            pbLogin.Size = new Size(150, 50);
            pbLogin.BackgroundImage = Properties.Resources._03_bt_login1;
            panel2.Location = new Point(10, 20);
            panel2.Size = new Size(125, 45);
        }

      

        #endregion
        #region "Button"

        
        /// <summary>
        /// Copies the fields into a LoginArgs and into clsMemberInfo and locks the inputs. It then
        /// runs clsMember.Login on a new thread so the window keeps responding; the result comes
        /// back through OnLoginFinish.
        /// </summary>
        private void pbLogin_Click(object sender, EventArgs e)
        {
            lbMsg.Text =  "登入中...";
            LoginArgs lfa = new LoginArgs();
            lfa.username = tbUsername.Text;
            lfa.password = tbPassword.Text;
            lfa.groupcode = tbGroupcode.Text;
            clsMemberInfo.Password = tbPassword.Text;
            clsMemberInfo.GroupCode = tbGroupcode.Text;
            LockInputControls(true);
            clsMember.setForm(this); 
            try
            {


                // Removing the handler before adding it keeps a single LoginFinish subscription,
                // so each new login attempt does not add a duplicate handler; removing a delegate
                // that is not subscribed does nothing.
                clsMember.OnLoginFinish -= new clsMember.LoginFinishHandler(LoginFinish);
                clsMember.OnLoginFinish += new clsMember.LoginFinishHandler(LoginFinish);
                ParameterizedThreadStart pts = new ParameterizedThreadStart(clsMember.Login);
                Thread th = new Thread(pts);
                th.Start(lfa);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                lbMsg.Text = "";
            }

        }

        /// <summary>
        /// Switches the login button and all three text boxes together; the links and the close
        /// button stay usable in both states.
        /// </summary>
        public void LockInputControls(bool isLock)
        {
            pbLogin.Enabled = !isLock;
            tbGroupcode.Enabled = !isLock;
            tbUsername.Enabled = !isLock;
            tbPassword.Enabled = !isLock;     
   
        }


        /// <summary>
        /// Clears the status text and re-enables only the group code box and the login button.
        /// LoginFinish calls it after LoadModule returns.
        /// </summary>
        private void LoginButtonEnable()
        {
            lbMsg.Text = "";
            tbGroupcode.Enabled = true;
            pbLogin.Enabled = true;
        }

        /// <summary>
        /// Handler for clsMember.OnLoginFinish. It unlocks the inputs and shows the start message,
        /// then stays inside LoadModule's modal dialogs until the session ends.
        /// </summary>
        public void LoginFinish()
        {
            this.LockInputControls(false);
            lbMsg.Text =  ClsPublic.str_StartTest ;
            LoadModule();
            LoginButtonEnable();
        }

        /// <summary>
        /// Each dialog is modal, in this order: frmConfirm, frmTestIntro, frmWaitForExam,
        /// TestapPanel. If confirmation is declined, the window is restored and the method returns.
        /// If frmTestIntro throws, the error is shown and the sequence still goes on to
        /// frmWaitForExam.
        /// </summary>
        private void LoadModule()
        {

            this.WindowState = FormWindowState.Minimized;
            frmConfirm frc = new frmConfirm();
            frc.ShowDialog();
            if (frc.DialogResult != DialogResult.Yes)
            {
                frc.Close();
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.Hide();
                try
                {
                    frmTestIntro frti = new frmTestIntro(clsMemberInfo.SubjectId,tbGroupcode.Text);
                    frti.ShowDialog();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    this.Show();
                }
                
                
                    frmWaitForExam frwfe = new frmWaitForExam(tbGroupcode.Text, tbUsername.Text, tbPassword.Text, clsMemberInfo.SubjectName, clsMemberInfo.SubjectId);
                    frwfe.ShowDialog();
                    // When the waiting dialog sets KillCandidate, the session ends here: the
                    // server is notified, a message is shown and the login window comes back.
                    if (frwfe.KillCandidate)
                    {
                        this.NotifyServerOffline();
                        MessageBox.Show(ClsPublic.str_ProctorCancel);
                        this.LockInputControls(false);
                        DeskTop.Show();
                        this.Show();
                    }
                    else
                    {                      
                        Candidate cd = new Candidate();
                        if (clsMemberInfo.ed != null) cd = clsMemberInfo.ed.candidate;
                        // The candidate from clsMemberInfo.ed, or an empty Candidate when ed is
                        // null, is serialized with DataCryptor.ObjectToBytes and written to rp.cfg
                        // in the startup folder, replacing any earlier file.
                        File.WriteAllBytes(Application.StartupPath + "\\rp.cfg", DataCryptor.ObjectToBytes(cd));



                        // An empty proctor name or email skips the exam panel: the server is
                        // notified and the user goes back to the login window.
                        if (clsMemberInfo.ProctorName == "" || clsMemberInfo.ProctorEmail == "")
                        {
                            this.NotifyServerOffline();
                            DeskTop.Show();
                            this.WindowState = FormWindowState.Normal;
                            this.Show();
                        }
                        else
                        {
                            // The desktop and taskbar stay hidden while TestapPanel runs.
                            // Afterwards both are shown again, and ClsPublic.LoginClose decides
                            // whether this window closes.
                            DeskTop.Hide();
                            this.Hide();
                            Taskbar.Hide();
                            this.WindowState = FormWindowState.Minimized;
                            TestapPanel tl = new TestapPanel();
                            tl.ShowDialog();
                            this.Show();
                            if (ClsPublic.LoginClose) this.Close();
                            this.WindowState = FormWindowState.Normal;
                            DeskTop.Show();
                            Taskbar.Show();
                        }
                    }
            }
            
        }

        /// <summary>
        /// Sends a cancellation notice. The list of group code, "CANCELEXAM" and email is
        /// serialized, encrypted, Base64-encoded and escaped, then posted as form field qstring to
        /// 1CProctor.aspx under ClsPublic.BasicUrl. Every exception is caught and ignored, and the
        /// response is not read, so callers always go on to restore the login window.
        /// </summary>
        private void NotifyServerOffline()
        {
            try
            {
                List<string> outputEmail = new List<string>();
                outputEmail.Add(clsMemberInfo.GroupCode);
                outputEmail.Add("CANCELEXAM");
                outputEmail.Add(clsMemberInfo.Email);



                string Base64string = Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(outputEmail), DataCryptor.getSHA256(EncodePwd)));

                
                // The payload is built before connectivity is checked; without internet the user
                // sees a message and nothing is sent.
                if (!ClsPublic.CheckInternet())
                {
                    MessageBox.Show(ClsPublic.str_InternetErrorNoUpload);
                    return;
                }

                var wc = new WebClient();
                wc.Proxy = ClsPublic.SwebProxy;

                string url = ClsPublic.BasicUrl + "1CProctor.aspx";
                string sendqstring = "qstring=@qstring";
                // Escaping keeps '+', '/' and '=' intact through form decoding; for example,
                // "ab+/==" is sent as "ab%2B%2F%3D%3D".
                sendqstring = sendqstring.Replace("@qstring", UrlEncode(Base64string));
                wc.Encoding = System.Text.Encoding.UTF8;
                byte[] postdata = System.Text.Encoding.UTF8.GetBytes(sendqstring);
                wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                wc.UploadData(url, "POST", postdata);
            }
            catch (Exception)
            {
            }
        }


        private void pbLogin_MouseMove(object sender, MouseEventArgs e)
        {
            pbLogin.BackgroundImage = Properties.Resources._03_bt_login_hover1;
        }

        private void pbLogin_MouseLeave(object sender, EventArgs e)
        {
            pbLogin.BackgroundImage = Properties.Resources._03_bt_login1;
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Moves the form by the pointer's offset from the press point. Since panel1 moves with the
        /// form, e.Location stays relative to that point: a press at (50, 40) and a pointer at (60,
        /// 45) move the form 10 right and 5 down.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseDown)
            {
                this.Location = new Point(this.Location.X + (e.Location.X - MouseDownPoint.X), this.Location.Y + (e.Location.Y - MouseDownPoint.Y));
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            this.MouseDown = true;
            this.MouseDownPoint = e.Location;
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            this.MouseDown = false;
        }

       

        /// <summary>
        /// Any exception from these steps is shown after the ClsPublic.str_ComeError prefix, and
        /// the form stays open.
        /// </summary>
        private void frmLogin_Load(object sender, EventArgs e)
        {
            try
            {
                Version version = Assembly.GetEntryAssembly().GetName().Version;
                lbVersion.Text = "v." + version.Major + "." + version.Minor + "." + version.Build.ToString();
                DeskTop.Show();
                Taskbar.Show();

                // For leftover files, Yes uploads each one through a new TestapPanel and No offers
                // to delete them all. Without internet, the Yes path closes the login window
                // instead of continuing.
                if (Directory.Exists(Application.StartupPath + "\\upload\\"))
                {
                    string[] fArray = Directory.GetFiles(Application.StartupPath + "\\upload\\");
                    if (fArray.Length > 0)
                    {
                        DialogResult result = MessageBox.Show(ClsPublic.str_FindUpload, ClsPublic.str_UploadScoreTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            if (!ClsPublic.CheckInternet())
                            {
                                MessageBox.Show(ClsPublic.str_InternetErrorUploadFail, ClsPublic.str_InternetErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.Close();
                                return;
                            }



                            for (int i = 0; i < fArray.Length; i++)
                            {
                                tmpULDFile = fArray[i];

                                TestapPanel tl = new TestapPanel();
                                // Upload receives both the file's full text and its path.
                                tl.Upload(File.ReadAllText(tmpULDFile), tmpULDFile);
                            }
                        }
                        else
                        {
                            result = MessageBox.Show(ClsPublic.str_DoDelete, ClsPublic.str_DeleteFileTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                for (int i = 0; i < fArray.Length; i++)
                                {
                                    File.Delete(fArray[i]);
                                }
                            }
                        }
                    }
                }

                string spath = Application.StartupPath;
                int imoji_length = spath.Length;
                int ibyte_length = Encoding.UTF8.GetBytes(spath).Length;

                // A UTF-8 byte count above the character count means the path has non-ASCII
                // characters. "C:\考試" is 5 characters but 9 bytes, so it triggers the warning; an
                // ASCII-only path has equal counts.
                if (imoji_length < ibyte_length)
                {
                    MessageBox.Show("抱歉，您系統的路徑位置可能含有中文內容，\n可能部分功能無法正常使用，\n建議請將系統改安裝或移動至沒有中文名稱的路徑中！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }





            }
            catch (Exception ex)
            {
                MessageBox.Show(ClsPublic.str_ComeError + ex.Message);
            }
        }

        /// <summary>
        /// Hovering over a text box gives it keyboard focus; the two handlers below do the same for
        /// their boxes.
        /// </summary>
        private void tbGroupcode_MouseMove(object sender, MouseEventArgs e)
        {
            tbGroupcode.Focus();
        }

        private void tbUsername_MouseMove(object sender, MouseEventArgs e)
        {
            tbUsername.Focus();
        }

        private void tbPassword_MouseMove(object sender, MouseEventArgs e)
        {
            tbPassword.Focus();
        }

        /// <summary>
        /// Escapes the three non-alphanumeric Base64 characters as upper-case hex. Other
        /// characters, including '%', pass through unchanged, so this fits Base64 text only.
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

        /// <summary>
        /// Reverses UrlEncode and accepts both upper- and lower-case hex escapes.
        /// </summary>
        public string UrlDecode(string FileData)
        {
            FileData = FileData.Replace("%2B", "+");
            FileData = FileData.Replace("%2F", "/");
            FileData = FileData.Replace("%3D", "=");

            FileData = FileData.Replace("%2b", "+");
            FileData = FileData.Replace("%2f", "/");
            FileData = FileData.Replace("%3d", "=");
            return FileData;
        }


        #endregion

        /// <summary>
        /// Process.Start hands the configured string to the shell's default handler; the two link
        /// handlers below do the same with their own ClsPublic strings.
        /// </summary>
        private void panel2_MouseClick(object sender, MouseEventArgs e)
        {
            System.Diagnostics.Process.Start(ClsPublic.str_glad_world);
        }

        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {

        }


        private void lkRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(ClsPublic.str_Register);
        }

        private void lkForgot_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(ClsPublic.str_forgetpwd);
        }
    }
}
