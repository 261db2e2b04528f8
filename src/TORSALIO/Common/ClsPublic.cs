/*
 * Holds the client's shared static state: UI message text, images, web addresses, a translation
 * from traditional-script server error fragments to simplified-script messages, and the network
 * probe that decides whether requests go direct or through the system proxy. CheckInternet is the
 * entry point for the probe. It calls the two connect tests against a fixed portal address and
 * stores its decision in SwebProxy, which the member login hands to its WebClient. A marker file
 * in the user's Personal folder records that the proxy route worked, so the next run tries that
 * route first. Every probe swallows exceptions and reports false instead of throwing.
 */
using System;
using System.Net;
using WebKit;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SQLite;

using System.IO;


namespace TORSALIO.Common
{
    /// <summary>
    /// 公用函数类
    /// </summary>
    class ClsPublic
    {
        public ClsPublic()
        { 
        }

        /// <summary>
        /// Matches by substring in a fixed order and returns the first hit, so a message holding
        /// two known fragments gets the earlier one's text; anything unmatched comes back
        /// unchanged. Every translated result starts with "ERROR=", the same prefix-and-equals form
        /// that Login splits on to get the text it shows. A null errmsg throws at the first
        /// Contains.
        /// </summary>
        public static string ErrorTranslationCN(string errmsg)
        {
            if (errmsg.Contains("參數錯誤，無法驗證"))
                return "ERROR=参数错误，无法验证!";
            else if (errmsg.Contains("發生不明原因錯誤"))
                return "ERROR=发生不明原因错误!";
            else if (errmsg.Contains("找不到這個群組編號"))
                return "ERROR=找不到这个群组编号，请确认群组编号正确且目前可使用!";
            else if (errmsg.Contains("沒有序號可以使用"))
                return "ERROR=目前这个考场已经没有序号可以使用，请联络辖区业务处理。";
            else if (errmsg.Contains("帳號驗證失敗"))
                return "ERROR=账号验证失败!";
            else if (errmsg.Contains("資料重複"))
                return "ERROR=数据重复，成绩上传失败！！";
            else if (errmsg.Contains("成績上傳失敗"))
                return "ERROR=成绩上传失败!";
            else if (errmsg.Contains("帳號或密碼錯誤"))
                return "ERROR=账号或密码错误!";
            else if (errmsg.Contains("帳密驗證失敗"))
                return "ERROR=帐密验证失败!";
            else if (errmsg.Contains("成績重複上傳"))
                return "ERROR=成绩重复上传!";
            else if (errmsg.Contains("帳號或密碼不正確"))
                return "ERROR=账号或密码不正确!";
            else
                return errmsg;
        }

        /// <summary>
        /// Every probe below requests this address, and it is also the URI handed to the default
        /// proxy to ask which route it would take.
        /// </summary>
        private static string torsalioWeb = "http://portal.example/";

        public static bool LoginClose = false;
        /// <summary>
        /// These message texts are shared by the forms; as static fields that are not readonly,
        /// they can be reassigned at run time.
        /// </summary>
        public static String str_IsOpen = "系統已開啟!";
        public static String str_Internet_problem = "請檢查您的網路連線!";
        public static String str_StartTest = "開始考試";
        public static String str_ProctorCancel = "監評已取消您本次的考試";
        public static String str_InternetErrorNoUpload = "網路連線異常，無法上傳成績！\n請將系統重新開啟後 進行成績補上傳！";
        public static String str_FindUpload = "發現未上傳的成績，是否上傳成績？";
        public static String str_UploadScoreTitle = "上傳成績？";
        public static String str_InternetErrorUploadFail = "資料連線異常，成績上傳失敗！";
        public static String str_InternetErrorTitle = "連線異常";

        public static String str_DoDelete = "是否刪除這些成績檔？";
        public static String str_DeleteFileTitle = "刪除成績？";
        public static String str_ComeError = "發生錯誤：";

        public static String strForgotPassword = "忘記密碼？";
        public static String strRegister = "註冊新帳號";
        /// <summary>
        /// Resource images and icons are read once, when the class is first touched, and the same
        /// instances are shared by every user of these fields.
        /// </summary>
        public static Bitmap imgLoginBtn = Testap_PC.Properties.Resources._03_bt_login;

        public static String str_NoSubjectCanTest = "目前該科目無試題可進行考試";
        public static String str_CheckSoftwareNewVersion = "檢查目前軟體是否為最新版本...";
        public static String str_CheckAllSubjectVersion = "檢查所有科目版本...";
        public static String str_UpdateQuestions = "更新試題：";
        public static String str_AllNewest = "目前所有的科目已經是最新的";
        public static String str_CameError = "發生錯誤";

        public static String str_CheckUpdate = "檢查更新中...";

        public static String str_PleaseReloginOrContactUs = "\n請關閉本畫面並重新登入一次，如仍出現相同問題請聯繫承辦業務人員。";
        public static String str_proctorIsCancelTest = "監評已經取消測驗";

        public static String str_SureClose = "確定關閉嗎？";
        public static String str_Close = "關閉";

        public static String str_ThisSubjectNoQuestions = "這個科目沒有任何的試題，無法進行考試";

        public static String str_ThankYou = "感謝您參加本次考試。";
        public static String str_NoFinishNoScore = "未完成考試，不計算分數。";

        public static String str_IsDeleteUploadedFile = "請問是否刪除此筆已上傳過的成績檔？";

        public static String str_NoneTestPaper = "此考場考試試卷已經用完無法上傳成績。";

        public static String str_CloseTest = "請問是否關閉目前考試畫面？";
        public static String str_CloseTestTitle = "關閉程式？";

        public static String str_TimesUp = "考試時間到！";

        public static String str_CheckTesterData = "確認考生資料";
        public static String str_PleaseHereEnterID = "請在此輸入您的身分證字號！";
        public static String str_PleaseEnterID = "請輸入您的身分證字號！";
        public static String str_IDerror = "您的身份證字號有誤";

        #region 顏色色碼
        // 灰色
        public static System.Drawing.Color colorReportBottomMove = System.Drawing.Color.Gainsboro;
        #endregion

        #region 連結url
        /// <summary>
        /// Service paths are appended to this base; Login adds "Mobile/1ICTIDChecker.aspx" to it,
        /// so it must end with a slash.
        /// </summary>
        public static string BasicUrl = "http://exam.example/TORSALIOWebService/";
        public static string str_Register = "http://exam.example/MemberRegister.aspx"; //註冊網址
        public static string str_forgetpwd = "http://exam.example/ForgetPWD.aspx"; //忘記密碼網址

        public static string str_glad_world = "http://exam.example/";
        public static String TestapZipRoot = "\\data\\testap_care.zip";
        #endregion

        public static Icon iconCompany = Testap_PC.Properties.Resources.CARE_Taiwan_ICON;
        public static Bitmap imgLoading = Testap_PC.Properties.Resources.banner_loading_care;
        public static Bitmap imgConfirmBG = Testap_PC.Properties.Resources._02_bg_care;
        public static Bitmap imgLoginClose = Testap_PC.Properties.Resources._01_bt_close_care;

        /// <summary>
        /// Holds the route chosen by CheckInternet: null means connect directly, otherwise the
        /// proxy built by GetProxyDefault. Login assigns it to WebClient.Proxy, where null also
        /// means no proxy.
        /// </summary>
        public static System.Net.WebProxy SwebProxy = null;

        #region 取得Proxy
        /// <summary>
        /// Asks the system default proxy which URI it would use for the portal. GetProxy returns
        /// the same URI when the address is bypassed or no proxy is set, and Uri's == compares by
        /// value, so equal means direct. Any exception counts as no proxy.
        /// </summary>
        public static bool IsProxyUsed()
        {
            try
            {
                Uri u1 = new Uri(torsalioWeb);
                WebProxy x1 = WebProxy.GetDefaultProxy();
                x1.Credentials = CredentialCache.DefaultCredentials;
                x1.UseDefaultCredentials = true;
                Uri u2 = x1.GetProxy(u1);

                if (u2 == u1)
                { //無proxy
                    return false;
                }
                else
                {//有proxy
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Rebuilds a WebProxy from the default proxy's address and port, bypassing local addresses
        /// and sending the default credentials. When no proxy is configured, Address is null, the
        /// Port lookup throws, and the method returns null, which as SwebProxy means a direct
        /// connection.
        /// </summary>
        public static System.Net.WebProxy GetProxyDefault()
        {
            try
            {
                string ProxyUrl = WebProxy.GetDefaultProxy().Address + ":" + WebProxy.GetDefaultProxy().Address.Port.ToString();
                System.Net.WebProxy proxy = new System.Net.WebProxy(ProxyUrl, true, new string[] { }, CredentialCache.DefaultCredentials);
                return proxy;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns whatever CheckInternet last stored; it is null until that has run or when it
        /// chose the direct route.
        /// </summary>
        public static System.Net.WebProxy GetWebProxy()
        {
            return SwebProxy;
        }

        /// <summary>
        /// Succeeds only if a read stream to the portal opens through the rebuilt default proxy.
        /// The stream is disposed at once, since reaching the server is all that is tested. Without
        /// a configured proxy the address lookup throws and the result is false.
        /// </summary>
        public static bool IsUsedProxyToconnect()
        {
            try
            {
                using (WebClient ws = new WebClient())
                {
                    ws.Credentials = CredentialCache.DefaultNetworkCredentials;
                    string ProxyUrl = WebProxy.GetDefaultProxy().Address + ":" + WebProxy.GetDefaultProxy().Address.Port.ToString();
                    System.Net.WebProxy proxy = new System.Net.WebProxy(ProxyUrl, true, new string[] { }, CredentialCache.DefaultCredentials);
                    ws.Proxy = proxy;
                    using (ws.OpenRead(torsalioWeb))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Runs the same test with Proxy set to null, which makes WebClient skip every proxy,
        /// including the system default.
        /// </summary>
        public static bool IsWithoutProxyToconnect()
        {
            try
            {
                using (WebClient ws = new WebClient())
                {
                    ws.Proxy = null;
                    using (ws.OpenRead(torsalioWeb))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// The order of attempts depends on the marker file. With the marker, the proxy is tried
        /// first; if that fails, the marker is deleted and the direct route is tried. Without the
        /// marker, the direct route is tried first, then the proxy, and a proxy success creates the
        /// marker so the next call starts there. Each success stores the matching route in
        /// SwebProxy. When both routes fail, SwebProxy keeps its previous value and the result is
        /// false.
        /// </summary>
        public static bool CheckInternet()
        {
            try
            {
                string proxyFilename = @"\1proxy.inf";
                if (File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + proxyFilename))
                {
                    if (IsUsedProxyToconnect())
                    {
                        SwebProxy = GetProxyDefault();
                        return true;
                    }
                    else
                    {
                        // The marker is deleted before the direct test, so even if that test also
                        // fails, the next call starts with the direct route.
                        File.Delete(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + proxyFilename);
                        if (IsWithoutProxyToconnect())
                        {
                            SwebProxy = null;
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (IsWithoutProxyToconnect())
                    {
                        SwebProxy = null;
                        return true;
                    }
                    if (IsUsedProxyToconnect())
                    {
                        SwebProxy = GetProxyDefault();
                        // Close releases the stream that File.Create returns, so the empty marker
                        // is not left open.
                        File.Create(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + proxyFilename).Close();
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        #endregion
    }
}
