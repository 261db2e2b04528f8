/*
 * Asks the exam service for its current version and tells whether it is newer than the running
 * assembly. The request is a one-item string list. It is serialized, sealed with DataCryptor under
 * the SHA-256 hex of encodedpassword, and sent as Base64 in a form field through ClsPublic's
 * proxy. The reply is opened by the same steps in reverse under the same key. UrlEncode and
 * UrlDecode touch only +, / and =, the characters Base64 adds to letters and digits.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using TORSALIO.Common;
using TORSALIO.Security;

namespace TORSALIO.OneSystem.Modules
{
    /// <summary>
    /// 軟體版本檢查
    /// </summary>
    public class UPBAP001
    {
        //** 版本查詢用的密碼
        private string encodedpassword = "VERSION_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// 向服務端查詢最新版本，比執行中的版本新時傳回 true
        /// </summary>
        public bool IsNewVersionAvailable()
        {
            List<string> sendString = new List<string>();
            sendString.Add("getversion");
            WebClient nc = new WebClient();
            nc.Proxy = ClsPublic.SwebProxy;
            string postData = "qstring=@qstring";
            // The body is built inside out: the list's BinaryFormatter bytes are encrypted with
            // the IV in front, Base64-encoded and escaped, and the result replaces the @qstring
            // marker, so the body reads qstring= followed by the sealed text.
            postData = postData.Replace("@qstring", UrlEncode(Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(sendString), DataCryptor.getSHA256(encodedpassword)))));
            nc.Encoding = Encoding.UTF8;
            byte[] postArray = Encoding.UTF8.GetBytes(postData);
            nc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            // UploadData sends postArray as the POST body and throws a WebException on a network
            // or HTTP failure, which is not caught here and reaches the caller.
            byte[] returnByte = nc.UploadData(ClsPublic.BasicUrl + "Mobile/cpcenter.aspx", "POST", postArray);
            // The reply is undone in reverse order with the same key string, so the service must
            // seal its answer under the same password; a key mismatch surfaces as an exception
            // from Decrypt or from deserialization.
            List<string> responseString = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(UrlDecode(Encoding.UTF8.GetString(returnByte))), DataCryptor.getSHA256(encodedpassword)));
            // Element 0 is a status compared in lower case, so "OK" and "ok" both pass; any other
            // status throws with the combined message.
            if (responseString[0].ToLower() != "ok")
                throw new Exception(ClsPublic.str_CheckSoftwareNewVersion + ClsPublic.str_CameError);
            return new Version(responseString[1]) > Assembly.GetExecutingAssembly().GetName().Version;
        }

        #region 更動網路
        public string UrlEncode(string FileData)
        {
            // For example "a+b/c=" becomes "a%2Bb%2Fc%3D"; '%' itself is left alone, which holds
            // because Base64 text never contains it.
            FileData = FileData.Replace("+", "%2B");
            FileData = FileData.Replace("/", "%2F");
            FileData = FileData.Replace("=", "%3D");
            FileData = FileData.Replace("+", "%2b");
            FileData = FileData.Replace("/", "%2f");
            FileData = FileData.Replace("=", "%3d");

            return FileData;
        }

        public string UrlDecode(string FileData)
        {
            // Both upper- and lower-case hex escapes are undone, so "%2b" and "%2B" both give "+";
            // text without escapes comes back unchanged, so a reply sent as plain Base64 also
            // decodes.
            FileData = FileData.Replace("%2B", "+");
            FileData = FileData.Replace("%2F", "/");
            FileData = FileData.Replace("%3D", "=");
            FileData = FileData.Replace("%2b", "+");
            FileData = FileData.Replace("%2f", "/");
            FileData = FileData.Replace("%3d", "=");
            return FileData;
        }
        #endregion
    }
}
