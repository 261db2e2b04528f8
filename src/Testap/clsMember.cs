/*
 * Runs the member login against the exam web service and records the result. A form registers
 * itself with setForm, then calls Login, whose object parameter lets it serve as a thread start.
 * Login encrypts the credentials, posts them, decrypts the reply list, copies its fields into
 * clsMemberInfo and checks that the subject exists in the local database. Failures go back through
 * InvokeLoginFail, which unlocks the inputs and shows a message box; success goes through the
 * OnLoginFinish event. UrlEncode and UrlDecode escape the Base64 characters that break form data.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using TORSALIO.Common;
using TORSALIO.Security;
using Testap_PC;

namespace Testap
{   
    /// <summary>
    /// 登入參數
    /// </summary>
    public class LoginArgs
    {
        /// <summary>
        /// An instance is passed to Login as object; the empty-string defaults mean an unfilled
        /// field is sent as "" rather than null.
        /// </summary>
        public string username = "";
        public string password = "";
        public string groupcode = "";
        public LoginArgs()
        {
        }
    }

    /// <summary>
    /// 會員登入(驗證)
    /// </summary>
    public static class clsMember
    {
        #region 宣告委派與事件
        /// <summary>
        /// 會員登入失敗委派
        /// </summary>
        /// <param name="msg"></param>
        public delegate void LoginFailHandler(string msg);

        /// <summary>
        /// 會員登入成功委派
        /// </summary>
        public delegate void LoginFinishHandler();
        #endregion

        #region 會員登入事件
        /// <summary>
        /// 會員登入成功事件
        /// </summary>
        public static event LoginFinishHandler OnLoginFinish;
        #endregion

        #region 宣告與定義欄位
        static string EncryptString = "";
        /// <summary>
        /// Set by setForm. Login, InvokeLoginFail and LoginFail all dereference it, so it must be
        /// set before Login runs.
        /// </summary>
        static frmLogin Parent = null;

        static string EncodePwd = "YOUR_ENCODE_KEY";

        /// <summary>
        /// Reset at the start of each Login, set true once the server accepts, and cleared again if
        /// the subject lookup fails.
        /// </summary>
        public static bool loginSuccess = false;
        #endregion

        #region 方法：設定父視窗
        public static void setForm(frmLogin parent)
        {
            Parent = parent;
        }
        #endregion

        #region 方法：會員登入及驗證
        /// <summary>
        /// 以非同步方式進行會員登入驗證
        /// </summary>
        /// <param name="oArg"></param>
        public static void Login(object oArg)
        {         
            // Cleared first so a failed attempt never leaves the previous attempt's true in place.
            loginSuccess = false;
            LoginArgs args = (LoginArgs)oArg;

            WebClient ws = new WebClient();
            // A null SwebProxy makes the client connect directly; otherwise requests go through
            // the proxy CheckInternet chose.
            ws.Proxy = ClsPublic.SwebProxy;
            
            string data = @"qstring=";

            List<string> l = new List<string>();
            l.Add(args.username);
            l.Add(args.password);
            l.Add(args.groupcode);

            // The username, password and group code travel as one serialized list, encrypted with
            // a SHA-256 key derived from EncodePwd and then Base64 encoded. The reply is decoded
            // the same way, so both sides must share this key and the list format.
            string loginAccount = Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(l), DataCryptor.getSHA256(EncodePwd)));
            // Base64 can contain '+', '/' and '=', which form data would read as a space or as
            // separators; UrlEncode escapes them.
            data += UrlEncode(loginAccount);

            ws.Headers.Add("User-Agent", "Mozilla/5.0 (Windows; U; Windows NT 5.2; zh-TW; rv:1.9.1.5) Gecko/20141205 Firefox/3.5.5");
            ws.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            List<string> Values;
            try
            {
                // Any transport, Base64, decryption or cast error lands in the catch below, which
                // reports it after the generic error text and stops.
                string rd = Encoding.UTF8.GetString(ws.UploadData(ClsPublic.BasicUrl + "Mobile/1ICTIDChecker.aspx", "POST", Encoding.UTF8.GetBytes(data)));

                Values = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(rd), DataCryptor.getSHA256(EncodePwd)));
            }
            catch (Exception ex)
            {
                InvokeLoginFail(ClsPublic.str_ComeError + ex.Message);
                return;
            }
                       
            // A server error arrives as a first element like "ERROR=message". Split('=') takes the
            // text after the first equals sign, and text after a second one is dropped; for
            // example, "ERROR=A=B" shows only "A".
            if (Values[0].Contains("ERROR"))
            {
                string[] msgs = Values[0].Split('=');
                InvokeLoginFail(msgs[1]);
            }
            else
            {
                loginSuccess = true;

                // The reply must hold at least 15 elements, since indices 0 to 7 and 9 to 14 are
                // copied and index 8 is not read. A shorter list throws
                // ArgumentOutOfRangeException here.
                clsMemberInfo.RoomId = Values[0];
                clsMemberInfo.RoomName = Values[1];
                clsMemberInfo.ExaminationGroupName = Values[2];
                clsMemberInfo.Name = Values[3];
                clsMemberInfo.Email = Values[4];
                clsMemberInfo.Picture = Values[5];
                clsMemberInfo.NameOnLicense = Values[6];
                clsMemberInfo.SubjectId = Values[7];
                clsMemberInfo.TestDate = Values[9];
                clsMemberInfo.retakeSubjects = Values[10];
                clsMemberInfo.IdentityCard = Values[11];
                clsMemberInfo.Language = Values[12];
                clsMemberInfo.Sex = Values[13];
                clsMemberInfo.Birth = Values[14];
                #region 用科目編號抓科目名稱
                using (SQLiteConnection cn = new SQLiteConnection(clsCommon.dbPath))
                {
                    try
                    {
                        cn.Open();
                        SQLiteCommand cmd = new SQLiteCommand("select subjectname from Subject where subjectid=@subjectid", cn);
                        cmd.Parameters.Add(new SQLiteParameter("@subjectid", clsMemberInfo.SubjectId));
                        object answer = cmd.ExecuteScalar();
                        // ExecuteScalar returns null for no row and DBNull for a NULL column. Both
                        // mean the subject is not in the local database, so the login is turned
                        // back into a failure.
                        if (answer != null && answer != DBNull.Value)
                        {
                            clsMemberInfo.SubjectName = Convert.ToString(answer);
                        }
                        else
                        {
                            loginSuccess = false;
                            InvokeLoginFail(ClsPublic.str_NoSubjectCanTest);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        loginSuccess = false;
                        InvokeLoginFail(ex.Message);
                        return;
                    }
                }
                #endregion

                // Off the UI thread, the event is raised through Parent.Invoke so handlers run on
                // the form's thread, and only if something has subscribed.
                if (Parent.InvokeRequired)
                {
                    if (OnLoginFinish != null)
                        Parent.Invoke(OnLoginFinish);
                }
                else
                {
                    OnLoginFinish();
                }
            }
        }

        /// <summary>
        /// UI驗證完成
        /// </summary>
        /// <remarks>
        /// 此函式需以Thread呼叫
        /// </remarks>
        public static void LoginFinish()
        {
            OnLoginFinish();
        }

        /// <summary>
        /// Marshals LoginFail onto the form's thread when needed, passing the message as the single
        /// delegate argument.
        /// </summary>
        public static void InvokeLoginFail(string msg)
        {
            if (Parent.InvokeRequired)
            {
                LoginFailHandler handler = new LoginFailHandler(LoginFail);
                Parent.Invoke(handler, new object[] { msg });
            }
            else
            {
                LoginFail(msg);
            }
        }

        public static void LoginFail(string msg)
        {
            // Unlocks the login inputs before showing the modal box, so the user can retry after
            // dismissing it.
            Parent.LockInputControls(false);
            MessageBox.Show(msg);
        }

        private delegate void ShowMessageHandler(string message);
        public static void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }
        #endregion

        /// <summary>
        /// Escapes only '+', '/' and '=', the characters Base64 uses besides letters and digits;
        /// for example, "ab+/=" becomes "ab%2B%2F%3D". Base64 text never contains '%', so no
        /// existing percent sign can be mistaken for an escape.
        /// </summary>
        public static string UrlEncode(string FileData)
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
        /// Reverses UrlEncode and accepts either hex case, so "%2b" and "%2B" both become '+'.
        /// </summary>
        public static string UrlDecode(string FileData)
        {
            FileData = FileData.Replace("%2B", "+");
            FileData = FileData.Replace("%2F", "/");
            FileData = FileData.Replace("%3D", "=");
            FileData = FileData.Replace("%2b", "+");
            FileData = FileData.Replace("%2f", "/");
            FileData = FileData.Replace("%3d", "=");
            return FileData;
        }
    }
}
