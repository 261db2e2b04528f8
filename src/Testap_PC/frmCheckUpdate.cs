/*
 * Splash form that runs an update check on a worker thread once the form is shown. checkVersion
 * asks UPBAP001 whether a newer program exists. If one does and no stopupdate* file is present, it
 * starts UPDATE.exe and kills every Testap-PC process. Otherwise it fetches the encrypted subject
 * list and compares each subject with the local SQLite Subject table. requestSubject then
 * downloads content for subjects that are missing or outdated. UI changes go through Invoke*
 * helpers, and a full pass sets currentStatus to UpdateFinish and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Data.SQLite;
using System.Windows.Forms;
using Testap;
using TORSALIO.OneSystem.Modules;
using TORSALIO.Common;
using TORSALIO.Security;
using System.Drawing;

namespace Testap_PC
{
    public partial class frmCheckUpdate : Form
    {
        #region 變數宣告
                
        //** 解密更新用的密碼
        private string encodedpassword = "ENCRYPTION_PASSWORD_PLACEHOLDER";
        #endregion
        public enum UPDATE_STATUS
        {
            Updating,
            UpdateFinish,
        }

        /// <summary>
        /// Only FinishUpdate changes this to UpdateFinish; every other way out of checkVersion
        /// leaves it at Updating.
        /// </summary>
        public UPDATE_STATUS currentStatus = UPDATE_STATUS.Updating;

        /// <summary>
        /// Replaces the designer's icon, background, title and close image with those from
        /// ClsPublic, and sets the fonts for the label and the form.
        /// </summary>
        public frmCheckUpdate()
        {
            InitializeComponent();
            Icon = ClsPublic.iconCompany;
            BackgroundImage = ClsPublic.imgLoading;            
            Text = ClsPublic.str_CheckUpdate;
            pbClose.BackgroundImage = ClsPublic.imgLoginClose;
            lbMsg.Font = new Font("微軟正黑體", 14.25f);
            this.Font = new Font("微軟正黑體", 12);
        }

        private void frmCheckUpdate_Load(object sender, EventArgs e)
        {
            lbMsg.Text = ClsPublic.str_CheckSoftwareNewVersion;
        }

        /// <summary>
        /// The form is already on screen while the worker blocks on network and database calls. The
        /// new thread is a foreground thread, so it keeps the process alive until it ends.
        /// </summary>
        private void frmCheckUpdate_Shown(object sender, EventArgs e)
        {
            //** 使用另外一個Thread，來檢查軟體最新更新
            ThreadStart job = new ThreadStart(checkVersion);
            Thread t = new Thread(job);
            t.Start();
        }

        private void checkVersion()
        {
            try
            {
                //** 如果沒網路連線，則立即跳出
                if (ClsPublic.CheckInternet() == false)
                {                                       
                    // Without a connection the check ends here, and the close button becomes the
                    // only way out.
                    InvokeUpdateStatus(ClsPublic.str_Internet_problem);
                    InvokeCloseBtnStatus(true);
                    return;
                }


                UPBAP001 udapi = new UPBAP001();


                // IsNewVersionAvailable runs first, so the version is still queried when a
                // stopupdate* file exists; the file only prevents the updater from being launched.
                if (udapi.IsNewVersionAvailable() && Directory.GetFiles(Application.StartupPath, "stopupdate*").Length == 0) // 軟體有新版本
                {
                    // 啟動升級程序
                    Process.Start(Application.StartupPath + "\\UPDATE.exe");
                    // 讓舊的執行檔掛掉

                    Process[] localByName = Process.GetProcessesByName("Testap-PC");
                    // The updater is started before the kills, so it is already running when the
                    // processes end. If this program runs under the name Testap-PC, it is killed
                    // here too and nothing after the loop runs.
                    for (int i = 0; i < localByName.Length; i++)
                    {
                        Process p = localByName[i];
                        p.Kill();
                    }
                }
                else
                {
                    if (Directory.GetFiles(Application.StartupPath, "stopupdate*").Length > 0)
                    {
                        // The message box is shown from the worker thread and blocks the check
                        // until it is dismissed.
                        MessageBox.Show("注意！\n目前為不檢查最新版本的狀態，如欲檢查請將關鍵檔名刪除！", "更新跳過", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    InvokeUpdateStatus(ClsPublic.str_CheckAllSubjectVersion);
                    //** 這邊只是檢查目前更新的狀況
                    List<string> sendString = new List<string>();
                    sendString.Add("getsubjectlist");                   
                    //** 取代為使用網頁的方式
                    WebClient nc = new WebClient();
                    nc.Proxy = ClsPublic.SwebProxy;
                    string postData = "qstring=@qstring";
                    // The request list is serialized by DataCryptor and encrypted with a key from
                    // getSHA256 of encodedpassword. It is then Base64-encoded and escaped by
                    // UrlEncode into the qstring form field. The server must use the same key and
                    // a List<string> payload.
                    postData = postData.Replace("@qstring", UrlEncode(Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(sendString), DataCryptor.getSHA256(encodedpassword)))));
                    nc.Encoding = Encoding.UTF8;
                    byte[] postArray = Encoding.UTF8.GetBytes(postData);
                    nc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    byte[] returnByte = nc.UploadData(ClsPublic.BasicUrl + "Mobile/cpcenter.aspx", "POST", postArray);

                    // The reply goes through the same steps in reverse: UTF-8 text, UrlDecode,
                    // Base64 decode, decrypt, then cast to List<string>. A failure at any step
                    // ends up in the outer catch.
                    List<string> responseString = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(UrlDecode(System.Text.Encoding.UTF8.GetString(returnByte))), DataCryptor.getSHA256(encodedpassword)));
                    //** 如果沒有任何次數的話，則跳過此動作
                    if (responseString.Count > 0)
                    {
                        // An empty list, or a first item other than ok in any letter case, ends
                        // the method without closing the form or showing the close button.
                        if (responseString[0].ToLower() == "ok")
                        {
                            // ^^^^教材更新標準流程^^^^
                            // (1)取得遠端此科目的ver       (2)將遠端的題庫 ver 和本機的題庫版本進行比對
                            // (3)更新Subject表            (4)取得遠端此科目之所有題目 
                            // (5)更新SubjectData表        (6)重複動作(2)~(5)
                            string[] newline = new string[] { "!@#" };
                            // Item 1 holds subject records separated by !@#, and each record is
                            // split on $ into id, name and version. "A01$Math$3!@#B02$Art$5" gives
                            // two subjects; the first has id A01, name Math and version 3. Empty
                            // records between separators are dropped.
                            string[] subjectlist = responseString[1].Split(newline, StringSplitOptions.RemoveEmptyEntries);                            
                            // Progress is reported before each subject with the zero-based index,
                            // so the bar stops one step short of full and the status text shows
                            // (0/5) for the first of five subjects.
                            for (int i = 0; i < subjectlist.Length; i++)
                            {
                                //** 每次更新時，重新刷畫進度 
                                InvokeReportProgress(i, subjectlist.Length);
                                string[] subject = subjectlist[i].Split('$');
                                //** 確認下載的科目是否在安裝的清單中，如果沒有，那就不要下載了
                                int ChkSubjectCount = 0;
                                // Counts local Subject rows with this id to decide between adding
                                // the subject and checking its version.
                                using (SQLiteConnection conn = new SQLiteConnection(clsCommon.dbPath))
                                {
                                    conn.Open();
                                    SQLiteDataAdapter SelectDA = new SQLiteDataAdapter("", conn);
                                    string strsql = "SELECT * FROM Subject WHERE subjectid = @subjectid";
                                    SelectDA.SelectCommand.CommandText = strsql;
                                    SelectDA.SelectCommand.Parameters.Add(new SQLiteParameter("@subjectid", subject[0].Trim()));
                                    DataTable dt = new DataTable();
                                    SelectDA.Fill(dt);
                                    ChkSubjectCount = dt.Rows.Count;

                                    conn.Close();
                                }
                                if (ChkSubjectCount == 0)
                                {
                                    // 在本機沒有找到科目, 下載教材內容並新增科目
                                    InvokeUpdateStatus(ClsPublic.str_UpdateQuestions + subject[1] + "(" + i.ToString() + "/" + subjectlist.Length.ToString() + ")" );
                                    // Content is downloaded before the Subject row is written. If
                                    // requestSubject throws, the row is never added and the
                                    // exception leaves the whole loop through the outer catch.
                                    // Errors from the insert itself are ignored.
                                    requestSubject(subject);
                                    using (SQLiteConnection conn = new SQLiteConnection(clsCommon.dbPath))
                                    {
                                        try
                                        {
                                            conn.Open();
                                            SQLiteCommand cmd = new SQLiteCommand();
                                            cmd.CommandText = "insert into Subject (subjectid,subjectname,ver) values (@subjectid,@subjectname,@ver)";
                                            cmd.Parameters.Add(new SQLiteParameter("@subjectid", subject[0].Trim()));
                                            cmd.Parameters.Add(new SQLiteParameter("@subjectname", subject[1].Trim()));
                                            cmd.Parameters.Add(new SQLiteParameter("@ver", subject[2].Trim()));
                                            cmd.Connection = conn;
                                            cmd.ExecuteNonQuery();
                                        }
                                        catch (Exception err)
                                        {
                                        }
                                    }
                                }
                                else
                                {
                                    // 在本機我們有找到科目, 再檢查是否需要下載教材內容
                                    using (SQLiteConnection conn = new SQLiteConnection(clsCommon.dbPath))
                                    {
                                        try
                                        {
                                            conn.Open();
                                            SQLiteCommand cmd = new SQLiteCommand();
                                            cmd.Connection = conn;
                                            // A row with this id and the server's version means
                                            // the content is current; no row means the versions
                                            // differ.
                                            cmd.CommandText = "SELECT subjectid FROM Subject WHERE subjectid = @subjectid and ver= @ver";
                                            cmd.Parameters.Add(new SQLiteParameter("@subjectid", subject[0].Trim()));
                                            cmd.Parameters.Add(new SQLiteParameter("@ver", subject[2].Trim()));
                                            object obj = cmd.ExecuteScalar();

                                            if (obj == null || obj == DBNull.Value)
                                            {
                                                InvokeUpdateStatus(ClsPublic.str_UpdateQuestions + subject[1]);
                                                // Here any failure, including one from
                                                // requestSubject, is swallowed by the catch below.
                                                // The version is then not updated, the loop moves on
                                                // to the next subject, and the subject is downloaded
                                                // again on a later check.
                                                requestSubject(subject);
                                                cmd.Parameters.Clear();
                                                cmd.CommandText = "update Subject set ver=@ver where subjectid=@subjectid";
                                                cmd.Parameters.Add(new SQLiteParameter("@ver", subject[2].Trim()));
                                                cmd.Parameters.Add(new SQLiteParameter("@subjectid", subject[0].Trim()));
                                                cmd.ExecuteNonQuery();
                                            }
                                        }
                                        catch (Exception err)
                                        {
                                        }
                                    }
                                }
                            }

                            //** 檢查更新狀態
                            using (SQLiteConnection conn = new SQLiteConnection(clsCommon.dbPath))
                            {
                                conn.Open();
                                SQLiteDataAdapter SelectDA = new SQLiteDataAdapter("", conn);
                                string strsql = "SELECT * FROM Subject";
                                SelectDA.SelectCommand.CommandText = strsql;
                                DataTable dt = new DataTable();
                                SelectDA.Fill(dt);
                            }

                            //** 檢查更新狀態
                            using (SQLiteConnection conn = new SQLiteConnection(clsCommon.dbPath))
                            {
                                conn.Open();
                                SQLiteDataAdapter SelectDA = new SQLiteDataAdapter("", conn);
                                string strsql = "SELECT * FROM SubjectData";
                                SelectDA.SelectCommand.CommandText = strsql;
                                DataTable dt = new DataTable();
                                SelectDA.Fill(dt);
                            }

                            // Reached only after every subject has been processed with no
                            // exception escaping to the outer catch.
                            InvokeUpdateStatus(ClsPublic.str_AllNewest);
                            InvokeFinishUpdate();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception that escapes, whether from the network, decryption, the cast or
                // requestSubject, is shown in the label, and the close button becomes the only way
                // out.
                InvokeUpdateStatus(err.Message);
                InvokeCloseBtnStatus(true);
            }
        }

        //** 因為是不同的執行緒，所以只能用這個功能來傳遞進度
        private delegate void ReportProgressHandler(int progress, int maxProgress);
        /// <summary>
        /// Invoke runs the target synchronously on the UI thread, so the worker waits until the
        /// control has been updated. The other Invoke helpers follow the same pattern.
        /// </summary>
        private void InvokeReportProgress(int progress, int maxProgress)
        {
            if (this.InvokeRequired)
            {
                ReportProgressHandler h = new ReportProgressHandler(ReportProgress);
                this.Invoke(h, new object[] { progress, maxProgress });
            }
            else
            {
                ReportProgress(progress, maxProgress);
            }
        }

        private void ReportProgress(int progress, int maxProgress)
        {
            // Value is set before Maximum, and it stays in range: the first call sets Value to 0
            // and Maximum to the list length, and every later progress value is below that length.
            progressBar.Value = progress;
            progressBar.Maximum = maxProgress;
        }

        //** Invoke更新URI抓取完畢
        private delegate void FinishUpdateHandler();
        private void InvokeFinishUpdate()
        {
            if (this.InvokeRequired)
            {
                FinishUpdateHandler h = new FinishUpdateHandler(FinishUpdate);
                this.Invoke(h);
            }
            else
            {
                FinishUpdate();
            }
        }
        private void FinishUpdate()
        {
            // Runs on the UI thread and records success before closing the form.
            currentStatus = UPDATE_STATUS.UpdateFinish;
            Close();
        }

        #region 呼叫更新Label

        private delegate void CloseBtnStatusHandler(bool BtnVisible);
        /// <summary>
        /// Called only with true, after an error; the designer starts the button hidden.
        /// </summary>
        private void InvokeCloseBtnStatus(bool BtnVisible)
        {
            if (this.InvokeRequired)
            {
                CloseBtnStatusHandler h = new CloseBtnStatusHandler(CloseBtnStatus);
                this.Invoke(h, new object[] { BtnVisible });
            }
            else
            {
                CloseBtnStatus(BtnVisible);
            }
        }
        private void CloseBtnStatus(bool BtnVisible)
        {
            pbClose.Visible = BtnVisible;
        }

        private delegate void UpdateStatusHandler(string msg);
        private void InvokeUpdateStatus(string msg)
        {
            if (this.InvokeRequired)
            {
                UpdateStatusHandler h = new UpdateStatusHandler(UpdateStatus);
                this.Invoke(h, new object[] { msg });
            }
            else
            {
                UpdateStatus(msg);
            }
        }
        #endregion

        /// <summary>
        /// Asks for one subject's content by sending getExamSource with the subject id and version,
        /// using the same encryption and encoding as checkVersion. Item 0 must be exactly OK, which
        /// is case-sensitive unlike the ok check in checkVersion. Item 1 is stored as the subject's
        /// SubjectData row.
        /// </summary>
        public void requestSubject(string[] subject)
        {
            //** 取得教材
            List<string> sendString = new List<string>();
            sendString.Add("getExamSource");
            sendString.Add(subject[0].Trim());
            sendString.Add(subject[2].Trim());
            //** 取代為使用網頁的方式
            WebClient nc = new WebClient();
            nc.Proxy = ClsPublic.SwebProxy;
            string postData = "qstring=@qstring";
            postData = postData.Replace("@qstring", UrlEncode(Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(sendString), DataCryptor.getSHA256(encodedpassword)))));
            nc.Encoding = Encoding.UTF8;
            byte[] postArray = Encoding.UTF8.GetBytes(postData);
            nc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            byte[] returnByte = nc.UploadData(ClsPublic.BasicUrl + "Mobile/cpcenter.aspx", "POST", postArray);
            List<string> responseString = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(UrlDecode(System.Text.Encoding.UTF8.GetString(returnByte))), DataCryptor.getSHA256(encodedpassword)));
            //** 先做第一層，如果成功，則往下寫
            if (responseString[0] == "OK")
            {
                using (SQLiteConnection conn = new SQLiteConnection(clsCommon.dbPath))
                {
                    try
                    {
                        conn.Open();
                        SQLiteCommand cmd = new SQLiteCommand();
                        cmd.Connection = conn;
                        //** 先做檢查 如果要新增重複的會出現錯誤導致安裝中斷                    
                        cmd.CommandText = "select subjectid from SubjectData where subjectid=@subjectid";
                        cmd.Parameters.Add(new SQLiteParameter("@subjectid", subject[0].Trim()));
                        object obj = cmd.ExecuteScalar();
                        // An existing row is overwritten with the new content. Insert errors are
                        // ignored, while update errors and other database errors are rethrown to
                        // the caller.
                        if (obj == null || obj == DBNull.Value)
                        {
                            try
                            {
                                cmd.Parameters.Clear();
                                cmd.CommandText = "insert into SubjectData (subjectid,subjectdata) values (@subjectid,@subjectdata)";
                                cmd.Parameters.Add(new SQLiteParameter("@subjectid", subject[0].Trim()));
                                cmd.Parameters.Add(new SQLiteParameter("@subjectdata", responseString[1]));
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception err) { }
                        }
                        else
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = "update SubjectData set subjectdata=@subjectdata where subjectid=@subjectid";
                            cmd.Parameters.Add(new SQLiteParameter("@subjectid", subject[0].Trim()));
                            cmd.Parameters.Add(new SQLiteParameter("@subjectdata", responseString[1]));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception err)
                    {
                        throw;
                    }
                }
            }
            else
            {
                // Any reply other than OK throws with the subject name. checkVersion shows this
                // message or swallows it, depending on which branch made the call.
                throw new Exception(ClsPublic.str_UpdateQuestions + "【" + subject[1] + "】" + ClsPublic.str_CameError);
            }
        }

        private void UpdateStatus(string msg)
        {
            lbMsg.Text = msg;
        }

        #region 更動網路
        /// <summary>
        /// Escapes only +, / and =, the characters besides letters and digits that Base64 output
        /// can contain: "ab+/=" becomes "ab%2B%2F%3D".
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
        /// Reverses UrlEncode and also accepts lower-case hex, so both %2B and %2b become +. Other
        /// percent sequences are left as they are.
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

        private void pbClose_Click(object sender, EventArgs e)
        {
            // Closes without setting UpdateFinish, so currentStatus stays Updating.
            Close();
        }       
    }
}
