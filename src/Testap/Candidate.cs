/*
 * Builds a serializable snapshot of the logged-in candidate. Field initializers copy the current
 * clsMemberInfo values, then the constructor looks the subject up in the local SQLite database to
 * fill in its name and version. Values are read at construction, so later assignments to
 * clsMemberInfo do not reach an existing instance.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Testap
{
    /// <summary>
    /// 考生資料
    /// </summary>
    [Serializable]
    public class Candidate
    {
        /// <summary>
        /// Initializers run before the constructor body, so SubjectId already holds the member's
        /// subject when the query below uses it.
        /// </summary>
        public string Email = clsMemberInfo.Email;
        public string Name = clsMemberInfo.Name;
        public string RoomId = clsMemberInfo.RoomId;
        public string RoomName = clsMemberInfo.RoomName;
        public string GroupCode = clsMemberInfo.GroupCode;
        public string ExaminationGroupName = clsMemberInfo.ExaminationGroupName;
        public string Picture = clsMemberInfo.Picture;
        public string NameOnLicense = clsMemberInfo.NameOnLicense;
        public string SubjectId = clsMemberInfo.SubjectId;
        public int Ver = clsMemberInfo.Ver;
        public string SubjectName="";
        public string TestDate = clsMemberInfo.TestDate;
        public string retakeSubjects = clsMemberInfo.retakeSubjects;

        /// <summary>
        /// 初始化程式實體
        /// </summary>
        public Candidate()
        {
            #region 取得資料庫裡面的科目名稱和科目版次
            using (SQLiteConnection cn = new SQLiteConnection(clsCommon.dbPath))
            {
                cn.Open();
                string cmdText = "select * from Subject where subjectid=@subjectid";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmdText, cn);
                da.SelectCommand.Parameters.Add(new SQLiteParameter("@subjectid",SubjectId));
                DataTable dt = new DataTable();
                da.Fill(dt);
                // With no matching row, SubjectName stays empty and Ver keeps the value copied
                // from clsMemberInfo.
                if (dt.Rows.Count > 0)
                {
                    SubjectName = dt.Rows[0]["subjectname"].ToString();
                    Ver = Convert.ToInt32(dt.Rows[0]["ver"].ToString());
                }
            }
            #endregion
        }
    }
}
