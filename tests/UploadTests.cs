/*
 * Plays a whole exam from login to hand-in through the exam panel's hybrid: navigation, then
 * checks what reaches the service and the program's upload folder. Finish logs in, builds the
 * right answers from ExamData with CheckAnswer, can override some of them, and navigates the panel
 * to hand them in. Stored then reads the one result XML the service kept for a group. The tests
 * cover scoring per question type, a time-up, a group whose ticket runs out, a refused duplicate,
 * a failed store, and a result kept while the service is down and sent at the next start. The last
 * two tests speak raw HTTP over TCP to TestapServer and HttpProcessor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Testap;
using Testap_PC;
using TORSALIO.Common;
using Xunit;

namespace Tests
{
    public class UploadTests
    {
        /// <summary>
        /// Path.Combine ignores an empty last part, so Upload() is the upload folder itself and
        /// Upload(name) is a file in it.
        /// </summary>
        static string Upload(string file = "")
        {
            return Path.Combine(Application.StartupPath, "upload", file);
        }

        /// <summary>The right answers of every sampled question, as finishExam hands them in, with some
        /// questions' answers replaced.</summary>
        static string CheckAnswer(ExamData ed, Dictionary<string, string> answers, int used = 100)
        {
            // Each part has the form id={answer, and a multi-part answer joins its pieces with {.
            // For example, an override of N102O1{N102O2 for N102 gives N102={N102O1{N102O2.
            List<string> parts = new List<string>();
            foreach (SampledQuestion q in ed.lsSQ)
            {
                // Only these six types are handled; for any other type right stays null and must
                // be overridden through answers.
                IEnumerable<string> right = null;
                switch (q.QuestionType)
                {
                    case "tf": right = ed.lsTF.Find(x => x.QuestionId == q.QuestionId).lsOptions.Where(o => o.isAnswer).Select(o => o.OptionId); break;
                    case "s": right = ed.lsSingle.Find(x => x.QuestionId == q.QuestionId).lsOptions.Where(o => o.isAnswer).Select(o => o.OptionId); break;
                    case "m": right = ed.lsMultiple.Find(x => x.QuestionId == q.QuestionId).lsOptions.Where(o => o.isAnswer).Select(o => o.OptionId); break;
                    // Ordering questions list their items by AOrder. Matching questions list their
                    // items in lsMO order, and fill-in questions list their accepted answers.
                    case "sr": right = ed.lsSR.Find(x => x.QuestionId == q.QuestionId).lsSO.OrderBy(o => o.AOrder).Select(o => o.SRItemId); break;
                    case "mt": right = ed.lsMI.Find(x => x.QuestionId == q.QuestionId).lsMO.Select(o => o.MIItemId); break;
                    case "fb": right = ed.lsFB.Find(x => x.QuestionId == q.QuestionId).lsAnswers; break;
                }
                // An entry in answers replaces the computed answer for that question. The extra
                // key "time" is never a question id, so it only feeds totaltime.
                parts.Add(q.QuestionId + "={" + (answers != null && answers.ContainsKey(q.QuestionId) ? answers[q.QuestionId] : string.Join("{", right)));
            }
            // totaltime takes the same id={value form, with used as the value.
            return "hybrid:checkanswer?" + string.Join(",", parts) + ",totaltime={" + used;
        }

        /// <summary>Logs in, opens the exam panel and hands the answers in, as the candidate does.</summary>
        static TestapPanel Finish(frmLogin form, string group, string user, string password, Dictionary<string, string> answers, Action beforeFinish = null)
        {
            ExamTests.LoggedIn(form, group, user, password);
            // A fresh ExamData is built so CheckAnswer can read the questions and their right
            // answers.
            ExamData ed = new ExamData(new Candidate());
            TestapPanel panel = ExamTests.Panel();
            // The finish is confirmed first. beforeFinish runs between the confirmation and the
            // hand-in, which is where the offline test stops the service.
            ExamTests.Browser(panel).Navigate("hybrid:confirmfinishexam");
            if (beforeFinish != null) beforeFinish();
            // The time spent defaults to 100 unless answers carries a "time" entry.
            ExamTests.Browser(panel).Navigate(CheckAnswer(ed, answers, answers != null && answers.ContainsKey("time") ? int.Parse(answers["time"]) : 100));
            return panel;
        }

        static XElement Stored(Service svc, string group)
        {
            // Single throws unless the group's results folder holds exactly one file, so each call
            // also asserts that exactly one result was stored.
            return XElement.Parse(File.ReadAllText(Directory.GetFiles(Path.Combine(svc.StorePath, "results", group)).Single()));
        }

        [Fact]
        public void FinishedExamIsScoredUploadedAndReported()
        {
            using (Service svc = new Service())
            using (MessageBoxes boxes = new MessageBoxes())
            using (frmLogin form = new frmLogin())
            {
                TestapPanel panel = Finish(form, "G001", "tw01", "pass01", null);
                XElement result = Stored(svc, "G001");
                // With every right answer handed in, the stored total is 100.
                Assert.Equal("100", result.Attribute("scores").Value);
                Assert.Equal(new[] { "硬體概念", "軟體應用" }, result.Descendants("categoryname").Select(c => c.Value));
                Assert.Empty(result.Descendants("errmsg"));
                Assert.Equal("report.html", Path.GetFileName(ExamTests.Browser(panel).Url.LocalPath));
                // A sent result leaves no loose file in upload, and there is exactly one *_Success
                // folder.
                Assert.Empty(Directory.GetFiles(Upload()));
                Assert.Single(Directory.GetDirectories(Upload(), "*_Success"));
                Assert.False(File.Exists(Path.Combine(Application.StartupPath, "exam.dat")));
                // After the hand-in the panel stays open on report.html, and no time-up message
                // was shown for 100.
                Assert.True(panel.Visible);
                Assert.False(boxes.Shown(ClsPublic.str_TimesUp));

                // Finishing the report shows the thank-you box and disposes the panel, while
                // LoginClose stays false.
                ExamTests.Browser(panel).Navigate("hybrid:finishreport");
                Assert.True(boxes.Shown(ClsPublic.str_ThankYou));
                Assert.True(panel.IsDisposed);
                Assert.False(ClsPublic.LoginClose);
            }
        }

        [Theory]
        [InlineData("N102", "N102O2", true)]
        [InlineData("N102", "N102O1{N102O2", false)]
        [InlineData("N202", "N202O1", false)]
        [InlineData("N301", "N301O1", false)]
        [InlineData("N301", "N301O1{N301O2{N301O3", false)]
        [InlineData("N401", "N401S2{N401S1{N401S3", false)]
        [InlineData("N501", "N501M2{N501M1", false)]
        [InlineData("N601", "sECURE", true)]
        [InlineData("N601", "安全", false)]
        public void ScoringRulesPerType(string qid, string answer, bool right)
        {
            using (Service svc = new Service())
            using (new MessageBoxes())
            using (frmLogin form = new frmLogin())
            {
                // Each row replaces one question's answer in G002's exam; the panel is disposed
                // once the result is stored.
                Finish(form, "G002", "cn01", "pass02", new Dictionary<string, string> { { qid, answer } }).Dispose();
                XElement result = Stored(svc, "G002");
                XElement item = result.Descendants("item").Single(i => i.Attribute("id").Value == qid);
                // A wrong answer costs the whole of that item's scores attribute. An item worth 10
                // that is answered wrong leaves 90, and a right answer leaves 100.
                Assert.Equal(right ? "100" : (100 - int.Parse(item.Attribute("scores").Value)).ToString(), result.Attribute("scores").Value);
                if (right)
                    Assert.Empty(item.Descendants("errmsg"));
                else
                    Assert.NotEqual("", item.Element("errmsg").Attribute("value").Value);
                // The stored useranswer is the handed-in answer with its { separators turned into
                // commas.
                Assert.Equal(answer.Replace("{", ","), item.Attribute("useranswer").Value);
            }
        }

        [Fact]
        public void TimeUpIsToldAndTheTagSummaryUsesTheServicesNames()
        {
            using (Service svc = new Service())
            using (MessageBoxes boxes = new MessageBoxes())
            using (frmLogin form = new frmLogin())
            {
                // With 600 as the time spent, the time-up message is shown, and 600 is stored as
                // totaltime.
                Finish(form, "G002", "cn01", "pass02", new Dictionary<string, string> { { "N102", "N102O1" }, { "time", "600" } }).Dispose();
                Assert.True(boxes.Shown(ClsPublic.str_TimesUp));
                XElement result = Stored(svc, "G002");
                Assert.Equal("600", result.Attribute("totaltime").Value);
                // Each category's percentage is stored with one decimal. Only the N102 override is
                // wrong, and that lowers only the second category.
                Assert.Equal(new[] { "网络基础:100.0", "网络安全:71.4" }, result.Descendants("category").Select(c => c.Element("categoryname").Value + ":" + c.Element("percentage").Value));
                // The error message is stored HTML-encoded, so it is decoded before the
                // comparison.
                Assert.Equal("密码越长越安全。", System.Net.WebUtility.HtmlDecode(result.Descendants("errmsg").Single().Attribute("value").Value));
            }
        }

        [Fact]
        public void UploadAnswersRunOutOfTicketAndDuplicate()
        {
            using (Service svc = new Service())
            using (MessageBoxes boxes = new MessageBoxes())
            using (frmLogin form = new frmLogin())
            {
                // G002 has one ticket: the first result takes it.
                Finish(form, "G002", "cn01", "pass02", null).Dispose();
                // The flag is reset so the next assertion proves that the second hand-in set it.
                ClsPublic.LoginClose = false;
                TestapPanel second = Finish(form, "G002", "cn01", "pass02", new Dictionary<string, string> { { "N101", "N101O2" } });
                Assert.True(boxes.Shown(ClsPublic.str_NoneTestPaper));
                Assert.True(ClsPublic.LoginClose);
                Assert.True(second.IsDisposed);
                // The refused result stays as the one loose file in upload.
                Assert.Single(Directory.GetFiles(Upload()));

                // The first result sent again: the service refuses it; Yes deletes the file.
                string backup = Directory.GetFiles(Directory.GetDirectories(Upload(), "*_Success").Single()).Single();
                string again = Upload(Path.GetFileName(backup));
                File.Copy(backup, again);
                // Upload is called directly with the file's text and its path, without an exam.
                new TestapPanel().Upload(File.ReadAllText(again), again);
                Assert.True(boxes.Shown("資料重複"));
                Assert.True(boxes.Shown(ClsPublic.str_IsDeleteUploadedFile));
                // All boxes are answered Yes, so the refused file is deleted after the question.
                Assert.False(File.Exists(again));

                // The service fails while it stores the result: the candidate is told and the file stays.
                File.Copy(backup, again);
                // Replacing the group's results folder with a file of the same name makes the
                // service fail when it stores the result.
                Directory.Delete(Path.Combine(svc.StorePath, "results", "G002"), true);
                File.WriteAllText(Path.Combine(svc.StorePath, "results", "G002"), "");
                ClsPublic.LoginClose = false;
                new TestapPanel().Upload(File.ReadAllText(again), again);
                Assert.True(boxes.Shown(ClsPublic.str_InternetErrorNoUpload));
                Assert.True(ClsPublic.LoginClose);
                // After this failure the file stays in upload, and LoginClose is set again.
                Assert.True(File.Exists(again));
            }
        }

        [Fact]
        public void WithoutTheServiceTheResultStaysAndIsSentAtTheNextStart()
        {
            // The service is not in a using block, because Finish stops it through beforeFinish
            // just before the hand-in.
            Service down = new Service();
            using (MessageBoxes boxes = new MessageBoxes())
            using (frmLogin form = new frmLogin())
            {
                Finish(form, "G001", "tw01", "pass01", null, down.Dispose).Dispose();
                Assert.True(boxes.Shown(ClsPublic.str_InternetErrorNoUpload));
                Assert.True(ClsPublic.LoginClose);
                string uld = Directory.GetFiles(Upload()).Single();

                // Next start: No, then No keeps the file.
                boxes.Answer = text => DialogResult.No;
                using (frmLogin start = new frmLogin())
                    start.Show();
                Assert.True(boxes.Shown(ClsPublic.str_DoDelete));
                Assert.True(File.Exists(uld));

                // Next start with the service: Yes sends it and the report opens.
                boxes.Answer = text => DialogResult.Yes;
                // false keeps the program's upload folder and local database from the previous
                // step, so the waiting result is found.
                using (Service svc = new Service(false))
                {
                    string report = null;
                    // While the report form is open, the timer reads the page it shows and then
                    // finishes the report to close it; report stays null if no report appeared.
                    using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 })
                    {
                        t.Tick += (s, e) =>
                        {
                            frmExamReport f = Application.OpenForms.OfType<frmExamReport>().FirstOrDefault();
                            // The tick returns early until the report form exists and its browser
                            // has a page loaded.
                            if (f == null || ExamTests.Browser(f).Url == null) return;
                            report = File.ReadAllText(ExamTests.Browser(f).Url.LocalPath);
                            ExamTests.Browser(f).Navigate("hybrid:finishreport");
                        };
                        t.Start();
                        using (frmLogin start = new frmLogin())
                            start.Show();
                    }
                    Assert.Contains("CHEN XIAO-MING", report);
                    Assert.Contains("台北第一考場", report);
                    Assert.Contains("硬體概念", report);
                    Assert.Equal("100", Stored(svc, "G001").Attribute("scores").Value);
                    // Once sent, the file leaves upload, and there is still exactly one *_Success
                    // folder.
                    Assert.False(File.Exists(uld));
                    Assert.Single(Directory.GetDirectories(Upload(), "*_Success"));
                }
            }
        }

        [Fact]
        public void TestapServerServesActiveFilesOnly()
        {
            // Only the active subfolder is meant to be served; secret.txt is placed one level
            // above it to test a climbing path.
            string root = Path.Combine(Path.GetTempPath(), "ts_" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(root + "active");
            File.WriteAllText(root + "active" + Path.DirectorySeparatorChar + "main.html", "<p>main</p>");
            File.WriteAllText(root + "secret.txt", "secret");
            // Binding to port 0 makes the system pick a free port; the listener is stopped right
            // away so TestapServer can bind that port.
            TcpListener probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            TestapServer server = new TestapServer(root, port);
            new Thread(server.listen) { IsBackground = true }.Start();
            Func<string, string> ask = request =>
            {
                // The server starts on its own thread, so the first connects can be refused. Each
                // of the first 20 SocketExceptions waits 100 ms and retries, and the 21st is
                // rethrown.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        using (TcpClient c = new TcpClient("127.0.0.1", port))
                        {
                            byte[] b = Encoding.ASCII.GetBytes(request);
                            c.GetStream().Write(b, 0, b.Length);
                            // ReadToEnd returns only when the server closes the connection, so
                            // each answer is read whole.
                            return new StreamReader(c.GetStream()).ReadToEnd();
                        }
                    }
                    catch (SocketException) when (i < 20)
                    {
                        Thread.Sleep(100);
                    }
                }
            };
            try
            {
                string page = ask("GET /main.html HTTP/1.0\r\n\r\n");
                Assert.StartsWith("HTTP/1.0 200 OK", page);
                Assert.EndsWith("<p>main</p>", page);
                // a page that another request or reader holds open is served too
                using (File.OpenRead(root + "active" + Path.DirectorySeparatorChar + "main.html"))
                    Assert.StartsWith("HTTP/1.0 200 OK", ask("GET /main.html HTTP/1.0\r\n\r\n"));
                // The .. segment would reach secret.txt above active. The 404 answer must not
                // carry its text.
                string climb = ask("GET /../secret.txt HTTP/1.0\r\n\r\n");
                Assert.StartsWith("HTTP/1.0 404", climb);
                Assert.DoesNotContain("secret", climb);
                // A POST with a three-byte body is answered 200.
                Assert.StartsWith("HTTP/1.0 200 OK", ask("POST /x HTTP/1.0\r\nContent-Length: 3\r\n\r\nabc"));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void TestapServerEndsConnectionsTheClientBreaks()
        {
            string root = Path.Combine(Path.GetTempPath(), "ts_" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(root + "active");
            // 8 << 20 is 8,388,608 zero bytes, large enough that sending the page is still under
            // way when the client is gone.
            File.WriteAllBytes(root + "active" + Path.DirectorySeparatorChar + "big.html", new byte[8 << 20]);
            TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            Func<string, TcpClient> accepted = request =>
            {
                // The client connects and the test accepts the server side itself, so
                // HttpProcessor gets a socket whose peer has already left.
                TcpClient c = new TcpClient("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
                TcpClient s = listener.AcceptTcpClient();
                byte[] b = Encoding.ASCII.GetBytes(request);
                c.GetStream().Write(b, 0, b.Length);
                // Shutting down the send side before closing means the server reads the request
                // and then the end of the stream.
                c.Client.Shutdown(SocketShutdown.Send);
                c.Close();
                return s;
            };
            try
            {
                // the client leaves in the middle of the request line
                TcpClient half = accepted("GET /big");
                // "GET /big" has no line end. The processor runs on its own thread so a hang shows
                // up as the 5-second Join failing.
                Thread t = new Thread(new HttpProcessor(half, new TestapServer(root, 0)).process) { IsBackground = true };
                t.Start();
                Assert.True(t.Join(5000));
                // Available throwing ObjectDisposedException shows that the processor closed the
                // socket when it finished.
                Assert.Throws<ObjectDisposedException>(() => half.Client.Available);

                // the client leaves while the page is sent
                TcpClient gone = accepted("GET /big.html HTTP/1.0\r\n\r\n");
                // The TestapServer here never listens; it is passed only to the processor, which
                // runs on this thread and must return while sending the large page to the departed
                // client.
                new HttpProcessor(gone, new TestapServer(root, 0)).process();
                Assert.Throws<ObjectDisposedException>(() => gone.Client.Available);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
