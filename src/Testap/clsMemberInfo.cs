/*
 * Holds the process-wide session record of the logged-in member. Login fills most fields from the
 * service reply and the local subject lookup, and each new Candidate copies them. The fields hold
 * one member at a time, so a new login overwrites the previous values.
 */
namespace Testap
{
    /// <summary>
    /// 會員資料
    /// </summary>
    public static class clsMemberInfo
    {
        public static string Email = "";
        public static string Password = "";
        public static string Name = "";
        public static string RoomId = "";
        public static string RoomName = "";
        public static string GroupCode = "";
        public static string ExaminationGroupName= "";
        public static string Picture = "";
        public static string NameOnLicense = "";
        public static string SubjectId = "";
        public static string SubjectName="";
        /// <summary>
        /// Login does not set Ver; each Candidate replaces its own copy from the Subject table when
        /// a row is found.
        /// </summary>
        public static int Ver = 0;
        public static string TestDate = "";
        public static string retakeSubjects = "";
        public static string ExamHashKey = "";

        public static string ProctorName = "";
        public static string ProctorEmail = "";

        public static int QNum = 10;
        public static ExamData ed = null;

        public static string IdentityCard = "";
        public static string Language   ="";
        public static string Sex = "";
        public static string Birth = "";
    }
}
