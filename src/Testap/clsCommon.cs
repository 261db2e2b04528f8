/*
 * Holds application-wide settings: the SQLite connection string and the current exam stage, which
 * starts at Login.
 */
using System.Data.SQLite;

namespace Testap
{
    public static class clsCommon
    {
        #region 應用程式狀態
        public static readonly string dbPath = "Data Source=testap.dat";
        public static ExamStage CurrentStage = ExamStage.Login;
        #endregion
    }
}
