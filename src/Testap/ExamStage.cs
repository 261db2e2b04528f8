/*
 * Enumerates three login stages; Login, being zero, is the default.
 */
using System.Data.SQLite;

namespace Testap
{
    public enum ExamStage
    {
        Login,
        Login_Finish,
        Login_Fail
    }
}
