/*
 * Checks that the update form copies subjects from the exam service into the local SQLite database
 * and runs its version check. RunUpdateCheck shows frmCheckUpdate without blocking and waits until
 * a condition on that form holds; the tests then read the database with Scalar. Each test steers
 * the sync through the service's data files, using Service.Set or a file written in place. The
 * cases are a raised subject version, a malformed subject file, a newer program version, and a
 * stopupdate.txt in the program folder.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Testap;
using Testap_PC;
using TORSALIO.Security;
using Xunit;

namespace Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Each call opens its own connection to the program's database. Convert.ToString turns a
        /// null result into an empty string, so a missing row compares as "".
        /// </summary>
        static string Scalar(string sql)
        {
            using (SQLiteConnection cn = new SQLiteConnection(clsCommon.dbPath))
            {
                cn.Open();
                return Convert.ToString(new SQLiteCommand(sql, cn).ExecuteScalar());
            }
        }

        /// <summary>
        /// The form is returned undisposed, so callers can read its controls; the 30 is the wait
        /// limit passed to PumpUntil.
        /// </summary>
        internal static frmCheckUpdate RunUpdateCheck(Func<frmCheckUpdate, bool> until)
        {
            frmCheckUpdate f = new frmCheckUpdate();
            f.Show();
            BuildTests.PumpUntil(() => until(f), 30);
            return f;
        }

        [Fact]
        public void UpdateCheckInsertsMissingSubjectsAndRedownloadsAChangedVersion()
        {
            using (Service svc = new Service())
            {
                RunUpdateCheck(f => f.currentStatus == frmCheckUpdate.UPDATE_STATUS.UpdateFinish);
                // The two rows show that the subjects the service offers were inserted into a
                // Subject table left empty by the Service constructor.
                Assert.Equal("2", Scalar("select count(*) from Subject"));
                Assert.Equal("電腦基礎概論", Scalar("select subjectname from Subject where subjectid='S001'"));
                string before = Scalar("select subjectdata from SubjectData where subjectid='S001'");

                // The backslash is swapped for the platform's separator so the relative path also
                // resolves off Windows. Raising ver to 2 makes the second check fetch S001 again.
                svc.Set(@"subjects\S001.xml".Replace('\\', Path.DirectorySeparatorChar), "ver", "2");
                frmCheckUpdate again = RunUpdateCheck(f => f.currentStatus == frmCheckUpdate.UPDATE_STATUS.UpdateFinish);
                Assert.Equal("2", Scalar("select ver from Subject where subjectid='S001'"));
                Assert.NotEqual(before, Scalar("select subjectdata from SubjectData where subjectid='S001'"));
                // A finished check disposes its own form.
                Assert.True(again.IsDisposed);
            }
        }

        [Fact]
        public void AFailingSyncIsToldAndOffersClose()
        {
            using (Service svc = new Service())
            {
                // The unterminated XML makes the S002 subject fail to load during the sync.
                File.WriteAllText(Path.Combine(svc.DataPath, "subjects", "S002.xml"), "<subject");
                frmCheckUpdate f = RunUpdateCheck(x => BuildTests.Field<PictureBox>(x, "pbClose").Visible);
                Assert.True(BuildTests.Field<PictureBox>(f, "pbClose").Visible);
                // On failure the close button appears while the status stays Updating and never
                // reaches UpdateFinish.
                Assert.Equal(frmCheckUpdate.UPDATE_STATUS.Updating, f.currentStatus);
                f.Dispose();
            }
        }

        [Fact]
        public void ANewerVersionStartsTheUpdater()
        {
            using (Service svc = new Service())
            {
                string log = Path.Combine(Application.StartupPath, "update.log");
                // The old log is removed first, so the log existing afterwards proves that this
                // run started the updater.
                File.Delete(log);
                svc.Set("service.xml", "version", "9.0.0.0");
                frmCheckUpdate f = RunUpdateCheck(x => File.Exists(log));
                // The failure message adds the form's status text and the folder's file list.
                Assert.True(File.Exists(log), Application.StartupPath + " " + BuildTests.Field<Label>(f, "lbMsg").Text + string.Join(",", Directory.GetFiles(Application.StartupPath)));
                Assert.Equal(frmCheckUpdate.UPDATE_STATUS.Updating, f.currentStatus);
                f.Dispose();

                // A stopupdate file skips the version check with its warning; the subjects sync.
                File.Delete(log);
                string stop = Path.Combine(Application.StartupPath, "stopupdate.txt");
                // Only the file's presence matters; it is written empty.
                File.WriteAllText(stop, "");
                using (MessageBoxes boxes = new MessageBoxes())
                {
                    RunUpdateCheck(x => x.currentStatus == frmCheckUpdate.UPDATE_STATUS.UpdateFinish);
                    Assert.True(boxes.Shown("不檢查最新版本"));
                }
                File.Delete(stop);
                // No update.log appears, so the updater did not start while the warning was shown.
                Assert.False(File.Exists(log));
                Assert.Equal("2", Scalar("select count(*) from Subject"));
            }
        }
    }
}
