/*
 * End-to-end xUnit checks of the exam client, mostly against a running Service: intro pages,
 * waiting for the proctor, the exam page layout, and saving and resuming answers. Most tests first
 * log in tw01 of group G001 through LoggedIn. The test plays the proctor by sending open or cancel
 * to svc.Server.Command, often from a threading timer seconds later. Results are read from private
 * fields by reflection, from the static clsMemberInfo and from files the forms write under the
 * program folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Testap;
using Testap_PC;
using TORSALIO.Common;
using TORSALIO.Security;
using WebKit;
using Xunit;

namespace Tests
{
    public class ExamTests
    {
        static string Active(string file)
        {
            return File.ReadAllText(Path.Combine(Application.StartupPath, "Testap", "active", file));
        }

        /// <summary>Syncs the subjects and logs tw01 in, as the program does before the exam.</summary>
        internal static void LoggedIn(frmLogin form, string groupcode = "G001", string username = "tw01", string password = "pass01")
        {
            LoginTests.Sync();
            // QNum and ed are static and outlive earlier tests, so both are reset. With QNum 10,
            // each question type of the sampled exam fits in one block.
            clsMemberInfo.QNum = 10;
            clsMemberInfo.ed = null;
            Assert.True(LoginTests.Login(form, groupcode, username, password));
        }

        internal static WebKitBrowser Browser(Form f)
        {
            return BuildTests.Field<WebKitBrowser>(f, "webBrowser");
        }

        [Fact]
        public void IntroPagesMoveBackAndForthAndStartCloses()
        {
            using (new Service())
            using (frmLogin form = new frmLogin())
            {
                LoggedIn(form);
                frmTestIntro intro = new frmTestIntro("S001", "G001");
                List<string> seen = new List<string>();
                // Each step follows a hybrid: link, which the intro form answers by loading a
                // page, then records the file the browser shows.
                Func<string, Func<bool>> go = url => () => { Browser(intro).Navigate(url); seen.Add(Browser(intro).Url.AbsolutePath); return true; };
                DialogResult r = Modal.Run(intro, go("hybrid:nextintro"), go("hybrid:nextintro"), go("hybrid:nextintro"), go("hybrid:previousintro"), () => { Browser(intro).Navigate("hybrid:starttest"); return true; });
                Assert.Equal(DialogResult.Yes, r);
                Assert.True(intro.IsDisposed || !intro.Visible);
                // There are two intro pages ("1 / 2"). The first next shows INTRO1 and the second
                // INTRO2; the third stays on INTRO2, and previous returns to INTRO1.
                Assert.Equal(new[] { "INTRO1.html", "INTRO2.html", "INTRO2.html", "INTRO1.html" }, seen.Select(Path.GetFileName));
                Assert.Contains("作答方式", Active("INTRO1.html"));
                Assert.Contains("1 / 2", Active("INTRO1.html"));
            }
        }

        [Fact]
        public void WaitingOpensTheExamWhenTheProctorOpensIt()
        {
            using (Service svc = new Service())
            using (frmLogin form = new frmLogin())
            {
                LoggedIn(form);
                frmWaitForExam wait = new frmWaitForExam("G001", "tw01", "pass01", clsMemberInfo.SubjectName, "S001");
                // The timer fires once, 2000 ms in, on a pool thread, and marks tw01's waiting
                // request as opened; the wait form is expected to end then.
                using (new System.Threading.Timer(_ => svc.Server.Command("open tw01@example.com"), null, 2000, Timeout.Infinite))
                    Modal.Run(wait);
                Assert.False(wait.KillCandidate);
                Assert.Equal("王監評", clsMemberInfo.ProctorName);
                ExamData ed = clsMemberInfo.ed;
                // The sample holds 8 questions covering all six types, 2 of them tf, with the
                // subject's 1800 seconds, pass score 60 and tag names.
                Assert.Equal(8, ed.lsSQ.Count);
                Assert.Equal(new[] { "fb", "m", "mt", "s", "sr", "tf" }, ed.lsSQ.Select(q => q.QuestionType).Distinct().OrderBy(t => t));
                Assert.Equal(2, ed.lsSQ.Count(q => q.QuestionType == "tf"));
                Assert.Equal(1800, ed.TotalTime);
                Assert.Equal(60, ed.PassScores);
                Assert.Equal("硬體概念", ed.dictTagMap["T01"]);
            }
        }

        [Fact]
        public void WaitingCanBeLeftWhileTheProctorHasNotOpened()
        {
            using (Service svc = new Service())
            using (frmLogin form = new frmLogin())
            {
                LoggedIn(form);
                // ProctorName is emptied so the last check can show that the waiting never
                // received an opened exam.
                clsMemberInfo.ProctorName = "";
                int ticks = 0;
                // after confirmation and intro the waiting form is closed after its first status
                // checks; the proctor cancels later
                using (MessageBoxes boxes = new MessageBoxes())
                using (new System.Threading.Timer(_ => svc.Server.Command("cancel"), null, 20000, Timeout.Infinite))
                using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    // Ticks run on the test thread while the forms opened by LoginFinish are up.
                    // They confirm the identity form, start the test once the intro has a page,
                    // and close the wait form after 30 visible ticks. At 200 ms a tick that is
                    // about 6 s, well before the cancel sent at 20 000 ms.
                    t.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                        {
                            // Checking for DialogResult None confirms each confirmation form once,
                            // since later ticks may still find it visible.
                            if (f is frmConfirm && f.DialogResult == DialogResult.None) LoginTests.Confirm((frmConfirm)f, true, "A123456789");
                            if (f is frmTestIntro && Browser(f).Url != null) Browser(f).Navigate("hybrid:starttest");
                            if (f is frmWaitForExam && ++ticks > 30) f.Close();
                        }
                    };
                    t.Start();
                    form.LoginFinish();
                    // Leaving the wait early must not be reported as a proctor cancellation, and
                    // the login form must be shown again.
                    Assert.False(boxes.Shown(ClsPublic.str_ProctorCancel));
                }
                Assert.Equal("", clsMemberInfo.ProctorName);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void IntroThatCannotBeLoadedTellsAndCloses()
        {
            // The Service is disposed before the intro is made, so the intro's requests find no
            // running service.
            new Service().Dispose();
            using (MessageBoxes boxes = new MessageBoxes())
            {
                frmTestIntro intro = new frmTestIntro("S001", "G001");
                int ticks = 0;
                Modal.Run(intro, () => ++ticks > 25, () => { typeof(frmTestIntro).GetField("bClose", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(intro, true); intro.Close(); return true; });
                Assert.True(boxes.Shown(ClsPublic.str_ComeError));
                Assert.True(ticks <= 25);
            }
        }

        [Fact]
        public void WaitingEndsWhenTheProctorCancelsAndTheServiceIsTold()
        {
            using (Service svc = new Service())
            using (frmLogin form = new frmLogin())
            {
                LoggedIn(form);
                frmWaitForExam wait = new frmWaitForExam("G001", "tw01", "pass01", clsMemberInfo.SubjectName, "S001");
                using (new System.Threading.Timer(_ => svc.Server.Command("cancel"), null, 2000, Timeout.Infinite))
                    Modal.Run(wait);
                Assert.True(wait.KillCandidate);
                // The cancelled request stays listed until the client tells the service it is
                // leaving. NotifyServerOffline is private, so it is invoked through reflection,
                // and tw01's entry must then be gone.
                Assert.Contains("tw01@example.com", svc.Server.Command("list"));
                typeof(frmLogin).GetMethod("NotifyServerOffline", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, null);
                Assert.DoesNotContain("tw01@example.com", svc.Server.Command("list"));
            }
        }

        [Fact]
        public void WaitingShowsTheServicesError()
        {
            using (new Service())
            using (frmLogin form = new frmLogin())
            {
                LoggedIn(form);
                // The wrong password goes both into clsMemberInfo and into the form's arguments,
                // so the service rejects the proctor request with its 帳密驗證失敗 error.
                clsMemberInfo.Password = "wrong";
                frmWaitForExam wait = new frmWaitForExam("G001", "tw01", "wrong", clsMemberInfo.SubjectName, "S001");
                Label msg = BuildTests.Field<Label>(wait, "waitMsg");
                // The label must carry the program's own error text along with the service's; the
                // second step closes the form once the text appears.
                Modal.Run(wait, () => msg.Text.Contains("帳密驗證失敗"), () => { wait.Close(); return true; });
                Assert.Contains(ClsPublic.str_ComeError, msg.Text);
            }
        }

        /// <summary>The exam panel of tw01's sampled exam, loaded as frmLogin opens it.</summary>
        internal static TestapPanel Panel()
        {
            TestapPanel panel = new TestapPanel();
            panel.Show();
            return panel;
        }

        static List<TestapPanel.QuestionRecord> Records(TestapPanel panel)
        {
            return BuildTests.Field<List<TestapPanel.QuestionRecord>>(panel, "QR");
        }

        [Fact]
        public void MainPageNumbersEveryQuestionInBlocksOfQNumPerType()
        {
            using (new Service())
            using (frmLogin form = new frmLogin())
            {
                LoggedIn(form);
                new ExamData(new Candidate());
                using (TestapPanel panel = Panel())
                {
                    string main = Active("main.html");
                    // With QNum 10 each type forms one block, in the order tf, s, m, sr, mt, fb.
                    // The numbering then runs on across blocks from 1 to 8.
                    Assert.Equal(new[] { "tf", "s", "m", "sr", "mt", "fb" }, Regex.Matches(main, "class=\"block\" data-block=\"\\d+\" data-qtype=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
                    List<int> numbers = Regex.Matches(main, "data-qid=\"\\w+\">\\s*<p>(\\d+)\\.").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToList();
                    Assert.Equal(Enumerable.Range(1, 8), numbers);
                    Assert.Contains("initQuestion(1,'tf');", main);
                    Assert.Contains("var total = 1800;", main);
                    Assert.Equal(8, Regex.Matches(main, "<button class=\"question").Count);
                }

                // With QNum 1 every question gets its own block, so 8 questions give blocks 1 to 8
                // instead of the 6 type blocks above.
                clsMemberInfo.QNum = 1;
                using (TestapPanel panel = Panel())
                {
                    string main = Active("main.html");
                    Assert.Equal(Enumerable.Range(1, 8).Select(i => i.ToString()), Regex.Matches(main, "data-block=\"(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
                    Assert.Equal(Enumerable.Range(1, 8), Regex.Matches(main, "data-qid=\"\\w+\">\\s*<p>(\\d+)\\.").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)));
                }
            }
        }

        [Fact]
        public void AnswersAreRecordedSavedAndResumedAndThePanelStaysOpen()
        {
            using (new Service())
            using (frmLogin form = new frmLogin())
            {
                LoggedIn(form);
                ExamData ed = new ExamData(new Candidate());
                string s = ed.lsSQ.First(q => q.QuestionType == "s").QuestionId;
                string m = ed.lsSQ.First(q => q.QuestionType == "m").QuestionId;
                string tf = ed.lsSQ.First(q => q.QuestionType == "tf").QuestionId;
                TestapPanel panel = Panel();
                WebKitBrowser browser = Browser(panel);
                // A select: link carries what the page sends for an answer: the type, question id,
                // remaining seconds, chosen option ids and whether the choice is withdrawn.
                browser.Navigate("select:type:s,qid:" + s + ",time:1790,sid:" + s + "O1,cancel:false");
                browser.Navigate("select:type:s,qid:" + s + ",time:1780,sid:" + s + "O2,cancel:false");
                browser.Navigate("select:type:m,qid:" + m + ",time:1770,sid:" + m + "O1,cancel:false");
                browser.Navigate("select:type:m,qid:" + m + ",time:1760,sid:" + m + "O2,cancel:false");
                browser.Navigate("select:type:m,qid:" + m + ",time:1750,sid:" + m + "O1,cancel:true");
                browser.Navigate("select:type:sr,qid:Q401,time:1740,sid:Q401S2+Q401S1+Q401S3,cancel:false");
                browser.Navigate("select:type:sr,qid:Q401,time:1730,sid:Q401S1+Q401S2+Q401S3,cancel:false");
                browser.Navigate("select:type:mt,qid:Q501,time:1720,sid:Q501M1+Q501M2,cancel:false");
                browser.Navigate("select:type:fb,qid:Q601,time:1710,sid:0+1,cancel:false");
                browser.Navigate("select:type:tf,qid:" + tf + ",time:1705,sid:" + tf + "O1,cancel:false");
                browser.Navigate("select:type:tf,qid:" + tf + ",time:1700,sid:" + tf + "O2,cancel:false");
                // Records follow the order in which questions were first answered. The s, sr, mt
                // and tf answers keep their latest value, so tf's O1 then O2 gives O2. In the
                // multiple-choice answer, cancel:true took O1 out and left O2.
                string[] expected = { "s " + s + "O2", "m " + m + "O2", "sr Q401S1+Q401S2+Q401S3", "mt Q501M1+Q501M2", "fb 0+1", "tf " + tf + "O2" };
                Assert.Equal(expected, Records(panel).Select(r => r.QuestionType + " " + r.QuestionSelect));
                // The s question was answered with 1790 and then 1780 seconds left out of 1800,
                // and its record holds 20 seconds.
                Assert.Equal(20, Records(panel)[0].QuestionTime);

                string dat = Path.Combine(Application.StartupPath, "exam.dat");
                // exam.dat holds Base64 of a sealed string list whose key is the MD5 of today's
                // date, '_' and the email. The key must be built exactly as the program builds it;
                // '/' in the format is the current culture's date separator.
                List<string> saved = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(File.ReadAllText(dat)), DataCryptor.getMD5(DateTime.Now.ToString("yyyy/MM/dd") + "_" + clsMemberInfo.Email)));
                Assert.StartsWith("Totaltime=1700;type=s,qid=" + s, saved[1]);

                // Close leaves the panel open and visible during an exam, so it is disposed
                // explicitly.
                panel.Close();
                Assert.False(panel.IsDisposed);
                Assert.True(panel.Visible);
                panel.Dispose();

                // A restart of the same exam on the same day resumes from exam.dat.
                new ExamData(new Candidate());
                using (TestapPanel resumed = Panel())
                {
                    // A same-day restart finds exam.dat and restores the answers and the same
                    // questions instead of a new sample, and the file is kept afterwards.
                    Assert.Equal(expected, Records(resumed).Select(r => r.QuestionType + " " + r.QuestionSelect));
                    Assert.Equal(ed.lsSQ.Select(q => q.QuestionId), clsMemberInfo.ed.lsSQ.Select(q => q.QuestionId));
                    Assert.True(File.Exists(dat));
                }
            }
        }
    }
}
