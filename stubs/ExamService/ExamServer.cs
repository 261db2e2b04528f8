// Stand-in for the exam web service (ClsPublic.BasicUrl and the portal's connection check), which
// can't be had here. It answers every call of ../shared/service.md on a loopback port, reached by
// the program through the proxy setting (http_proxy=http://127.0.0.1:PORT), in the program's own
// qstring / DataCryptor convention and with the callers' own key strings. It works from its data
// files (data/service.xml: version, groups with tickets, accounts; data/subjects/*.xml: question
// banks with tags, scores, intro pages and sampling settings) and stores what it is sent (ID
// numbers, uploaded results) under its store folder. The proctor's open and cancel come from its
// operator: commands typed on its standard input (open, cancel, list).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Testap_PC;
using TORSALIO.Security;

namespace ExamService
{
    public class ExamServer : HttpServer
    {
        #region key strings of the callers
        static readonly string[] CenterKeys = { "ENCRYPTION_PASSWORD_PLACEHOLDER", "<ENCRYPTION_PASSWORD>", "SERVICE_PASSWORD_PLACEHOLDER", "VERSION_PASSWORD_PLACEHOLDER" };
        static readonly Dictionary<string, string[]> PageKeys = new Dictionary<string, string[]>
        {
            { "cpcenter.aspx", CenterKeys },
            { "1ICTIDChecker.aspx", new[] { "YOUR_ENCODE_KEY" } },
            { "1ICTIDUpdate.aspx", new[] { "ENCRYPTION_KEY_PLACEHOLDER" } },
            { "1CRequestProctor.aspx", new[] { "<ENCRYPTION_PASSWORD>" } },
            { "1CUpdateCandidateStatus.aspx", new[] { "<ENCRYPTION_PASSWORD>" } },
            { "1CProctor.aspx", new[] { "ENCODE_PASSWORD_PLACEHOLDER", "ENCODE_PWD_PLACEHOLDER" } },
            { "1ICTCProductService.aspx", new[] { "ENCODE_PWD_PLACEHOLDER" } },
            { "1ICTGetReportData.aspx", new[] { "ENCRYPTION_KEY_PLACEHOLDER" } },
        };
        const string SubjectKey = "SUBJECT_DATA_PASSWORD_PLACEHOLDER";
        static readonly string[] TextAttributes = { "desc", "itemldesc", "itemrdesc", "fillinblanktext" };
        static readonly Dictionary<string, string> TypeCodes = new Dictionary<string, string>
        {
            { "tf", "tf" }, { "single", "s" }, { "multiple", "m" }, { "sort", "sr" }, { "matchitem", "mt" }, { "fillinblank", "fb" }
        };
        #endregion

        class Session
        {
            public string Key, Email, GroupCode, Status = "0";
        }

        readonly string storePath;
        readonly List<Session> sessions = new List<Session>();
        readonly Random random = new Random();

        public ExamServer(string dataPath, string storePath, int port) : base(dataPath, port)
        {
            this.storePath = storePath;
            Directory.CreateDirectory(Path.Combine(storePath, "results"));
        }

        public static void Main(string[] args)
        {
            string home = AppDomain.CurrentDomain.BaseDirectory;
            ExamServer server = new ExamServer(Path.Combine(home, "data"), Path.Combine(home, "store"), args.Length > 0 ? int.Parse(args[0]) : 8089);
            server.Start();
            Console.WriteLine("exam service stand-in on 127.0.0.1:" + server.port + "; commands: open [email], cancel [email], list");
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.WriteLine(server.Command(line));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on the loopback address, one thread a request, until Stop.</summary>
        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (is_active)
                {
                    try { new Thread(new HttpProcessor(listener.AcceptTcpClient(), this).process).Start(); }
                    catch (SocketException) { }
                }
            }) { IsBackground = true }.Start();
        }

        public int Port { get { return port; } }

        public void Stop()
        {
            is_active = false;
            listener.Stop();
        }

        #region operator
        /// <summary>The proctor's decisions: open or cancel the waiting exams (of one email, or all).</summary>
        public string Command(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            lock (sessions)
            {
                List<Session> chosen = sessions.Where(s => s.Status == "0" && (words.Length < 2 || s.Email == words[1])).ToList();
                switch (words[0])
                {
                    case "open":
                        chosen.ForEach(s => s.Status = "1");
                        return "opened " + chosen.Count;
                    case "cancel":
                        chosen.ForEach(s => s.Status = "-1");
                        return "cancelled " + chosen.Count;
                    case "list":
                        return string.Join(Environment.NewLine, sessions.Select(s => s.Email + " " + s.GroupCode + " " + s.Status));
                }
            }
            return "unknown command: " + words[0];
        }
        #endregion

        #region http
        public override void handleGETRequest(HttpProcessor p)
        {
            p.writeSuccess("text/plain");
            p.outputStream.Write("OK");
        }

        public override void handlePOSTRequest(HttpProcessor p, StreamReader inputData)
        {
            string page = p.http_url.Substring(p.http_url.LastIndexOf('/') + 1);
            string body = inputData.ReadToEnd();
            string qstring = Uri.UnescapeDataString(body.Substring(body.IndexOf('=') + 1));
            string answer;
            if (page == "1ICTCProductService.aspx")
            {
                answer = Upload(Open(qstring, PageKeys[page][0]));
            }
            else
            {
                string key = PageKeys[page].First(k => Open(qstring, k) != null);
                List<string> result = Answer(page, Open(qstring, key));
                answer = Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(result), DataCryptor.getSHA256(key)));
            }
            p.writeSuccess("text/plain");
            p.outputStream.Write(answer);
        }

        static List<string> Open(string qstring, string key)
        {
            try
            {
                return (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(qstring), DataCryptor.getSHA256(key)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        List<string> Answer(string page, List<string> q)
        {
            switch (page)
            {
                case "cpcenter.aspx": return Center(q);
                case "1ICTIDChecker.aspx": return Login(q[0], q[1], q[2]);
                case "1ICTIDUpdate.aspx":
                    File.AppendAllText(Path.Combine(storePath, "ids.txt"), q[1] + "\t" + q[0] + "\n");
                    return new List<string> { "yes" };
                case "1CRequestProctor.aspx": return RequestProctor(q[0], q[1], q[2]);
                case "1CUpdateCandidateStatus.aspx": return CandidateStatus(q[0], q[1]);
                case "1CProctor.aspx":
                    lock (sessions) sessions.RemoveAll(s => s.GroupCode == q[0] && s.Email == q[2]);
                    return new List<string> { "OK" };
                case "1ICTGetReportData.aspx": return ReportData(q[0], q[1]);
            }
            return new List<string> { "ERROR=參數錯誤，無法驗證" };
        }

        List<string> Center(List<string> q)
        {
            switch (q[0])
            {
                case "getversion":
                    return new List<string> { "OK", Service().Attribute("version").Value };
                case "getsubjectlist":
                    return new List<string> { "OK", string.Join("!@#", Subjects().Select(s => s.Attribute("subjectid").Value + "$" + s.Attribute("subjectname").Value + "$" + s.Attribute("ver").Value)) };
                case "getExamSource":
                    {
                        XElement subject = Subject(q[1]);
                        if (subject == null) return new List<string> { "ERROR=找不到科目" };
                        subject.Descendants("intro").Remove();
                        foreach (XAttribute a in subject.Descendants().Attributes().Where(a => TextAttributes.Contains(a.Name.LocalName)))
                            a.Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(a.Value));
                        foreach (XElement d in subject.Descendants("desc"))
                            d.Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(d.Value));
                        return new List<string> { "OK", Convert.ToBase64String(DataCryptor.Encrypt(Encoding.UTF8.GetBytes(subject.ToString()), SubjectKey)) };
                    }
                case "getsubjectinfo":
                    {
                        XElement subject = Subject(q[1]);
                        if (subject == null || Group(q[2]) == null) return new List<string> { "ERROR=找不到科目" };
                        List<string> pages = new List<string> { "OK" };
                        pages.AddRange(subject.Elements("intro").Select(i => i.Value));
                        return pages;
                    }
                case "getexamquestion":
                    return Sample(q[1], q[3]);
            }
            return new List<string> { "ERROR=參數錯誤，無法驗證" };
        }
        #endregion

        #region data
        XElement Service()
        {
            return XElement.Load(Path.Combine(RootPath, "service.xml"));
        }

        IEnumerable<XElement> Subjects()
        {
            return Directory.GetFiles(Path.Combine(RootPath, "subjects"), "*.xml").OrderBy(f => f).Select(f => XElement.Load(f));
        }

        XElement Subject(string subjectid)
        {
            return Subjects().FirstOrDefault(s => s.Attribute("subjectid").Value == subjectid);
        }

        XElement Group(string groupcode)
        {
            return Service().Elements("group").FirstOrDefault(g => g.Attribute("code").Value == groupcode);
        }

        XElement Account(Func<XElement, bool> match)
        {
            return Service().Elements("account").FirstOrDefault(match);
        }

        static string A(XElement e, string name)
        {
            return e.Attribute(name) == null ? "" : e.Attribute(name).Value;
        }

        string StoredID(string email)
        {
            string file = Path.Combine(storePath, "ids.txt");
            if (!File.Exists(file)) return null;
            return File.ReadAllLines(file).Select(l => l.Split('\t')).Where(l => l[0] == email).Select(l => l[1]).LastOrDefault();
        }

        string GroupFolder(string groupcode)
        {
            return Path.Combine(storePath, "results", groupcode);
        }
        #endregion

        #region calls
        List<string> Login(string username, string password, string groupcode)
        {
            if (Group(groupcode) == null) return new List<string> { "ERROR=找不到這個群組編號，請確認群組編號正確且目前可使用!" };
            XElement a = Account(e => A(e, "username") == username && A(e, "password") == password);
            if (a == null) return new List<string> { "ERROR=帳號或密碼錯誤" };
            if (A(a, "groupcode") != groupcode) return new List<string> { "ERROR=找不到這個群組編號，請確認群組編號正確且目前可使用!" };
            XElement group = Group(groupcode);
            return new List<string>
            {
                A(group, "roomid"), A(group, "roomname"), A(group, "name"), A(a, "name"), A(a, "email"), A(a, "picture"),
                A(a, "nameonlicense"), A(a, "subjectid"), "", A(group, "testdate"), A(a, "retake"),
                StoredID(A(a, "email")) ?? A(a, "identitycard"), A(a, "language"), A(a, "sex"), A(a, "birth")
            };
        }

        List<string> RequestProctor(string groupcode, string email, string password)
        {
            XElement a = Account(e => A(e, "email") == email && A(e, "password") == password);
            if (a == null || A(a, "groupcode") != groupcode) return new List<string> { "ERROR=帳密驗證失敗" };
            Session s = new Session { Key = DataCryptor.getSHA256(email + Guid.NewGuid()), Email = email, GroupCode = groupcode };
            lock (sessions) sessions.Add(s);
            Console.WriteLine("waiting for the proctor: " + email + " (open " + email + " / cancel " + email + ")");
            return new List<string> { s.Key };
        }

        List<string> CandidateStatus(string groupcode, string key)
        {
            Session s;
            lock (sessions) s = sessions.FirstOrDefault(x => x.Key == key && x.GroupCode == groupcode);
            if (s == null) return new List<string> { "ERROR=找不到這個考試" };
            if (s.Status != "1") return new List<string> { s.Status };
            XElement group = Group(groupcode);
            return new List<string> { "1", A(group, "proctoremail"), A(group, "proctorname") };
        }

        /// <summary>Samples the subject's questions per type as its sample setting says.</summary>
        List<string> Sample(string subjectid, string groupcode)
        {
            XElement subject = Subject(subjectid);
            if (subject == null || Group(groupcode) == null) return new List<string> { "error=找不到科目" };
            Dictionary<string, int> counts = A(subject, "sample").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(':')).ToDictionary(x => x[0], x => int.Parse(x[1]));
            List<string> picked = new List<string>();
            foreach (var type in subject.Elements("question").GroupBy(e => TypeCodes[A(e, "questiontype")]))
            {
                int n = counts.ContainsKey(type.Key) ? counts[type.Key] : type.Count();
                picked.AddRange(type.OrderBy(e => random.Next()).Take(n).Select(e => A(e, "questionid") + "&" + type.Key + "&" + A(e, "score") + "&" + A(e, "tag")));
            }
            string setting = "setting~totaltime=" + A(subject, "totaltime") + "&passscores=" + A(subject, "passscores");
            if (A(subject, "option") != "") setting += "&option=" + A(subject, "option");
            picked.Add(setting);
            return new List<string> { string.Join(",", picked), string.Join(",", subject.Elements("tag").Select(t => A(t, "id") + "&" + A(t, "name"))) };
        }

        /// <summary>Checks, counts against the group's tickets and stores an uploaded result.</summary>
        string Upload(List<string> q)
        {
            if (q == null || q[0] != "ictuploadscores") return "ERROR=參數錯誤，無法驗證";
            string email = q[1], password = q[2], rnd = q[3], groupcode = q[5];
            XElement a = Account(e => A(e, "email") == email && A(e, "password") == password);
            XElement group = Group(groupcode);
            if (a == null || group == null) return "ERROR=帳密驗證失敗";
            string xml;
            try
            {
                xml = Encoding.UTF8.GetString(DataCryptor.Decrypt(Convert.FromBase64String(q[4]), DataCryptor.getSHA256(DataCryptor.getMD5(email + rnd) + password)));
            }
            catch (Exception)
            {
                return "ERROR=成績上傳失敗";
            }
            if (DataCryptor.getSHA256(xml) != q[7]) return "ERROR=成績上傳失敗";
            string folder = GroupFolder(groupcode);
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, email + "_" + q[7] + ".xml");
            lock (sessions)
            {
                if (File.Exists(file)) return "ERROR=資料重複，成績上傳失敗！";
                if (Directory.GetFiles(folder).Length >= int.Parse(A(group, "tickets"))) return "RunOutOfTicket";
                File.WriteAllText(file, xml);
            }
            return xml;
        }

        List<string> ReportData(string email, string groupcode)
        {
            XElement a = Account(e => A(e, "email") == email);
            XElement group = Group(groupcode);
            if (a == null || group == null) return new List<string> { "ERROR=找不到考生資料" };
            XElement subject = Subject(A(a, "subjectid"));
            return new List<string>
            {
                email, A(a, "name"), A(a, "picture"), A(a, "nameonlicense"), A(group, "roomname"), A(a, "subjectid"),
                A(group, "roomid"), groupcode, A(group, "testdate"), A(subject, "subjectname"), A(subject, "passscores")
            };
        }
        #endregion
    }
}
