/*
 * Runs a full-screen exam session in an embedded browser. It unpacks HTML templates into a working
 * folder, fills them with the sampled questions grouped into blocks by type, and shows the
 * generated page. The page calls back through custom URL schemes (select, print, hybrid), which
 * webBrowser_Navigating intercepts to log each answer, print a screenshot, or grade the whole
 * exam. Every logged answer is encrypted with a per-day key and saved to exam.dat together with
 * the page and the question list, and TestapPanel_Load resumes from that file when it exists.
 * After grading, PostExamResult packages, encrypts and posts the result XML, and OnResultFetched
 * reads the server reply to decide whether to show the report or close. The form refuses to close
 * until bClose is set, so every exit path sets it before calling Close.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO.Compression;
using System.Reflection;
using Testap;
using System.Drawing;
using System.Drawing.Printing;
using System.Net;
using System.Runtime.InteropServices;
using TORSALIO.Security;
using TORSALIO.Common;
using System.Collections.Generic;

namespace Testap_PC
{
    /// <summary>
    /// Borderless form that hosts the exam page. The fields below hold the working state shared by
    /// loading, page generation, answer logging and grading, so most methods depend on which others
    /// have already run.
    /// </summary>
    public class TestapPanel : Form
    {
        #region Variables
        /// <summary>
        /// Shows active\main.html during the exam and active\report.html afterwards. Its Navigating
        /// event is the only channel from page scripts back to this form.
        /// </summary>
        private WebKit.WebKitBrowser webBrowser;
        /// <summary>
        /// The print document and print dialog are used only by the print:finalreport route, which
        /// prints the screenshot held in memoryImage.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Exam content (sampled questions, per-type question lists, scores, candidate data) that
        /// every stage reads, taken from clsMemberInfo.ed in the constructor.
        /// </summary>
        ExamData publicED = null;
        /// <summary>
        /// Screenshot taken by CaptureScreen and drawn by printDocument1_PrintPage; the previous
        /// bitmap is disposed before each new capture.
        /// </summary>
        private Bitmap memoryImage; 
        int count = 0;
        /// <summary>
        /// Working folder that getMainHTML deletes and recreates. tmp\ keeps untouched templates to
        /// read from, and active\ is the copy the browser loads. The folder is removed again once
        /// the report is shown.
        /// </summary>
        string RootPath = Application.StartupPath + @"\Testap\";
        //Dictionary<qType,List<BlockHtml>>
        Dictionary<string, List<string>> dictQuestionList = new Dictionary<string, List<string>>();
        /// <summary>
        /// The generated main page. Once a session is saved, this exact text goes into exam.dat,
        /// and a resumed session loads it back instead of the freshly built page.
        /// </summary>
        string HTMLTemplate = "";

        /// <summary>
        /// One logged answer event from the page: question type, question ID, seconds attributed to
        /// it, and the selected option ID.
        /// </summary>
        public class QuestionRecord
        {
            public string QuestionType = "";
            public string QuestionID = "";
            public int QuestionTime = 0;
            public string QuestionSelect = "";
        }
        #endregion
        #region New Add
        /// <summary>
        /// Answer record string restored from exam.dat, in the same
        /// "Totaltime=...;type=...,qid=...;" form that webBrowser_Navigating saves.
        /// </summary>
        string decode_temp = "";
        /// <summary>
        /// True only between a successful restore in Load and the first DocumentCompleted, which
        /// replays the saved answers into the page and QR.
        /// </summary>
        bool UseDat = false;
        /// <summary>
        /// Sampled-question list serialized as "qid=..,qtype=..,score=..,tgname=..;" entries; saved
        /// with every exam.dat write so a resume rebuilds lsSQ in the same order.
        /// </summary>
        string lsSQ_str = "";
        /// <summary>
        /// Global numbering offsets per question type, set by getMenu as running totals and added
        /// to per-type counters in InitQuestionHTML.
        /// </summary>
        int StartTF = 0;
        int StartS = 0;
        int StartM = 0;
        int StartSR = 0;
        int StartMI = 0;
        int StartFB = 0;
        #endregion
        #region Declaration
        /// <summary>
        /// Plain holder for a tag's ID, full name, percentage and count; the constructor copies its
        /// four arguments into the fields.
        /// </summary>
        public class TagTemp
        {
            public string TagID = "";
            public string TagFullName = "";
            public Double Percentage = 0;
            public Double TrueCount=0;
            public TagTemp(string TagID,string TagFullName,Double Percentage,Double TrueCount)
            {
                this.TagID = TagID;
                this.TagFullName = TagFullName;
                this.Percentage = Percentage;
                this.TrueCount = TrueCount;
            }
        }
        /// <summary>
        /// Replaced on every navigation, so its Scores total starts at zero for each checkanswer
        /// grading pass.
        /// </summary>
        ExamReportData erd = null;
        /// <summary>
        /// Report page HTML built during checkanswer. OnResultFetched treats an empty value as
        /// meaning no local report exists.
        /// </summary>
        string ERHTML = "";
        /// <summary>
        /// Names the block the page should open first: its number within the type and the type
        /// code.
        /// </summary>
        public class BlockParameter
        {
            public int BlockId = 0;
            public string QType = "";
        }
        /// <summary>
        /// One question's answers as parsed from the checkanswer query; grading removes matched
        /// entries from Answers.
        /// </summary>
        public class RespQuestion
        {
            public string QuestionId = "";
            public List<string> Answers = new List<string>();
        }
        /// <summary>
        /// Both timers default to 1800 seconds and are overwritten with the exam's TotalTime in
        /// getMainHTML. PreStartTime then tracks the time value from the most recent select event.
        /// </summary>
        int TestTime = 1800;
        int PreStartTime = 1800;
        /// <summary>
        /// Answer log, ordered by arrival. It is written to exam.dat after every select event and
        /// rebuilt from the saved record on resume.
        /// </summary>
        List<QuestionRecord> QR = new List<QuestionRecord>();
        #endregion
        #region Mouse Move Form
        /// <summary>
        /// Drag state for panel1, which acts as a handle for moving the borderless form.
        /// </summary>
        private bool MouseDown = false;
        private Point MouseDownPoint;
        #endregion
        #region SelectOption
        /// <summary>
        /// While the button is held, the form moves by the cursor's offset from the press point.
        /// The press point is in panel coordinates and the panel moves with the form, so each event
        /// applies only the new delta.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseDown)
                {
                    this.Location = new Point(this.Location.X + (e.Location.X - this.MouseDownPoint.X),
                        this.Location.Y + (e.Location.Y - this.MouseDownPoint.Y));
                }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Designer setup first, so panel1 exists before its color is set.
        /// </summary>
        public TestapPanel()
        {
            InitializeComponent();
            this.Icon = TORSALIO.Common.ClsPublic.iconCompany;
            panel1.BackColor = ClsPublic.colorReportBottomMove;
            // Later code also reads some values, such as TotalTime, directly through
            // clsMemberInfo.ed.
            publicED = clsMemberInfo.ed;
        }
        #region Form_Load
        /// <summary>
        /// Passphrase whose SHA-256 hash is the key for the outer encryption of upload packages and
        /// offline notices; Upload decrypts with the same derivation.
        /// </summary>
        string EncodePwd = "ENCODE_PWD_PLACEHOLDER";
        /// <summary>
        /// Builds the exam page and resumes a saved session if exam.dat exists. The order matters:
        /// getMainHTML must fill dictQuestionList before getBlockParameter reads it, and the page
        /// is written to disk before navigation.
        /// </summary>
        private void TestapPanel_Load(object sender, EventArgs e)
        {
            // Reset here; every path below that closes after an upload problem sets it back to
            // true.
            ClsPublic.LoginClose = false;
            this.TopMost = false;
            #region HideDesk
            // Covers the primary screen from its top-left corner, making the borderless window
            // full screen.
            this.Width = Screen.PrimaryScreen.Bounds.Width;
            this.Height = Screen.PrimaryScreen.Bounds.Height;
            this.Top = 0;
            this.Left = 0;
            #endregion
            // Always runs, even when resuming, because it also unpacks the templates and resources
            // into active\ that the saved page needs.
            HTMLTemplate = getMainHTML();
            // Resume path: the saved page, answer record and question list replace what
            // getMainHTML just built.
            if (File.Exists(Application.StartupPath + "\\exam.dat"))
            {
                try
                {
                    // The key is the MD5 of today's date plus the login email, so it changes at
                    // midnight. The same derivation is used when saving in webBrowser_Navigating.
                    string EncryptKey = TORSALIO.Security.DataCryptor.getMD5(DateTime.Now.ToString("yyyy/MM/dd") + "_" + clsMemberInfo.Email);
                    string EncryptData = File.ReadAllText(Application.StartupPath + "\\exam.dat");
                    // The decrypted object is expected to be a three-item list: page HTML, answer
                    // record, and serialized question list, in that order.
                    List<string> DData =
                        (List<string>)
                        TORSALIO.Security.DataCryptor.BytesToObject(
                            TORSALIO.Security.DataCryptor.Decrypt(Convert.FromBase64String(EncryptData), EncryptKey));
                    HTMLTemplate = DData[0];
                    decode_temp = DData[1];
                    string lsSQ_temp = DData[2];
                    UseDat = true;
                    // lsSQ is rebuilt from the saved string so grading uses the saved order,
                    // scores and tags. Example: "qid=Q1,qtype=tf,score=2,tgname=T1;" becomes one
                    // SampledQuestion.
                    publicED.lsSQ.Clear();
                    // Empty pieces after the trailing semicolon are dropped here. Inside an entry,
                    // pairs are split on commas.
                    string[] lsSQ_Sp = lsSQ_temp.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < lsSQ_Sp.Count(); i++)
                    {
                        string[] qItem = lsSQ_Sp[i].Split(',');
                        string qSQ_ID = "";
                        string qSQ_QType = "";
                        double qSQ_Score = 0;
                        string qSQ_TagName = "";
                        for (int j = 0; j < qItem.Count(); j++)
                        {
                            // Each pair must contain '='. A missing '=' throws, and any exception
                            // in this block goes to the catch below. Text after a second '=' is
                            // dropped.
                            string qName = qItem[j].Split('=')[0];
                            string qValue = qItem[j].Split('=')[1];
                            switch (qName)
                            {
                                case "qid":
                                    qSQ_ID = qValue;
                                    break;
                                case "qtype":
                                    qSQ_QType = qValue;
                                    break;
                                case "score":
                                    qSQ_Score = Convert.ToDouble(qValue);
                                    break;
                                case "tgname":
                                    qSQ_TagName = qValue;
                                    break;
                            }
                        }
                        // Entries without a qid are ignored; unknown keys are skipped by the
                        // switch.
                        if (qSQ_ID != "")
                        {
                            SampledQuestion sq = new SampledQuestion(qSQ_ID, qSQ_QType, qSQ_Score, qSQ_TagName);
                            publicED.lsSQ.Add(sq);
                        }
                    }
                }
                catch
                {
                    // An unreadable or malformed file is deleted so it is not tried again. The
                    // session then continues with the freshly built page.
                    if (File.Exists(Application.StartupPath + "\\exam.dat")) File.Delete(Application.StartupPath + "\\exam.dat");
                }   
            }
            // Re-serialized from lsSQ in the format parsed above, so each exam.dat save can carry
            // the current list.
            lsSQ_str = "";
            for (int i = 0; i < publicED.lsSQ.Count; i++)
            {
                lsSQ_str += "qid=" + publicED.lsSQ[i].QuestionId +
                            ",qtype=" + publicED.lsSQ[i].QuestionType +
                            ",score=" + publicED.lsSQ[i].Score +
                            ",tgname=" + publicED.lsSQ[i].TagName+";";

            }
            // When the page was built fresh, its {INITQUESTION} placeholder becomes a script call
            // that opens the first block. A restored page was saved after this replacement, so
            // Replace finds nothing and leaves it unchanged.
            BlockParameter bp = getBlockParameter();
            if (bp != null)
                HTMLTemplate = HTMLTemplate.Replace("{INITQUESTION}", "initQuestion(" + bp.BlockId.ToString() + ",'" + bp.QType + "');");
            else
                MessageBox.Show(ClsPublic.str_ThisSubjectNoQuestions);
            //Write HTML
            WriteMainHTML(HTMLTemplate);
            // getMainPagePath turns the local path into an absolute file URI for the browser.
            string mainPath = getMainPagePath();
            webBrowser.Navigate(mainPath);
        }
        #endregion
        #endregion
        #region GLOBAL
        /// <summary>
        /// Prepares the working folder and returns the main page HTML with its placeholders filled.
        /// It also sets the timers and, through InitQuestionHTML, fills dictQuestionList, which
        /// getContent and getBlockParameter read later.
        /// </summary>
        public string getMainHTML()
        {
            string ret = "";
            try
            {
                #region 解壓縮
                // Clears leftovers from an earlier run, including old pages in active\, before
                // extracting again.
                if (Directory.Exists(RootPath))
                {
                    Directory.Delete(RootPath, true);
                    Directory.CreateDirectory(RootPath);                    
                }
                if (!Directory.Exists(RootPath + @"\tmp\")) Directory.CreateDirectory(RootPath + @"\tmp\");
                if (!Directory.Exists(RootPath + @"\active\")) Directory.CreateDirectory(RootPath + @"\active\");
                // The same archive is unpacked twice: tmp\ is read as pristine templates, and
                // active\ is what the browser loads, with main.html there overwritten by
                // WriteMainHTML.
                TORSALIO.Security.DataCryptor.ZipDecompress(Application.StartupPath + ClsPublic.TestapZipRoot, RootPath + @"tmp\");
                TORSALIO.Security.DataCryptor.ZipDecompress(Application.StartupPath + ClsPublic.TestapZipRoot, RootPath + @"active\");
                #endregion
                #region 讀檔、讀選單、讀題目
                //讀main
                ret = File.ReadAllText(RootPath + @"tmp\main.html");
                // PreStartTime starts at the full time, so the first select event's elapsed time
                // is measured from the exam start.
                TestTime = clsMemberInfo.ed.TotalTime;
                PreStartTime = clsMemberInfo.ed.TotalTime;
                ret = ret.Replace("{INIT_SECTIONS}", clsMemberInfo.ed.TotalTime.ToString());
                ret = ret.Replace("{SUBJECTNAME}", clsMemberInfo.SubjectName);
                // getMenu must run before InitQuestionHTML because it sets the Start* offsets used
                // to number the questions. The statement order here guarantees that.
                ret = ret.Replace("{MENU}", getMenu());
                InitQuestionHTML();
                // getContent only reads dictQuestionList, which InitQuestionHTML on the line above
                // has just rebuilt.
                ret = ret.Replace("{CONTENT}", getContent());
                // {BLOCKCOUNT} receives QNum, the number of questions per block, not the number of
                // blocks.
                ret = ret.Replace("{BLOCKCOUNT}", clsMemberInfo.QNum.ToString());
                #endregion
            }
            catch (Exception ex)
            {
                // On error, ret holds whatever replacements finished before the failure, or "" if
                // main.html was never read. Load still writes and shows it.
                MessageBox.Show(ClsPublic.str_ComeError + ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Overwrites the active copy of main.html with UTF-8 text. getMainPagePath points the
        /// browser at this file.
        /// </summary>
        private void WriteMainHTML(string HTML)
        {
            File.WriteAllText(RootPath + @"active\main.html", HTML, Encoding.UTF8);
        }
        /// <summary>
        /// Builds an absolute file URI for active\main.html; getReportPagePath does the same for
        /// report.html.
        /// </summary>
        string getMainPagePath()
        {
            return new Uri(RootPath + @"active\main.html", UriKind.Absolute).AbsoluteUri;
        }
        string getReportPagePath()
        {
            return new Uri(RootPath + @"active\report.html", UriKind.Absolute).AbsoluteUri;
        }
        #endregion
        #region 產生選單
        /// <summary>
        /// Builds the navigation buttons, one per sampled question, grouped into per-type panels in
        /// the fixed order tf, s, m, sr, mt, fb, and numbered continuously across types. It also
        /// sets the Start* offsets that InitQuestionHTML relies on.
        /// </summary>
        private string getMenu()
        {
            //存放最後選單HTML字串的結果
            string ret = "";
            //讀選單樣版
            string tfpanel = File.ReadAllText(RootPath + @"tmp\modules\tfpanel.html");
            string spanel = File.ReadAllText(RootPath + @"tmp\modules\spanel.html");
            string mpanel = File.ReadAllText(RootPath + @"tmp\modules\mpanel.html");
            string srpanel = File.ReadAllText(RootPath + @"tmp\modules\srpanel.html");
            string mtpanel = File.ReadAllText(RootPath + @"tmp\modules\mtpanel.html");
            string fbpanel = File.ReadAllText(RootPath + @"tmp\modules\fbpanel.html");

            string tf = "";
            string s = "";
            string m = "";
            string sr = "";
            string mt = "";
            string fb = "";

            int psID1 = 0, psID2 = 0, psID3 = 0, psID4 = 0, psID5 = 0, psID6 = 0, PSID = 0;

            // Types are matched case-insensitively; entries with any other type get no button.
            // Buttons of one type are joined with '#' so they can be split and numbered
            // afterwards, which assumes '#' never appears in a question ID.
            for (int i = 0; i < publicED.lsSQ.Count; i++)
            {
                switch (publicED.lsSQ[i].QuestionType.ToLower())
                {
                    case "tf":
                        tf += (tf == "" ? "" : "#");
                        tf += "<button class=\"question btn btn-sm btn-default\" qtype=\"tf\" qid=\"" + publicED.lsSQ[i].QuestionId + "\">{QuNum}</button>";
                        break;
                    case "s":
                        s += (s == "" ? "" : "#");
                        s += "<button class=\"question btn btn-sm btn-default\" qtype=\"s\" qid=\"" + publicED.lsSQ[i].QuestionId + "\">{QuNum}</button>";
                        break;
                    case "m":
                        m += (m == "" ? "" : "#");
                        m += "<button class=\"question btn btn-sm btn-default\" qtype=\"m\" qid=\"" + publicED.lsSQ[i].QuestionId + "\">{QuNum}</button>";
                        break;
                    case "sr":
                        sr += (sr == "" ? "" : "#");
                        sr += "<button class=\"question btn btn-sm btn-default\" qtype=\"sr\" qid=\"" + publicED.lsSQ[i].QuestionId + "\">{QuNum}</button>";
                        break;
                    case "mt":
                        mt += (mt == "" ? "" : "#");
                        mt += "<button class=\"question btn btn-sm btn-default\" qtype=\"mt\" qid=\"" + publicED.lsSQ[i].QuestionId + "\">{QuNum}</button>";
                        break;
                    case "fb":
                        fb += (fb == "" ? "" : "#");
                        fb += "<button class=\"question btn btn-sm btn-default\" qtype=\"fb\" qid=\"" + publicED.lsSQ[i].QuestionId + "\">{QuNum}</button>";
                        break;
                }
            }
            List<string> SchemaSample = new List<string>();
            // A type with no questions becomes null rather than a one-item array, so it
            // contributes zero to the counts below.
            string[] GetTF = tf == "" ? null : tf.Split('#');
            string[] GetS = s == "" ? null : s.Split('#');
            string[] GetM = m == "" ? null : m.Split('#');
            string[] GetSR = sr == "" ? null : sr.Split('#');
            string[] GetMT = mt == "" ? null : mt.Split('#');
            string[] GetFB = fb == "" ? null : fb.Split('#');

            //記錄真正題號
            StartTF = 0;
            // Each offset first holds the count of the type before it, then the additions below
            // turn these into running totals. Example: 3 tf, 2 s, 0 m, 4 sr, 1 mt gives StartS 3,
            // StartM 5, StartSR 5, StartMI 9, StartFB 10.
            StartS = (GetTF == null ? 0 : GetTF.Count());
            StartM = (GetS == null ? 0 : GetS.Count());
            StartSR = (GetM == null ? 0 : GetM.Count());
            StartMI = (GetSR == null ? 0 : GetSR.Count());
            StartFB = (GetMT == null ? 0 : GetMT.Count());
            StartS += StartTF;
            StartM += StartS;
            StartSR += StartM;
            StartMI += StartSR;
            StartFB += StartMI;

            tf = "";
            s = "";
            m = "";
            sr = "";
            mt = "";
            fb = "";
            // One counter runs through all types in the same order as the offsets, so the first
            // single-choice button in the example above is labelled 4, matching StartS + 1.
            int QuNum = 0;
            if (GetTF != null)
            {
                for (int i = 0; i < GetTF.Count(); i++)
                {
                    QuNum++;
                    tf += GetTF[i].Replace("{QuNum}", QuNum.ToString());
                }
            }

            if (GetS != null)
            {
                for (int i = 0; i < GetS.Count(); i++)
                {
                    QuNum++;
                    s += GetS[i].Replace("{QuNum}", QuNum.ToString());
                }
            }

            if (GetM != null)
            {
                for (int i = 0; i < GetM.Count(); i++)
                {
                    QuNum++;
                    m += GetM[i].Replace("{QuNum}", QuNum.ToString());
                }
            }
            if (GetSR != null)
            {
                for (int i = 0; i < GetSR.Count(); i++)
                {
                    QuNum++;
                    sr += GetSR[i].Replace("{QuNum}", QuNum.ToString());
                }
            }
            if (GetMT != null)
            {
                for (int i = 0; i < GetMT.Count(); i++)
                {
                    QuNum++;
                    mt += GetMT[i].Replace("{QuNum}", QuNum.ToString());
                }
            }
            if (GetFB != null)
            {
                for (int i = 0; i < GetFB.Count(); i++)
                {
                    QuNum++;
                    fb += GetFB[i].Replace("{QuNum}", QuNum.ToString());
                }
            }
            //替換題型資料
            string TFDoc = tf != "" ? tfpanel.Replace("{PANEL}", tf) : "";
            string SDoc = s != "" ? spanel.Replace("{PANEL}", s) : "";
            string MDoc = m != "" ? mpanel.Replace("{PANEL}", m) : "";
            string SRDoc = sr != "" ? srpanel.Replace("{PANEL}", sr) : "";
            string MTDoc = mt != "" ? mtpanel.Replace("{PANEL}", mt) : "";
            string FBDoc = fb != "" ? fbpanel.Replace("{PANEL}", fb) : "";
            // Each non-empty type's buttons go into that type's panel template through {PANEL};
            // types with no questions add no panel at all.
            ret = TFDoc + SDoc + MDoc + SRDoc + MTDoc + FBDoc;
            return ret;
        }
        #endregion
        #region 產生題目
        /// <summary>
        /// Wraps each stored block in the questionblock template. Blocks are numbered 1, 2, 3...
        /// across all types in the same fixed order as the menu; for example, two tf blocks and one
        /// s block get 1, 2 and 3.
        /// </summary>
        private string getContent()
        {
            //存放一個Block的title,、題數、duration
            string ret = "";
            string qb = File.ReadAllText(RootPath + @"tmp\modules\questionblock.html");
            string[] qTypeList = new string[] { "tf", "s", "m", "sr", "mt", "fb" };
            int blockNum = 0;
            for (int qt = 0; qt < qTypeList.Length; qt++)
            {
                if (dictQuestionList.ContainsKey(qTypeList[qt]))
                {
                    for (int i = 0; i < dictQuestionList[qTypeList[qt]].Count; i++)
                    {
                        blockNum++;
                        if (ret == "")
                        {
                            // {BLOCKNUM} is filled in the fresh template copy before it is added.
                            ret = qb.Replace("{BLOCKNUM}", blockNum.ToString());
                            ret = ret.Replace("{BLOCK}", dictQuestionList[qTypeList[qt]][i]);
                            ret = ret.Replace("{QTYPE}", qTypeList[qt]);
                        }
                        else
                        {
                            // {BLOCK} and {QTYPE} are replaced across the whole accumulated
                            // string. This works because earlier copies were already filled and
                            // only the newly appended template still holds these placeholders.
                            ret += qb.Replace("{BLOCKNUM}", blockNum.ToString());
                            ret = ret.Replace("{BLOCK}", dictQuestionList[qTypeList[qt]][i]);
                            ret = ret.Replace("{QTYPE}", qTypeList[qt]);
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Renders every sampled question into HTML and groups each type's questions into blocks of
        /// at most clsMemberInfo.QNum, stored in dictQuestionList. It must run after getMenu,
        /// because it adds the Start* offsets to get global question numbers. Template fragments
        /// are read from tmp\modules for every question.
        /// </summary>
        private void InitQuestionHTML()
        {
            // Cleared first so a repeated call does not add blocks to the previous ones.
            dictQuestionList.Clear();
            #region 讀試題temp並讀出來操作，寫入HTML裡面
            int questionCountTF = 0;
            int questionCountS = 0;
            int questionCountM = 0;
            int questionCountSR = 0;
            int questionCountMI = 0;
            int questionCountFB = 0;

            string TFBlockHTML = "";
            string SBlockHTML = "";
            string MBlockHTML = "";
            string SRBlockHTML = "";
            string MTBlockHTML = "";
            string FBBlockHTML = "";

            int questionIdx = 0;
            string NowQType = "";

            for (int i = 0; i < publicED.lsSQ.Count; i++)
            {
                // questionIdx counts position within a run of consecutive entries of the same
                // type, and restarts whenever the type changes.
                if (NowQType != publicED.lsSQ[i].QuestionType.ToLower())
                {
                    NowQType = publicED.lsSQ[i].QuestionType.ToLower();
                    questionIdx = 0;
                }
                questionIdx++;

                switch (publicED.lsSQ[i].QuestionType.ToLower())
                {
                    case "tf":
                        #region TF
                        // Per-type counter for the block being built. Example with QNum 5: the 6th
                        // true/false question pushes the five already held as one block and starts
                        // a new block with the counter at 1.
                        questionCountTF++;
                        //控制一個Block的題數
                        if (questionCountTF > clsMemberInfo.QNum)
                        {
                            // The list already exists here because an earlier question of this
                            // type called PerfectContainer, given a QNum of at least 1.
                            dictQuestionList["tf"].Add(TFBlockHTML);
                            TFBlockHTML = "";
                            questionCountTF = 1;
                        }
                        //確保TF的括號產生
                        PerfectContainer(publicED.lsSQ[i].QuestionType.ToLower());
                        // True/false and single choice share the selectq.html question fragment
                        // and the select.html option fragment.
                        string htmlSelectTF = File.ReadAllText(RootPath + @"tmp\modules\selectq.html");
                        string htmlOptionsTF = File.ReadAllText(RootPath + @"tmp\modules\select.html");
                        string optionValuesTF = "";
                        // If no true/false entry has this ID, tfq is null and the next use throws.
                        // The exception goes to getMainHTML's catch, which shows an error and
                        // skips the remaining page assembly.
                        TFQuestion tfq = publicED.lsTF.Find(tf => tf.QuestionId == publicED.lsSQ[i].QuestionId);

                        // Global number = type offset + position in the current block + completed
                        // blocks × QNum. Example: StartTF 0, QNum 5, 6th question: 0 + 1 + 1×5 =
                        // 6.
                        htmlSelectTF = htmlSelectTF.Replace("{QNUM}", (StartTF + questionCountTF + (dictQuestionList["tf"].Count * clsMemberInfo.QNum)).ToString());
                        // Apostrophes become the HTML character reference &#39; before the text
                        // goes into the template.
                        htmlSelectTF = htmlSelectTF.Replace("{DESC}", tfq.QuestionDesc.Replace("'", "&#39;"));
                        htmlSelectTF = htmlSelectTF.Replace("{QNUM}", questionIdx.ToString());
                        htmlSelectTF = htmlSelectTF.Replace("{ID}", tfq.QuestionId);

                        // Each option gets its own copy of the option fragment, filled with the
                        // option ID, its text and the owning question ID.
                        for (int j = 0; j < tfq.lsOptions.Count; j++)
                        {
                            string oi = htmlOptionsTF.Replace("{OPTIONID}", tfq.lsOptions[j].OptionId);
                            oi = oi.Replace("{OPTION-DESC}", tfq.lsOptions[j].OptionDesc.Replace("'", "&#39;"));
                            oi = oi.Replace("{QUESTIONID}", tfq.QuestionId);
                            optionValuesTF += oi;
                        }
                        htmlSelectTF = htmlSelectTF.Replace("{OPTIONS}", optionValuesTF);
                        TFBlockHTML += htmlSelectTF;
                        #endregion
                        break;
                    case "s":
                        #region s
                        // Same block and numbering scheme as true/false, offset by StartS.
                        questionCountS++;
                        //控制一個Block的題數
                        if (questionCountS > clsMemberInfo.QNum)
                        {
                            dictQuestionList["s"].Add(SBlockHTML);
                            SBlockHTML = "";
                            questionCountS = 1;
                        }
                        //確保TF的括號產生
                        PerfectContainer(publicED.lsSQ[i].QuestionType.ToLower());

                        string htmlSelect = File.ReadAllText(RootPath + @"tmp\modules\selectq.html");//單選題DIV
                        string htmlOptions = File.ReadAllText(RootPath + @"tmp\modules\select.html");//單選選項的DIV
                        //存放選項
                        string optionValues = ""; //選項對應頁面替換關鍵字用

                        #region 讀出題目
                        // Looked up in lsSingle; a missing ID fails the same way as for
                        // true/false.
                        SingleQuestion sq = publicED.lsSingle.Find(s => s.QuestionId == publicED.lsSQ[i].QuestionId);
                        htmlSelect = htmlSelect.Replace("{QNUM}", (StartS + questionCountS + (dictQuestionList["s"].Count * clsMemberInfo.QNum)).ToString());
                        htmlSelect = htmlSelect.Replace("{DESC}", sq.QuestionDesc.Replace("'", "&#39;"));
                        htmlSelect = htmlSelect.Replace("{QNUM}", questionIdx.ToString());
                        htmlSelect = htmlSelect.Replace("{ID}", sq.QuestionId);
                        for (int j = 0; j < sq.lsOptions.Count; j++)
                        {
                            string oi = htmlOptions.Replace("{OPTIONID}", sq.lsOptions[j].OptionId);
                            oi = oi.Replace("{OPTION-DESC}", sq.lsOptions[j].OptionDesc.Replace("'", "&#39;"));
                            oi = oi.Replace("{QUESTIONID}", sq.QuestionId);
                            optionValues += oi;
                        }
                        htmlSelect = htmlSelect.Replace("{OPTIONS}", optionValues);

                        SBlockHTML += htmlSelect;
                        #endregion
                        #endregion
                        break;
                    case "m":
                        #region m
                        questionCountM++;
                        //控制一個Block的題數
                        if (questionCountM > clsMemberInfo.QNum)
                        {
                            dictQuestionList["m"].Add(MBlockHTML);
                            MBlockHTML = "";
                            questionCountM = 1;
                        }
                        //確保TF的括號產生
                        PerfectContainer(publicED.lsSQ[i].QuestionType.ToLower());

                        string htmlSelectM = File.ReadAllText(RootPath + @"tmp\modules\selectq.html");
                        // Multiple choice uses mselect.html for its options instead of
                        // select.html; the rest follows the single-choice pattern.
                        string htmlOptionsM = File.ReadAllText(RootPath + @"tmp\modules\mselect.html");
                        //存放選項
                        string optionValuesM = "";
                        MultipleQuestion mq = publicED.lsMultiple.Find(m => m.QuestionId == publicED.lsSQ[i].QuestionId);
                        htmlSelectM = htmlSelectM.Replace("{QNUM}", (StartM + questionCountM + (dictQuestionList["m"].Count * clsMemberInfo.QNum)).ToString());
                        htmlSelectM = htmlSelectM.Replace("{DESC}", mq.QuestionDesc.Replace("'", "&#39;"));
                        htmlSelectM = htmlSelectM.Replace("{QNUM}", questionIdx.ToString());
                        htmlSelectM = htmlSelectM.Replace("{ID}", mq.QuestionId);

                        for (int j = 0; j < mq.lsOptions.Count; j++)
                        {
                            string oi = htmlOptionsM.Replace("{OPTIONID}", mq.lsOptions[j].OptionId);
                            oi = oi.Replace("{OPTION-DESC}", mq.lsOptions[j].OptionDesc.Replace("'", "&#39;"));
                            oi = oi.Replace("{QUESTIONID}", mq.QuestionId);

                            optionValuesM += oi;
                        }
                        htmlSelectM = htmlSelectM.Replace("{OPTIONS}", optionValuesM);
                        MBlockHTML += htmlSelectM;
                        #endregion
                        break;
                    case "sr":
                        #region sr
                        questionCountSR++;
                        //控制一個Block的題數
                        if (questionCountSR > clsMemberInfo.QNum)
                        {
                            dictQuestionList["sr"].Add(SRBlockHTML);
                            SRBlockHTML = "";
                            questionCountSR = 1;
                        }
                        //確保TF的括號產生
                        PerfectContainer(publicED.lsSQ[i].QuestionType.ToLower());

                        // Ordering questions use their own question and item fragments.
                        string htmlSR = File.ReadAllText(RootPath + @"tmp\modules\srq.html");
                        string htmlSO = File.ReadAllText(RootPath + @"tmp\modules\sroption.html");
                        //存放選項
                        string optionValuesSR = "";
                        SRQuestion srq = publicED.lsSR.Find(sr => sr.QuestionId == publicED.lsSQ[i].QuestionId);

                        htmlSR = htmlSR.Replace("{QNUM}", (StartSR + questionCountSR + (dictQuestionList["sr"].Count * clsMemberInfo.QNum)).ToString());
                        htmlSR = htmlSR.Replace("{DESC}", srq.QuestionDesc.Replace("'", "&#39;"));
                        htmlSR = htmlSR.Replace("{QNUM}", questionIdx.ToString());
                        htmlSR = htmlSR.Replace("{ID}", srq.QuestionId);
                        for (int j = 0; j < srq.lsSO.Count; j++)
                        {
                            string oi = htmlSO.Replace("{OPTIONID}", srq.lsSO[j].SRItemId);
                            // {ORDERNUM} is the 1-based position in stored order, e.g. 1, 2, 3 for
                            // three items; it is a display position only.
                            oi = oi.Replace("{ORDERNUM}", (j + 1).ToString());
                            oi = oi.Replace("{OPTION-DESC}", srq.lsSO[j].Item.Replace("'", "&#39;"));

                            optionValuesSR += oi;
                        }

                        htmlSR = htmlSR.Replace("{OPTIONS}", optionValuesSR);
                        SRBlockHTML += htmlSR;
                        #endregion
                        break;
                    case "mt":
                        #region mt
                        questionCountMI++;
                        //控制一個Block的題數
                        if (questionCountMI > clsMemberInfo.QNum)
                        {
                            dictQuestionList["mt"].Add(MTBlockHTML);
                            MTBlockHTML = "";
                            questionCountMI = 1;
                        }
                        //確保TF的括號產生
                        PerfectContainer(publicED.lsSQ[i].QuestionType.ToLower());

                        // Matching questions need four fragments: the question, a left-side source
                        // item, an empty container slot, and a right-side "from" item.
                        string htmlMI = File.ReadAllText(RootPath + @"tmp\modules\mtq.html");
                        string htmlMO = File.ReadAllText(RootPath + @"tmp\modules\mtsource.html");
                        string htmlMP = File.ReadAllText(RootPath + @"tmp\modules\mtcontainer.html");
                        string htmlMF = File.ReadAllText(RootPath + @"tmp\modules\mtfrom.html");
                        string optionValuesMOS = "";
                        string optionValuesMOP = "";
                        string optionValuesMOF = "";
                        MIQuestion miq = publicED.lsMI.Find(mi => mi.QuestionId == publicED.lsSQ[i].QuestionId);
                        htmlMI = htmlMI.Replace("{QNUM}", (StartMI + questionCountMI + (dictQuestionList["mt"].Count * clsMemberInfo.QNum)).ToString());
                        htmlMI = htmlMI.Replace("{DESC}", miq.QuestionDesc.Replace("'", "&#39;"));
                        htmlMI = htmlMI.Replace("{ID}", miq.QuestionId);
                        List<string> lsTemp = new List<string>();
                        // Each item adds one source with its left text, one container, and one
                        // from entry with its right text, so all three lists have the same length.
                        for (int j = 0; j < miq.lsMO.Count; j++)
                        {
                            string htmlMF2 = htmlMF.Replace("{MIITEMID}", miq.lsMO[j].MIItemId);
                            htmlMF2 = htmlMF2.Replace("{MIITEMDESC}", miq.lsMO[j].ItemRDesc);
                            lsTemp.Add(htmlMF2);
                            optionValuesMOS += htmlMO.Replace("{MIITEMID}", miq.lsMO[j].MIItemId);
                            // The description replace runs over the whole accumulated string;
                            // earlier items are already filled, so only the newly added copy still
                            // holds {MIITEMDESC}.
                            optionValuesMOS = optionValuesMOS.Replace("{MIITEMDESC}", miq.lsMO[j].ItemLDesc);
                            optionValuesMOP += htmlMP;
                        }
                        //亂數產生MF
                        htmlMF = "";
                        // Seeded from a new GUID's hash so that two generators created in quick
                        // succession do not share a seed.
                        Random rndMF = new Random(Guid.NewGuid().ToString().GetHashCode());
                        int count = lsTemp.Count;
                        // The local count keeps the original size because lsTemp shrinks inside
                        // the loop. Each pass picks uniformly among the remaining items and
                        // removes it, so the right-side items appear in a random order while the
                        // left side keeps stored order.
                        for (int j = 0; j < count; j++)
                        {
                            int n = rndMF.Next(lsTemp.Count);
                            htmlMF += lsTemp[n];
                            lsTemp.RemoveAt(n);
                        }

                        htmlMI = htmlMI.Replace("{SOURCE}", optionValuesMOS);
                        htmlMI = htmlMI.Replace("{CONTAINER}", optionValuesMOP);
                        htmlMI = htmlMI.Replace("{FROM}", htmlMF);

                        MTBlockHTML += htmlMI;
                        #endregion
                        break;
                    case "fb":
                        #region fb
                        questionCountFB++;
                        //控制一個Block的題數
                        if (questionCountFB > clsMemberInfo.QNum)
                        {
                            dictQuestionList["fb"].Add(FBBlockHTML);
                            FBBlockHTML = "";
                            questionCountFB = 1;
                        }
                        //確保TF的括號產生
                        PerfectContainer(publicED.lsSQ[i].QuestionType.ToLower());

                        // Fill-in questions use fbq.html for the question and fbanswer.html for
                        // each blank.
                        string htmlFB = File.ReadAllText(RootPath + @"tmp\modules\fbq.html");
                        string htmlFA = File.ReadAllText(RootPath + @"tmp\modules\fbanswer.html");
                        //存放選項
                        string optionValuesFB = "";
                        FBQuestion fbq = publicED.lsFB.Find(fb => fb.QuestionId == publicED.lsSQ[i].QuestionId);

                        htmlFB = htmlFB.Replace("{QNUM}", (StartFB + questionCountFB + (dictQuestionList["fb"].Count * clsMemberInfo.QNum)).ToString());
                        htmlFB = htmlFB.Replace("{DESC}", fbq.QuestionDesc.Replace("'", "&#39;"));
                        htmlFB = htmlFB.Replace("{ID}", fbq.QuestionId);

                        // A single stored answer is split on '@' into separate blanks; "red@blue"
                        // becomes ["red", "blue"]. This changes fbq.lsAnswers in publicED, and the
                        // checkanswer grading later compares against the split list. Without '@',
                        // the answer is removed and added back unchanged.
                        if (fbq.lsAnswers.Count == 1)
                        {
                            string[] splitAnswerWithAllOrder = fbq.lsAnswers[0].Split('@');
                            if (splitAnswerWithAllOrder.Count() > 0)
                            {
                                fbq.lsAnswers.RemoveAt(0);
                                for (int j = 0; j < splitAnswerWithAllOrder.Count(); j++)
                                {
                                    fbq.lsAnswers.Add(splitAnswerWithAllOrder[j]);
                                }
                            }
                        }

                        // One blank per expected answer, with {FBITEMID} set to 1 through n.
                        for (int j = 0; j < fbq.lsAnswers.Count; j++)
                        {
                            optionValuesFB += htmlFA.Replace("{FBITEMID}", (j + 1).ToString());
                        }
                        htmlFB = htmlFB.Replace("{FBANSWER}", optionValuesFB);
                        FBBlockHTML += htmlFB;
                        #endregion
                        break;
                }
            }
            #endregion
            // Pushes each type's last, possibly partial, block. A non-empty string means at least
            // one question of that type ran PerfectContainer, so the key exists.
            if (TFBlockHTML != "") dictQuestionList["tf"].Add(TFBlockHTML);
            if (SBlockHTML != "") dictQuestionList["s"].Add(SBlockHTML);
            if (MBlockHTML != "") dictQuestionList["m"].Add(MBlockHTML);
            if (SRBlockHTML != "") dictQuestionList["sr"].Add(SRBlockHTML);
            if (MTBlockHTML != "") dictQuestionList["mt"].Add(MTBlockHTML);
            if (FBBlockHTML != "") dictQuestionList["fb"].Add(FBBlockHTML);
        }
        /// <summary>
        /// Creates an empty block list for a type the first time it appears, so later code can
        /// index dictQuestionList by that type.
        /// </summary>
        private void PerfectContainer(string qtype)
        {
            if (!dictQuestionList.ContainsKey(qtype)) dictQuestionList.Add(qtype, new List<string>());
        }
        #endregion

        #region 開始考試

        /// <summary>
        /// Captures the screen area currently under the form, at the form's location and size, so
        /// anything drawn there is included. CreateGraphics only supplies the display settings for
        /// the new bitmap.
        /// </summary>
        private void CaptureScreen()
        {
            using (Graphics myGraphics = CreateGraphics())
            {
                Size s = this.Size;
                // The earlier screenshot is released before a new one replaces it.
                if (memoryImage != null) memoryImage.Dispose();
                memoryImage = new Bitmap(s.Width, s.Height, myGraphics);
                using (Graphics memoryGraphics = Graphics.FromImage(memoryImage))
                    memoryGraphics.CopyFromScreen(this.Location.X, this.Location.Y, 0, 0, s);
            }
        }

        /// <summary>
        /// Wired to every page load. It acts only right after a resume, when it replays the saved
        /// answers; UseDat is cleared at the end so later loads, such as the report page, do
        /// nothing.
        /// </summary>
        private void webBrowser_DocumentCompleted_1(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (UseDat)
                {
                    // Hands the saved record string to the page's GetElement function.
                    webBrowser.StringByEvaluatingJavaScriptFromString("GetElement('" + decode_temp + "');");
                    // Example: "Totaltime=1500;type=s,qid=Q2,qtime=40,qs=SO3;" yields one record.
                    // The Totaltime piece is flagged and skipped, and the empty piece after the
                    // last ';' has no qid and is dropped.
                    string[] QRCount = decode_temp.Split(';');
                    for (int i = 0; i < QRCount.Count(); i++)
                    {
                        QuestionRecord qr = new QuestionRecord();
                        bool trueData = true;
                        string[] qItem = QRCount[i].Split(',');
                        for (int j = 0; j < qItem.Count(); j++)
                        {
                            switch (qItem[j].Split('=')[0])
                            {
                                case "Totaltime":
                                    trueData = false;
                                    break;
                                case "type":
                                    qr.QuestionType = qItem[j].Split('=')[1];
                                    break;
                                case "qid":
                                    qr.QuestionID = qItem[j].Split('=')[1];
                                    break;
                                case "qtime":
                                    qr.QuestionTime = Convert.ToInt32(qItem[j].Split('=')[1]);
                                    break;
                                case "qs":
                                    qr.QuestionSelect = qItem[j].Split('=')[1];
                                    break;
                            }
                        }
                        // Restored records are appended to QR, so later select events continue the
                        // same log.
                        if (trueData && qr.QuestionID != "")
                            QR.Add(qr);
                    }
                }
            }
            catch
            {

            }
            // Cleared even when parsing failed, since the catch above swallows every error.
            UseDat = false;
        }

        /// <summary>
        /// Gate for TestapPanel_FormClosing; every intended close sets it to true first.
        /// </summary>
        bool bClose = false;

        /// <summary>
        /// Intercepts navigations to the custom schemes the page uses to talk to the form. "select"
        /// logs an answer and saves exam.dat, "print" prints a screenshot, and "hybrid" finishes,
        /// confirms or grades the exam. Any other scheme, such as the file URIs of the pages,
        /// returns and loads normally.
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            erd = new ExamReportData();
            
            // The scheme is compared in lower case.
            switch(e.Url.Scheme.ToLower())
            {
                //選項
                case "select":
                    //處理作答紀錄
                    #region 選項
                    //替換掉特殊編碼
                    {
                        // Only the brace escapes are undone; other percent escapes stay in the
                        // values.
                        string url = e.Url.AbsolutePath.Replace("%7B", "{");
                        url = url.Replace("%7D", "}");


                        //select:type:tf,qid:FB11,time:11,sid:SO3,cancel:false
                        string[] valueSplit = url.Split(',');
                        QuestionRecord qr = new QuestionRecord();
                        bool isCancel = false;
                        for (int i = 0; i < valueSplit.Count(); i++)
                        {
                            switch (valueSplit[i].Split(':')[0])
                            {
                                case "type":
                                    qr.QuestionType = valueSplit[i].Split(':')[1];
                                    break;
                                case "qid":
                                    qr.QuestionID = valueSplit[i].Split(':')[1];
                                    break;
                                case "time":
                                    //取出exam進入頁面開始到現在做了多久，扣掉被使用者設定了的時間
                                    int nowTime = Convert.ToInt16(valueSplit[i].Split(':')[1]);
                                    // The record's time is the difference from the previous
                                    // event's value. Example: PreStartTime 1800 and time:1740 give
                                    // 60 seconds. Convert.ToInt16 throws for values above 32767.
                                    qr.QuestionTime = PreStartTime - nowTime;
                                    //同一題連續作答時，累加前一筆紀錄的時間
                                    if (QR.Count > 0)
                                    {
                                        // If the previous record is for the same question, its
                                        // time is added; e.g. 60 then 15 gives 75. For
                                        // single-answer types the older record is removed below,
                                        // so the surviving record carries the total.
                                        if (qr.QuestionID == QR[QR.Count - 1].QuestionID)
                                            qr.QuestionTime += QR[QR.Count - 1].QuestionTime;
                                    }

                                    // A zero difference, from two events reported with the same
                                    // value, is stored as 1.
                                    if (qr.QuestionTime == 0)
                                        qr.QuestionTime = 1;

                                    // Becomes the baseline for the next event and the Totaltime
                                    // value written to exam.dat.
                                    PreStartTime = nowTime;
                                    break;
                                case "sid":
                                    qr.QuestionSelect = valueSplit[i].Split(':')[1];
                                    break;
                                case "cancel":
                                    if (valueSplit[i].Split(':')[1] == "true")
                                    {
                                        isCancel = true;
                                    }
                                    break;
                            }
                        }

                        // Records of any type not listed here are not added to QR, but exam.dat is
                        // still rewritten.
                        switch (qr.QuestionType)
                        {
                            case "tf":
                            case "s":
                            case "sr":
                            case "mt":
                            case "fb":
                                // Keeps at most one record per question for these types: all
                                // earlier records with the same ID are removed, with j-- to
                                // recheck the slot that shifted down, and the new one goes at the
                                // end.
                                for (int j = 0; j < QR.Count; j++)
                                {
                                    if (QR[j].QuestionID == qr.QuestionID)
                                    {
                                        QR.RemoveAt(j);
                                        j--;
                                    }
                                }
                                QR.Add(qr);
                                break;
                            // Multiple choice keeps one record per selected option. A cancel
                            // removes every record whose option ID equals this one, whichever
                            // question it belongs to.
                            case "m":
                                if (isCancel)
                                {
                                    for (int j = 0; j < QR.Count; j++)
                                    {
                                        if (QR[j].QuestionSelect == qr.QuestionSelect)
                                        {
                                            QR.RemoveAt(j);
                                            j--;
                                        }
                                    }
                                }
                                else
                                    QR.Add(qr);
                                break;
                        }

                        //保存作答紀錄，以便中斷後繼續考試
                        string qrRecord = "Totaltime=" + PreStartTime + ";";
                        // Saved record layout: "Totaltime=N;" followed by one
                        // "type=..,qid=..,qtime=..,qs=..;" entry per record, the format
                        // DocumentCompleted parses back.
                        for (int i = 0; i < QR.Count; i++)
                        {
                            qrRecord += "type=" + QR[i].QuestionType +
                                        ",qid=" + QR[i].QuestionID +
                                        ",qtime=" + QR[i].QuestionTime +
                                        ",qs=" + QR[i].QuestionSelect + ";";
                        }
                        // Same day-based key as in Load. The file is rewritten after every select
                        // event, so a resume picks up the last logged answer.
                        string EncryptKey = TORSALIO.Security.DataCryptor.getMD5(DateTime.Now.ToString("yyyy/MM/dd") + "_" + clsMemberInfo.Email);
                        List<string> DData = new List<string>();
                        DData.Add(HTMLTemplate);
                        DData.Add(qrRecord);
                        DData.Add(lsSQ_str);
                        string EncryptData = Convert.ToBase64String(TORSALIO.Security.DataCryptor.Encrypt(TORSALIO.Security.DataCryptor.ObjectToBytes(DData), EncryptKey));
                        File.WriteAllText(Application.StartupPath + "\\exam.dat", EncryptData);
                    }
                    #endregion
                    break;
                #region print列印回答單
                //print
                case "print":
                    // Only the "finalreport" path acts; other print paths do nothing.
                    switch (e.Url.LocalPath.ToLower())
                    {
                        case "finalreport":
                            TopMost = false;
                            // TopMost is cleared and the screenshot is taken before the dialog
                            // opens, so the dialog itself is not in the printout.
                            CaptureScreen();
                            DialogResult result;

                                result = printDialog1.ShowDialog();
                                if (result != DialogResult.Cancel)
                                {
                                    printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                                    // Margins are in hundredths of an inch, so 100 on each side is
                                    // one inch. The page is printed in landscape.
                                    printDocument1.PrinterSettings.DefaultPageSettings.Margins.Bottom = 100;
                                    printDocument1.PrinterSettings.DefaultPageSettings.Margins.Left = 100;
                                    printDocument1.PrinterSettings.DefaultPageSettings.Margins.Right = 100;
                                    printDocument1.PrinterSettings.DefaultPageSettings.Margins.Top = 100;
                                    printDocument1.PrinterSettings.DefaultPageSettings.Landscape = true;
                                    printDocument1.Print();
                                }
                            break;
                    }
                    break;
                #endregion
                #region 下面函式都有類似的標誌，另一部份則在其他位置
                //hybrid
                //呼叫系統來處理JavaScript的C#程式碼
                case "hybrid":
                    // The query arrives with its leading '?', which is removed here.
                    string query = e.Url.Query.Replace("?", "");

                    switch (e.Url.LocalPath.ToLower())
                    {
                        // Sets bClose before Close so TestapPanel_FormClosing lets the form close.
                        case "finishreport":
                            MessageBox.Show(ClsPublic.str_ThankYou);
                            bClose = true;
                            Close();
                            break;
                        // Creates the upload folder ahead of time, then hands control to the
                        // page's finishExam script.
                        case "confirmfinishexam":
                            {
                                string TmpPath = Application.StartupPath;
                                if (!Directory.Exists(TmpPath + @"\upload"))
                                    Directory.CreateDirectory(TmpPath + @"\upload");
                                webBrowser.StringByEvaluatingJavaScriptFromString("finishExam();");
                            }
                            break;
                        // Grading route. It parses the answers sent by the page, scores each
                        // sampled question against publicED, builds the result XML and the report
                        // HTML, and passes the XML to PostExamResult.
                        case "checkanswer":
                            {
                                #region xmlRange define
                                //wholedoc 完整XML
                                string xmlRange = "<subject version=\"" + Assembly.GetEntryAssembly().GetName().Version.Build +
                                    "\" totaltime=\"#TOTALTIME#\" scores=\"#SCORES#\" subjectid=\"#SUBJECTID#\" subjectname=\"#SUBJECTNAME#\" platform=\"windows\">#CATEGORY# #SUBJECT#</subject>";
                                //存放整份試卷結果的subject
                                const string XMLItems = "<items>#ITEMS#</items>";
                                const string Question = "<item id=\"#ID#\" scores=\"#SCORES#\" useranswer=\"#USERANSWER#\">#ITEM#</item>";
                                const string XMLTimeItem = "<item id=\"#ID#\" scores=\"#SCORES#\" useranswer=\"#USERANSWER#\" itemtime=\"#ITEMTIME#\">#ITEM#</item>";
                                //一個question裡的子描述
                                const string QuestionDesc = "<textdesc text=\"#TEXTDESC#\"/>";
                                //選項
                                const string QuestionOption = "<options answer=\"#ANSTRUE#\" id=\"#OPID#\" text=\"#OPTEXT#\"/>";

                                const string QuestionError = "<errmsg value=\"#ERRMSG#\"/>";
                                string XMLQues = "";
                                #endregion
                                #region 轉檔與評分
                                #region 轉成物件
                                // Example query: "Q1={SO2{SO3,totaltime={1500" gives Q1 with [SO2,
                                // SO3] and totaltime with [1500]. Each piece must contain '=',
                                // otherwise indexing csA[1] throws.
                                List<RespQuestion> lsRQ = new List<RespQuestion>();
                                query = query.Replace("%7B", "{");
                                string[] qArray = query.Split(',');

                                // After the loop, q holds the last parsed entry, which the time
                                // check below reads.
                                RespQuestion q = new RespQuestion();

                                for (int i = 0; i < qArray.Length; i++)
                                {
                                    string[] restChar = { "{" };
                                    string[] csA = qArray[i].Split('=');
                                    q = new RespQuestion();
                                    q.QuestionId = csA[0];

                                    string[] rqArray = csA[1].Split(restChar, StringSplitOptions.RemoveEmptyEntries);
                                    for (int j = 0; j < rqArray.Length; j++)
                                    {
                                        q.Answers.Add(rqArray[j].Trim());
                                    }
                                    lsRQ.Add(q);
                                }

                                try
                                {
                                    // Compares the last entry's first value with the exam's total
                                    // time and shows the time's-up message when they match. An
                                    // empty answer list throws, and the empty catch ignores it.
                                    if (q.Answers[0] == clsMemberInfo.ed.TotalTime.ToString())
                                    {
                                        MessageBox.Show(ClsPublic.str_TimesUp);
                                    }
                                }
                                catch { }
                                #endregion
                                int Percentage = 0;
                                string TotalTimeXML = "";
                                List<SingleTag> lsST = new List<SingleTag>();
                                //question
                                #region 比對回傳的QA，並評分
                                for (int i = 0; i < lsRQ.Count; i++)
                                {
                                    // Entries that match no sampled question are skipped, except
                                    // that the totaltime entry's value is kept as the seconds
                                    // spent for the XML and the report.
                                    SampledQuestion s = publicED.lsSQ.Find(sq => sq.QuestionId == lsRQ[i].QuestionId);
                                    if (s == null)
                                    {
                                        //結束考試、不答完題目，對方都會傳/{totaltime=數字}
                                        //故在此進行窺測，以儲存使用者花幾秒結束考試
                                        if (lsRQ[i].QuestionId == "totaltime")
                                        {
                                            TotalTimeXML = lsRQ[i].Answers[0];
                                        }
                                        continue;
                                    }
                                    string QuestionTrueFalse = "";
                                    string QuestionTrue = "";
                                    string QuestionErr = "";
                                    string OptionXML = "";
                                    string OptionXMLOrigin = "";
                                    string QuestionUserAnswers = "";
                                    switch (s.QuestionType.ToLower())
                                    {
                                        #region TrueFalse
                                        // True/false. A question missing from lsTF is skipped
                                        // entirely, with no score, tag entry or XML item.
                                        case "tf":
                                            TFQuestion tfq = publicED.lsTF.Find(tf => tf.QuestionId == s.QuestionId);
                                            if (tfq == null) continue;
                                            // Every option is listed with its correctness flag,
                                            // cleaned by htmlClear.
                                            foreach (var o in tfq.lsOptions)
                                            {
                                                string gr = "";
                                                gr = QuestionOption.Replace("#ANSTRUE#", htmlClear(o.isAnswer.ToString()));
                                                gr = gr.Replace("#OPID#", o.OptionId);
                                                gr = gr.Replace("#OPTEXT#", htmlClear(o.OptionDesc));
                                                OptionXML += gr;
                                            }

                                            // The user's answers are joined before the grading
                                            // loop removes entries from the list, so the XML
                                            // records the original selection.
                                            for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                            {
                                                QuestionUserAnswers += (QuestionUserAnswers == "" ? System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]) : "," + System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]));
                                            }
                                            //考試中，就算User選擇2個是真，現在的題型也當作一個真
                                            for (int j = 0; j < tfq.lsOptions.Count; j++)
                                            {
                                                // Each correct option must be found among the user's
                                                // answers and is removed when found. The first
                                                // correct option not found adds an "ERROR" marker
                                                // and stops the check.
                                                if (tfq.lsOptions[j].isAnswer)
                                                {
                                                    //user的是選項真正的ANS
                                                    if (lsRQ[i].Answers.Find(rq => rq == tfq.lsOptions[j].OptionId) != null)
                                                        lsRQ[i].Answers.Remove(lsRQ[i].Answers.Find(rq => rq == tfq.lsOptions[j].OptionId));
                                                    else
                                                    {
                                                        lsRQ[i].Answers.Add("ERROR");
                                                        break;
                                                    }
                                                }
                                            }

                                            // Full credit only when nothing is left, meaning every
                                            // correct option was chosen and nothing else. Example:
                                            // correct {O1, O3}; {O1, O3} scores, {O1} leaves
                                            // ERROR, {O1, O2, O3} leaves O2. A duplicated answer
                                            // also leaves a copy and scores zero.
                                            if (lsRQ[i].Answers.Count == 0)
                                            {
                                                erd.Scores += s.Score;
                                                // SingleTag takes the tag, the points earned and the
                                                // points possible; these are summed per tag below.
                                                lsST.Add(new SingleTag(s.TagName, s.Score, s.Score));
                                            }
                                            else
                                            {
                                                // The explanation is attached only to wrongly
                                                // answered questions.
                                                QuestionErr = QuestionError.Replace("#ERRMSG#", System.Net.WebUtility.HtmlEncode(htmlClear(tfq.Explain)));
                                                lsST.Add(new SingleTag(s.TagName, 0, s.Score));
                                            }

                                            QuestionTrueFalse = QuestionDesc.Replace("#TEXTDESC#", System.Net.WebUtility.HtmlEncode(htmlClear(tfq.QuestionDesc)));
                                            // The item's #SCORES# is the question's full value
                                            // whether or not it was earned.
                                            QuestionTrue = Question.Replace("#ID#", tfq.QuestionId).Replace("#SCORES#", s.Score.ToString());
                                            QuestionTrue = QuestionTrue.Replace("#ITEM#", QuestionTrueFalse + OptionXML + OptionXMLOrigin + QuestionErr);
                                            // #USERANSWER# is filled after #ITEM#, on the finished
                                            // item string.
                                            QuestionTrue = QuestionTrue.Replace("#USERANSWER#", QuestionUserAnswers);
                                            XMLQues += QuestionTrue;
                                            break;
                                        #endregion

                                        #region SingleSelection
                                        // Single choice uses the same all-correct, nothing-extra
                                        // rule, so the right option plus any other option scores
                                        // zero.
                                        case "s":
                                            SingleQuestion sq = publicED.lsSingle.Find(so => so.QuestionId == s.QuestionId);
                                            if (sq == null) continue;
                                            string QuestionTrueFalseSingle = "";
                                            string QuestionTrueSingle = "";
                                            string QuestionErrSingle = "";
                                            string OptionXMLSingle = "";
                                            string OptionXMLOriginSingle = "";
                                            string QuestionUserAnswersSingle = "";

                                            foreach (var so in sq.lsOptions)
                                            {
                                                string so1 = "";
                                                so1 = QuestionOption.Replace("#ANSTRUE#", htmlClear(so.isAnswer.ToString()));
                                                so1 = so1.Replace("#OPID#", so.OptionId);
                                                so1 = so1.Replace("#OPTEXT#", htmlClear(so.OptionDesc));
                                                OptionXMLSingle += so1;
                                            }
                                            //UserAnswerTemp 依官方格式，合併到最後的UserAnswer字串裡
                                            for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                            {
                                                QuestionUserAnswersSingle += (QuestionUserAnswersSingle == "" ? System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]) : "," + System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]));
                                            }
                                            //考試中，就算User選擇2個是真，現在的題型也當作一個真
                                            for (int j = 0; j < sq.lsOptions.Count; j++)
                                            {
                                                if (sq.lsOptions[j].isAnswer)
                                                {
                                                    //user的是選項真正的ANS
                                                    if (lsRQ[i].Answers.Find(rq => rq == sq.lsOptions[j].OptionId) != null)
                                                    {
                                                        lsRQ[i].Answers.Remove(lsRQ[i].Answers.Find(rq => rq == sq.lsOptions[j].OptionId));
                                                    }
                                                    else
                                                    {
                                                        lsRQ[i].Answers.Add("ERROR");
                                                        break;
                                                    }
                                                }
                                            }

                                            if (lsRQ[i].Answers.Count == 0)
                                            {
                                                erd.Scores += s.Score;
                                                lsST.Add(new SingleTag(s.TagName, s.Score, s.Score));
                                            }
                                            else
                                            {
                                                QuestionErrSingle = QuestionError.Replace("#ERRMSG#", System.Net.WebUtility.HtmlEncode(htmlClear(sq.Explain)));
                                                lsST.Add(new SingleTag(s.TagName, 0, s.Score));
                                            }

                                            QuestionTrueFalseSingle = QuestionDesc.Replace("#TEXTDESC#", System.Net.WebUtility.HtmlEncode(htmlClear(sq.QuestionDesc)));
                                            QuestionTrueSingle = Question.Replace("#ID#", sq.QuestionId).Replace("#SCORES#", s.Score.ToString());
                                            QuestionTrueSingle = QuestionTrueSingle.Replace("#ITEM#", QuestionTrueFalseSingle + OptionXMLSingle + OptionXMLOriginSingle + QuestionErrSingle);
                                            QuestionTrueSingle = QuestionTrueSingle.Replace("#USERANSWER#", QuestionUserAnswersSingle);
                                            XMLQues += QuestionTrueSingle;
                                            break;
                                        #endregion

                                        #region MultipleSelection
                                        // Multiple choice uses the same rule with no partial
                                        // credit. Example: correct {A, C} and answer {A} scores
                                        // zero.
                                        case "m":
                                            MultipleQuestion mq = publicED.lsMultiple.Find(so => so.QuestionId == s.QuestionId);
                                            if (mq == null) continue;

                                            string QuestionTrueFalseMultiple = "";
                                            string QuestionTrueMultiple = "";
                                            string QuestionErrMultiple = "";
                                            string OptionXMLMultiple = "";
                                            string OptionXMLOriginMultiple = "";

                                            foreach (var o in mq.lsOptions)
                                            {
                                                string so1 = "";
                                                so1 = QuestionOption.Replace("#ANSTRUE#", htmlClear(o.isAnswer.ToString()));
                                                so1 = so1.Replace("#OPID#", o.OptionId);
                                                so1 = so1.Replace("#OPTEXT#", htmlClear(o.OptionDesc));
                                                OptionXMLMultiple += so1;
                                            }

                                            string QuestionUserAnswersMultiple = "";
                                            for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                            {
                                                QuestionUserAnswersMultiple += (QuestionUserAnswersMultiple == "" ? System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]) : "," + System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]));
                                            }
                                            //考試中，就算User選擇2個是真，現在的題型也當作一個真
                                            for (int j = 0; j < mq.lsOptions.Count; j++)
                                            {
                                                if (mq.lsOptions[j].isAnswer)
                                                {
                                                    //user的是選項真正的ANS
                                                    if (lsRQ[i].Answers.Find(rq => rq == mq.lsOptions[j].OptionId) != null)
                                                    {
                                                        lsRQ[i].Answers.Remove(lsRQ[i].Answers.Find(rq => rq == mq.lsOptions[j].OptionId));
                                                    }
                                                    else
                                                    {
                                                        lsRQ[i].Answers.Add("ERROR");
                                                        break;
                                                    }
                                                }
                                            }

                                            //使用者回答正確的選項數量
                                            if (lsRQ[i].Answers.Count == 0)
                                            {
                                                erd.Scores += s.Score;
                                                lsST.Add(new SingleTag(s.TagName, s.Score, s.Score));
                                            }
                                            else
                                            {
                                                QuestionErrMultiple = QuestionError.Replace("#ERRMSG#", System.Net.WebUtility.HtmlEncode(mq.Explain));
                                                lsST.Add(new SingleTag(s.TagName, 0, s.Score));
                                            }
                                            QuestionTrueFalseMultiple = QuestionDesc.Replace("#TEXTDESC#", System.Net.WebUtility.HtmlEncode(htmlClear(mq.QuestionDesc)));
                                            QuestionTrueMultiple = Question.Replace("#ID#", mq.QuestionId).Replace("#SCORES#", s.Score.ToString());
                                            QuestionTrueMultiple = QuestionTrueMultiple.Replace("#ITEM#", QuestionTrueFalseMultiple + OptionXMLMultiple + OptionXMLOriginMultiple + QuestionErrMultiple);
                                            QuestionTrueMultiple = QuestionTrueMultiple.Replace("#USERANSWER#", QuestionUserAnswersMultiple);
                                            XMLQues += QuestionTrueMultiple;
                                            break;
                                        #endregion

                                        #region SingleRepsonse
                                        case "sr":
                                            SRQuestion srq = publicED.lsSR.Find(sr => sr.QuestionId == s.QuestionId);
                                            if (srq == null) continue;

                                            string QuestionTrueFalseSR = "";
                                            string QuestionTrueSR = "";
                                            string QuestionErrSR = "";
                                            string OptionXMLSR = "";
                                            string OptionXMLOriginSR = "";

                                            // For ordering items, the options attribute holds the
                                            // item's correct position (AOrder) instead of a
                                            // true/false flag.
                                            foreach (var so in srq.lsSO)
                                            {
                                                string sro = "";
                                                sro = QuestionOption.Replace("#ANSTRUE#", so.AOrder.ToString());
                                                sro = sro.Replace("#OPID#", so.SRItemId);
                                                sro = sro.Replace("#OPTEXT#", htmlClear(so.Item));
                                                OptionXMLSR += sro;
                                            }

                                            string QuestionUserAnswersSR = "";
                                            for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                            {
                                                QuestionUserAnswersSR += (QuestionUserAnswersSR == "" ? System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]) : "," + System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]));
                                            }
                                            //過程中判斷多答題目的正確性
                                            bool isTrueSR = true;
                                            // Correct only when the answer count equals the item
                                            // count and, at each position j, the item whose AOrder
                                            // is j+1 is the one answered there. Example: B has
                                            // AOrder 1 and A has AOrder 2; the answer [B, A] is
                                            // correct.
                                            if (lsRQ[i].Answers.Count == srq.lsSO.Count)
                                            {
                                                for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                                {
                                                    for (int k = 0; k < srq.lsSO.Count; k++)
                                                    {
                                                        // A position with no item of matching AOrder is not
                                                        // checked at all.
                                                        if (srq.lsSO[k].AOrder - 1 == j)
                                                        {
                                                            if (srq.lsSO[k].SRItemId != lsRQ[i].Answers[j])
                                                            {
                                                                isTrueSR = false;
                                                                // The break leaves only the inner loop, but isTrueSR
                                                                // stays false for the rest of the check.
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                isTrueSR = false;
                                            }
                                            if (isTrueSR)
                                            {
                                                erd.Scores += s.Score;
                                                lsST.Add(new SingleTag(s.TagName, s.Score, s.Score));
                                            }
                                            else
                                            {
                                                QuestionErrSR = QuestionError.Replace("#ERRMSG#", System.Net.WebUtility.HtmlEncode(srq.Explain));
                                                lsST.Add(new SingleTag(s.TagName, 0, s.Score));
                                            }
                                            QuestionTrueFalseSR = QuestionDesc.Replace("#TEXTDESC#", System.Net.WebUtility.HtmlEncode(htmlClear(srq.QuestionDesc)));
                                            QuestionTrueSR = Question.Replace("#ID#", srq.QuestionId).Replace("#SCORES#", s.Score.ToString());
                                            QuestionTrueSR = QuestionTrueSR.Replace("#ITEM#", QuestionTrueFalseSR + OptionXMLSR + OptionXMLOriginSR + QuestionErrSR);
                                            QuestionTrueSR = QuestionTrueSR.Replace("#USERANSWER#", QuestionUserAnswersSR);
                                            XMLQues += QuestionTrueSR;
                                            break;
                                        #endregion

                                        #region MatchItem
                                        case "mt":
                                            string QuestionTrueFalseMI = "";
                                            string QuestionTrueMI = "";
                                            string QuestionErrMI = "";
                                            string OptionXMLMI = "";
                                            string OptionXMLOriginMI = "";
                                            string QuestionUserAnswersMI = "";
                                            // For matching items, the options attribute holds the
                                            // right-side text and the option text is the left-side
                                            // text.
                                            MIQuestion miq = publicED.lsMI.Find(mi => mi.QuestionId == s.QuestionId);
                                            for (int j = 0; j < miq.lsMO.Count; j++)
                                            {
                                                string mi = "";
                                                mi = QuestionOption.Replace("#ANSTRUE#", htmlClear(miq.lsMO[j].ItemRDesc));
                                                mi = mi.Replace("#OPID#", miq.lsMO[j].MIItemId);
                                                mi = mi.Replace("#OPTEXT#", htmlClear(miq.lsMO[j].ItemLDesc));
                                                OptionXMLMI += mi;
                                            }

                                            //UserAnswerTemp 依官方格式，合併到最後的UserAnswer字串裡
                                            for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                            {
                                                QuestionUserAnswersMI += (QuestionUserAnswersMI == "" ? System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]) : "," + System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]));
                                            }
                                            //過程中判斷多答題目的正確性
                                            bool isTrueMI;
                                            // RealStr collects the user's answers and UserStr
                                            // collects the item IDs in stored order. The question
                                            // is correct only when both comma-joined strings are
                                            // identical. Example: items [M1, M2, M3] require
                                            // exactly the answer "M1,M2,M3".
                                            if (lsRQ[i].Answers.Count > 0)
                                            {
                                                string UserStr = "";
                                                string RealStr = "";
                                                for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                                {
                                                    if (RealStr == "") RealStr = lsRQ[i].Answers[j];
                                                    else RealStr += "," + lsRQ[i].Answers[j];
                                                }
                                                for (int j = 0; j < miq.lsMO.Count; j++)
                                                {
                                                    if (UserStr == "") UserStr = miq.lsMO[j].MIItemId;
                                                    else UserStr += "," + miq.lsMO[j].MIItemId;
                                                }
                                                //比對字串
                                                if (RealStr == UserStr) isTrueMI = true;
                                                else isTrueMI = false;
                                            }
                                            else
                                            {
                                                isTrueMI = false;
                                            }
                                            if (isTrueMI)
                                            {
                                                erd.Scores += s.Score;
                                                lsST.Add(new SingleTag(s.TagName, s.Score, s.Score));
                                            }
                                            else
                                            {
                                                QuestionErrMI = QuestionError.Replace("#ERRMSG#", System.Net.WebUtility.HtmlEncode(miq.Explain));
                                                lsST.Add(new SingleTag(s.TagName, 0, s.Score));
                                            }
                                            QuestionTrueFalseMI = QuestionDesc.Replace("#TEXTDESC#", System.Net.WebUtility.HtmlEncode(htmlClear(miq.QuestionDesc)));
                                            QuestionTrueMI = Question.Replace("#ID#", miq.QuestionId).Replace("#SCORES#", s.Score.ToString());
                                            QuestionTrueMI = QuestionTrueMI.Replace("#ITEM#", QuestionTrueFalseMI + OptionXMLMI + OptionXMLOriginMI + QuestionErrMI);
                                            QuestionTrueMI = QuestionTrueMI.Replace("#USERANSWER#", QuestionUserAnswersMI);
                                            XMLQues += QuestionTrueMI;
                                            break;
                                        #endregion

                                        #region FillBlank
                                        case "fb":
                                            string QuestionTrueFalseFB = "";
                                            string QuestionTrueFB = "";
                                            string QuestionErrFB = "";
                                            string OptionXMLFB = "";
                                            string OptionXMLOriginFB = "";
                                            string QuestionUserAnswersFB = "";

                                            FBQuestion fbq = publicED.lsFB.Find(fb => fb.QuestionId == s.QuestionId);
                                            // One option element per expected answer, marked
                                            // "TRUE" with an empty ID.
                                            for (int j = 0; j < fbq.lsAnswers.Count; j++)
                                            {
                                                string fb = "";
                                                fb = QuestionOption.Replace("#ANSTRUE#", "TRUE");
                                                fb = fb.Replace("#OPID#", "");
                                                fb = fb.Replace("#OPTEXT#", htmlClear(fbq.lsAnswers[j]));
                                                OptionXMLFB += fb;
                                            }

                                            //UserAnswerTemp 依官方格式，合併到最後的UserAnswer字串裡
                                            for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                            {
                                                // Answers are percent-decoded in place, so both the
                                                // recorded answer and the comparison use the decoded
                                                // text.
                                                lsRQ[i].Answers[j] = Uri.UnescapeDataString(lsRQ[i].Answers[j]);
                                                QuestionUserAnswersFB += (QuestionUserAnswersFB == "" ? System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]) : "," + System.Net.WebUtility.HtmlEncode(lsRQ[i].Answers[j]));
                                            }

                                            //過程中判斷填充題目的正確性
                                            bool isTrueFB;
                                            // Answers and expected values are each joined with
                                            // commas and compared case-insensitively. Example:
                                            // expected ["cat", "Dog"] and answers ["CAT", "dog"]
                                            // match.
                                            if (lsRQ[i].Answers.Count > 0)
                                            {
                                                string UserStr = "";
                                                for (int j = 0; j < lsRQ[i].Answers.Count; j++)
                                                {
                                                    if (UserStr == "") UserStr = lsRQ[i].Answers[j];
                                                    else UserStr += "," + lsRQ[i].Answers[j];
                                                }
                                                string RealStr = "";
                                                for (int j = 0; j < fbq.lsAnswers.Count; j++)
                                                {
                                                    if (RealStr == "")
                                                    {
                                                        RealStr = fbq.lsAnswers[j];
                                                    }
                                                    else
                                                    {
                                                        RealStr += "," + fbq.lsAnswers[j];
                                                    }
                                                }
                                                //比對字串
                                                if (UserStr.ToLower() == RealStr.ToLower()) isTrueFB = true;
                                                else isTrueFB = false;
                                            }
                                            else
                                            {
                                                isTrueFB = false;
                                            }
                                            if (isTrueFB)
                                            {
                                                erd.Scores += s.Score;
                                                lsST.Add(new SingleTag(s.TagName, s.Score, s.Score));
                                            }
                                            else
                                            {
                                                QuestionErrFB = QuestionError.Replace("#ERRMSG#", System.Net.WebUtility.HtmlEncode(fbq.Explain));
                                                lsST.Add(new SingleTag(s.TagName, 0, s.Score));
                                            }
                                            QuestionTrueFalseFB = QuestionDesc.Replace("#TEXTDESC#", System.Net.WebUtility.HtmlEncode(htmlClear(fbq.QuestionDesc)));
                                            QuestionTrueFB = Question.Replace("#ID#", fbq.QuestionId).Replace("#SCORES#", s.Score.ToString());
                                            QuestionTrueFB = QuestionTrueFB.Replace("#ITEM#", QuestionTrueFalseFB + OptionXMLFB + OptionXMLOriginFB + QuestionErrFB);
                                            QuestionTrueFB = QuestionTrueFB.Replace("#USERANSWER#", QuestionUserAnswersFB);

                                            XMLQues += QuestionTrueFB;
                                            break;
                                        #endregion
                                    }
                                }
                                #endregion
                                #region 傳輸
                                // Fills the XML wrapper: #SUBJECT# becomes the items list, then
                                // total time, subject ID and name. #CATEGORY# and #SCORES# are
                                // filled further down.
                                string wholedoc = xmlRange.Replace("#SUBJECT#", XMLItems.Replace("#ITEMS#", XMLQues));
                                wholedoc = wholedoc.Replace("#TOTALTIME#", TotalTimeXML).Replace("#SUBJECTID#", publicED.SubjectId).Replace("#SUBJECTNAME#", publicED.SubjectName);
                                // A non-empty ERHTML tells OnResultFetched to show this locally
                                // built report instead of the server's.
                                ERHTML = File.ReadAllText(RootPath + @"tmp\modules\examreport.html");

                                ERHTML = ERHTML.Replace("{SUBJECTNAME}", clsMemberInfo.SubjectName);
                                ERHTML = ERHTML.Replace("{BASE64}", publicED.candidate.Picture);
                                ERHTML = ERHTML.Replace("{NAME}", publicED.candidate.NameOnLicense);
                                ERHTML = ERHTML.Replace("{ROOMINFO}", publicED.candidate.RoomName);
                                ERHTML = ERHTML.Replace("{EXAMDATE}", publicED.candidate.TestDate);
                                // Seconds are shown as a time span; 1234 becomes 00:20:34.
                                ERHTML = ERHTML.Replace("{TOTALTIME}", TimeSpan.FromSeconds(Convert.ToInt32(TotalTimeXML)).ToString());
                                // Passing compares the earned total with
                                // clsMemberInfo.ed.PassScores. The stamp image path is relative
                                // and resolves inside active\.
                                string PassOrNot = erd.Scores >= clsMemberInfo.ed.PassScores ? "<img id=\"Result\" src=\"images/02_stamp_pass.png\"/>" : "<img id=\"Result\" src=\"images/02_stamp_fail.png\"/>";
                                ERHTML = ERHTML.Replace("{PASSORNOT}", PassOrNot);
                                // Format "0" rounds to a whole number, so 7.6 is shown as 8.
                                ERHTML = ERHTML.Replace("{SCORE}", erd.Scores.ToString("0"));
                                ERHTML = ERHTML.Replace("{PASSSCORE}", publicED.PassScores.ToString("0"));
                                ERHTML = ERHTML.Replace("{YOURSCORE}", erd.Scores.ToString("0"));

                                // If the pass mark exceeds the full mark, FullMark in publicED is
                                // set to 100 before the percentages below.
                                if (publicED.PassScores > publicED.FullMark)
                                    publicED.FullMark = 100;

                                // Expresses a score as a percentage of the full mark. Example:
                                // pass 70 of full mark 200 gives 35.
                                ERHTML = ERHTML.Replace("{PASSSCOREMOD}", ((float)publicED.PassScores / ((float)publicED.FullMark / 100)).ToString());
                                ERHTML = ERHTML.Replace("{YOURSCOREMOD}", ((float)erd.Scores / ((float)publicED.FullMark / 100)).ToString());

                                //先把每個TAG進行彙總
                                Dictionary<string, TagSummary> dictTagSummary = new Dictionary<string, TagSummary>();
                                // Sums earned and possible points per tag and recomputes the ratio
                                // after each addition. Example: tag T1 with (2 of 2) and (0 of 3)
                                // ends at 2/5 = 0.4.
                                for (int i = 0; i < lsST.Count; i++)
                                {
                                    if (!dictTagSummary.ContainsKey(lsST[i].TagName))
                                    {
                                        TagSummary tagTotal = new TagSummary();
                                        tagTotal.TagName = lsST[i].TagName;
                                        // The tag's full name comes from dictTagMap; a tag missing
                                        // from the map throws KeyNotFoundException.
                                        tagTotal.TagFullName = publicED.dictTagMap[lsST[i].TagName];
                                        tagTotal.Scores += lsST[i].Scores;
                                        tagTotal.MaxScores += lsST[i].MaxScores;
                                        tagTotal.Percentage = tagTotal.Scores / tagTotal.MaxScores;
                                        dictTagSummary.Add(lsST[i].TagName, tagTotal);
                                    }
                                    else
                                    {
                                        TagSummary tagTotal = dictTagSummary[lsST[i].TagName];
                                        tagTotal.TagFullName = publicED.dictTagMap[lsST[i].TagName];
                                        tagTotal.Scores += lsST[i].Scores;
                                        tagTotal.MaxScores += lsST[i].MaxScores;
                                        tagTotal.Percentage = tagTotal.Scores / tagTotal.MaxScores;
                                        dictTagSummary[lsST[i].TagName] = tagTotal;
                                    }
                                }
                                // Rounds each ratio to three decimals through a string round trip;
                                // 0.66666 becomes 0.667.
                                foreach (KeyValuePair<string, TagSummary> kp in dictTagSummary)
                                {
                                    kp.Value.Percentage = Convert.ToDouble(kp.Value.Percentage.ToString("0.000"));
                                }

                                string catTmp = "";
                                // Categories are written in key order, with the ratio scaled to a
                                // percentage with one decimal, so 0.667 is written as 66.7.
                                foreach (System.Collections.Generic.KeyValuePair<string, TagSummary> s in dictTagSummary.OrderBy(s => s.Key))
                                {
                                    string csTemp = "<category><categoryid>{categoryid}</categoryid><categoryname>{categoryname}</categoryname><percentage>{percentage}</percentage></category>";
                                    csTemp = csTemp.Replace("{categoryid}", s.Key);
                                    csTemp = csTemp.Replace("{categoryname}", s.Value.TagFullName);
                                    csTemp = csTemp.Replace("{percentage}", Math.Round((s.Value.Percentage) * 100, 1).ToString("0.0"));
                                    catTmp += csTemp;
                                }
                                catTmp = "<categories>" + catTmp + "</categories>";
                                wholedoc = wholedoc.Replace("#CATEGORY#", catTmp);

                                // lsTS is static on ExamReportData, so it is emptied before being
                                // refilled with copies of this exam's tag totals, sorted by tag
                                // name.
                                ExamReportData.lsTS.Clear();

                                foreach (string s in dictTagSummary.Keys)
                                    ExamReportData.lsTS.Add(dictTagSummary[s].Clone());

                                ExamReportData.lsTS = ExamReportData.lsTS.OrderBy(o => o.TagName).ToList();

                                string htmlTable = File.ReadAllText(RootPath + @"tmp\modules\examreport_table.html");
                                string echtmlCategory = "";
                                // For subject IDs containing "MDA" in any case, the table gets one
                                // empty row and a fixed heading text in the report is replaced
                                // with a full-width space.
                                if (publicED.SubjectId.ToUpper().Contains("MDA"))
                                {
                                    echtmlCategory += htmlTable.Replace("{TAGNAME}", "");
                                    echtmlCategory = echtmlCategory.Replace("{PERCENTAGE}", "");
                                    ERHTML = ERHTML.Replace("能力指標", "　");
                                }
                                else
                                {
                                    for (int i = 0; i < ExamReportData.lsTS.Count; i++)
                                    {
                                        // Tags whose full name contains a fixed phrase are left
                                        // out of the report table but remain in the XML
                                        // categories.
                                        if (ExamReportData.lsTS[i].TagFullName.Contains("全国计算机"))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            echtmlCategory += htmlTable.Replace("{TAGNAME}", ExamReportData.lsTS[i].TagFullName);
                                            // Rounded to two decimals and then formatted with one,
                                            // so 0.6666 becomes "66.7%". Each replace acts on the
                                            // accumulated table, where only the newest row still
                                            // has the placeholder.
                                            echtmlCategory = echtmlCategory.Replace("{PERCENTAGE}", Math.Round((ExamReportData.lsTS[i].Percentage) * 100, 2).ToString("0.0") + "%");
                                        }
                                    }
                                }
                                ERHTML = ERHTML.Replace("{CATEGORYSCORE}", echtmlCategory);
                                #endregion
                                #endregion
                                // Filled last: each item's #SCORES# was already set per question,
                                // so only the subject root attribute still holds the placeholder.
                                // It receives the rounded earned total.
                                wholedoc = wholedoc.Replace("#SCORES#", erd.Scores.ToString("0"));
                                PostExamResult(wholedoc);
                                break;
                            }
                    }
                #endregion
                    // Only the hybrid branch reaches this point and cancels the navigation; the
                    // select and print branches break before it.
                    e.Cancel = true;
                    break;
                // Any other scheme returns without cancelling, so normal page loads go ahead.
                default: return;
            }
        }

        /// <summary>
        ///     把描述裡的HTML標籤剔除掉並進行HTML編碼
        /// </summary>
        /// <param name="desc"></param>
        /// <returns></returns>
        private string htmlClear(string desc)
        {
            //從<取出線，看他有幾個
            Regex leftMark = new Regex("<");
            // Counts '<' and '>' in the text to decide how many tag removals to try.
            MatchCollection lsMcLeftMark = leftMark.Matches(desc);
            //從>取出線，看他有幾個
            Regex rightMark = new Regex(">");
            MatchCollection lsMcRightMark = rightMark.Matches(desc);
            int matchAmount = 0;
            // The two checks together keep the smaller count. Example: "a<b>c</b>" has 2 and 2, so
            // two removals are tried.
            if (lsMcLeftMark.Count == lsMcRightMark.Count)
                matchAmount = lsMcLeftMark.Count;
            if (lsMcLeftMark.Count > lsMcRightMark.Count)
                matchAmount = lsMcRightMark.Count;
            else
                matchAmount = lsMcLeftMark.Count;

            // With no complete bracket pair the text is only HTML-encoded.
            if (matchAmount == 0)
                return System.Net.WebUtility.HtmlEncode(desc);
            //迴圈裡，每次迴圈都取一個
            else
                try
                {
                    // Each pass cuts from the first '<' through the next '>' after it. Example:
                    // "a<b>c</b>" becomes "ac</b>" and then "ac".
                    for (int i = 0; i < matchAmount; i++)
                    {
                        //取左邊的標籤
                        int opCharacterIdx = desc.IndexOf("<");
                        string front = desc.Substring(0, opCharacterIdx);
                        string back = desc.Substring(opCharacterIdx, desc.Length - opCharacterIdx);

                        // If no '>' follows the '<', the index becomes 0 and that pass removes
                        // nothing; "x > y <z" is returned encoded but otherwise unchanged.
                        int clCharacterIdx = back.IndexOf(">") + 1;
                        string back2 = back.Substring(clCharacterIdx, back.Length - clCharacterIdx);
                        desc = front + back2;
                    }
                }
                catch
                {
                    // On any exception, the text as reduced so far is encoded and returned.
                    return System.Net.WebUtility.HtmlEncode(desc);
                }

            return System.Net.WebUtility.HtmlEncode(desc);
        }

        /// <summary>
        /// Removes fixed 16pt div and span wrappers, in raw and HTML-encoded form, then trims the
        /// first inline image tag and the first PNG data URI.
        /// </summary>
        private string imagBaseClear(string xml)
        {
            xml = xml.Replace("<div style=\"font-size:16pt;{STYLE}\">", "");
            xml = xml.Replace("&lt;div style=&quot;font-size:16pt;{STYLE}&quot;&gt;", "");
            xml = xml.Replace("&lt;span style=&quot;font-size:16pt;&quot;&gt;", "");
            xml = xml.Replace("&lt;/span&gt;", "");
            xml = xml.Replace("&lt;/div&gt;", "");
            xml = xml.Replace("<span style=\"font-size:16pt;\">", "");
            xml = xml.Replace("</span>", "");
            xml = xml.Replace("</div>", "");

            // Only the first image tag is handled. The text from "<img " up to its '>' is removed
            // and the '>' is kept, so "a<img src=x>b" becomes "a>b".
            if (xml.Contains("<img "))
            {
                int ss = xml.IndexOf("<img ");
                //前面
                string front = xml.Substring(0, ss);
                //剩下
                string back = xml.Substring(ss, xml.Length - ss);
                int skipWord = back.IndexOf(">");
                string back2 = back.Substring(skipWord, back.Length - skipWord);
                xml = front + back2;
            }

            if (xml.Contains("data:image/png;"))
            {
                int ss = xml.IndexOf("data:image/png;");
                //前面
                string front = xml.Substring(0, ss);
                //剩下
                string back = xml.Substring(ss, xml.Length - ss);
                // Removes from the data URI up to three characters before the next '>'. Example:
                // 'data:image/png;base64,AAA" />' leaves '" />'.
                int skipWord = back.IndexOf(">") - 3;
                string back2 = back.Substring(skipWord, back.Length - skipWord);
                xml = front + back2;
            }

            return xml;
        }
        #endregion
        #region Result
        /// <summary>
        /// Hides the exam window, restores the desktop and taskbar, then encrypts the result XML.
        /// It wraps it with login details in an outer encrypted package, writes that package to
        /// upload\ and passes it to Upload.
        /// </summary>
        private void PostExamResult(string sEncodedXmlResult)
        {
            this.Visible = false;
            WindowState = FormWindowState.Normal;
            TORSALIO.Utilities.DeskTop.Show();
            TaskbarHide.Taskbar.Show();
            string xmlResult = "";
            // With an empty subject ID, the result sent on is empty.
            if (publicED.SubjectId != "")
                xmlResult = sEncodedXmlResult;
            // Compared in upper case; this marker sends the offline notice and skips scoring.
            if (xmlResult.ToUpper() == "ERROR=NOFINISH")
            {
                NotifyServerOffline();
                MessageBox.Show(ClsPublic.str_NoFinishNoScore);
            }
            else
            {
                xmlResult = xmlResult.Replace("#SUBJECTID#", publicED.SubjectId);
                Random rnd = new Random();
                // A random number string, e.g. "0.48371...", serves both as the salt for this
                // upload's key (SHA-256 of MD5(email + salt) + password) and as the package file
                // name.
                string tmpRndPath = rnd.NextDouble().ToString();

                //取得本次加密用的KEY
                string keyTmpPath = TORSALIO.Security.DataCryptor.getSHA256(TORSALIO.Security.DataCryptor.getMD5(clsMemberInfo.Email + tmpRndPath) + clsMemberInfo.Password);

                //使用本次Key來進行真實考試資料的內容加密
                string encryptedResult = Convert.ToBase64String(DataCryptor.Encrypt(Encoding.UTF8.GetBytes(xmlResult), keyTmpPath));

                // The package entries are in a fixed order: command, email, password, salt,
                // encrypted XML, group code, proctor email, and the SHA-256 of the plain XML.
                List<string> uploadPackage = new List<string>();

                uploadPackage.Add("ictuploadscores");
                uploadPackage.Add(clsMemberInfo.Email);
                uploadPackage.Add(clsMemberInfo.Password);
                uploadPackage.Add(tmpRndPath);
                uploadPackage.Add(encryptedResult);
                uploadPackage.Add(clsMemberInfo.GroupCode);
                uploadPackage.Add(clsMemberInfo.ProctorEmail);
                uploadPackage.Add(TORSALIO.Security.DataCryptor.getSHA256(xmlResult));

                #region 封包
                string toUploadPath = Application.StartupPath;
                string fileName = tmpRndPath + ".uld";
                string fullNameFormat = System.IO.Path.Combine(toUploadPath, fileName);
                // The outer layer uses the SHA-256 of EncodePwd, the same key Upload and
                // NotifyServerOffline use.
                string toBeUploadComm = Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(uploadPackage), DataCryptor.getSHA256(EncodePwd)));
                #endregion
                if (!Directory.Exists(toUploadPath + @"\upload"))
                    Directory.CreateDirectory(toUploadPath + @"\upload");

                // Written before the upload is tried, so the package stays on disk if the upload
                // fails or the app closes.
                File.WriteAllText(toUploadPath + @"\upload\" + fileName, toBeUploadComm);

                Upload(toBeUploadComm, toUploadPath + @"\upload\" + fileName);
            }
        }
        /// <summary>
        /// Checks the package, sends the offline notice, and posts the package as a form field to
        /// the product service. The reply goes to OnResultFetched. Every failure backs up the
        /// package as an error, shows a message and closes the form.
        /// </summary>
        public void Upload(string ToBeUploadData, string UploadFileName)
        {
            try
            {
                // Decrypting with the same key checks that the package can be read; a failure goes
                // to the catch below.
                List<string> lsContent = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(ToBeUploadData), DataCryptor.getSHA256(EncodePwd)));
                // 如果發生網路異常，則直接關閉
                if (!ClsPublic.CheckInternet())
                {
                    // Without internet, the package file stays in upload\ with no dated backup
                    // copy, and the form closes.
                    MessageBox.Show(ClsPublic.str_InternetErrorNoUpload);
                    bClose = true;
                    ClsPublic.LoginClose = true;
                    Close();
                    return;
                }

                //Upload
                NotifyServerOffline();
                // The offline notice above is sent before every upload attempt.
                WebClient WClient = new WebClient();
                WClient.Proxy = ClsPublic.SwebProxy;
                string url = ClsPublic.BasicUrl + "Mobile/1ICTCProductService.aspx";

                string Data = "qstring=@qstring";
                // The Base64 text is escaped by UrlEncode so that '+', '/' and '=' reach the
                // server unchanged inside the form-encoded body.
                Data = Data.Replace("@qstring", UrlEncode(ToBeUploadData));

                WClient.Encoding = System.Text.Encoding.UTF8;

                //將傳遞的字元轉換為Byte
                byte[] PostData = Encoding.UTF8.GetBytes(Data);

                //指定 Http header
                WClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                //傳送資訊執行Post，註明來源與Post內容，得出回傳值存入arrRes
                Byte[] arrRes = WClient.UploadData(url, "POST", PostData);
                //把Byte轉換為字串，得到回傳內容
                string Result = Encoding.UTF8.GetString(arrRes);
                //呼叫回傳結果
                OnResultFetched(Result, UploadFileName);
            }
            catch
            {
                // Any exception, including a failed post, is recorded as an error backup before
                // closing.
                BackupULD(UploadFileName,false);
                MessageBox.Show(ClsPublic.str_InternetErrorNoUpload);
                bClose = true;
                ClsPublic.LoginClose = true;
                Close();
            }
        }
        /// <summary>
        /// Copies the package into a dated folder under upload\ named like yyyy_MM_dd_HHmm_Success
        /// or _Error, so every attempt leaves a copy. All failures are ignored.
        /// </summary>
        private void BackupULD(string tmpULDFile, bool isSuccess)
        {
            try
            {
                // An empty path means there is nothing to back up.
                if (tmpULDFile == "") return;
                string success = isSuccess ? "Success" : "Error";
                string restFileName = DateTime.Now.ToString("yyyy_MM_dd_HHmm") + "_" + success;
                string path = Application.StartupPath + @"\upload\" + restFileName;
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                // The copy does not overwrite, so copying the same file into the same minute's
                // folder twice throws, and the catch ignores it. A missing source file is skipped.
                if (File.Exists(tmpULDFile))
                    File.Copy(tmpULDFile, System.IO.Path.Combine(path + @"\", System.IO.Path.GetFileName(tmpULDFile)), false);
            }
            catch
            {

            }
        }
        #endregion
        #region 判定回傳XML結果
        /// <summary>
        ///     上傳後取得回傳結果時，此函式負責收尾並決定呼叫誰
        /// </summary>
        /// <param name="XmlResult"></param>
        /// <param name="tmpULDFile"></param>
        private void OnResultFetched(string XmlResult, string tmpULDFile)
        {
            // Acts on the server reply. An empty reply counts as an error. A reply that is neither
            // "RunOutOfTicket" nor contains "ERROR" is a success. A reply containing "ERROR" shows
            // that text. The only remaining case, exactly "RunOutOfTicket", shows the
            // no-test-paper message. Every outcome except a success that shows a report closes the
            // form.
            try
            {
                // The thrown exception sends control to the catch, which shows its generic message
                // and closes.
                if (XmlResult == "")
                {
                    BackupULD(tmpULDFile, false);
                    throw new Exception();
                }
                if (XmlResult != "RunOutOfTicket" && !XmlResult.Contains("ERROR"))
                {
                    // With no local report HTML, the server reply itself is shown by
                    // frmExamReport. Afterwards the package is backed up as a success, deleted,
                    // and the working folder removed.
                    if (ERHTML == "")
                    {
                        frmExamReport Report = new frmExamReport(XmlResult, tmpULDFile);
                        Report.ShowDialog();
                        BackupULD(tmpULDFile, true);
                        if (File.Exists(tmpULDFile)) File.Delete(tmpULDFile);
                        if (Directory.Exists(RootPath)) Directory.Delete(RootPath, true);
                    }
                    else
                    {
                        //如果檢驗XML內容不足
                        if (XmlResult.Length > 500 && XmlResult.ToLower().Contains("subjectname") && XmlResult.ToLower().Contains("categories"))
                        {
                            // The reply counts as a full result only when it is over 500
                            // characters and contains both "subjectname" and "categories" in any
                            // case; otherwise it is handled as an error below.
                            File.WriteAllText(RootPath + @"active\report.html", ERHTML);
                            // This handler removes the working folder once the report page has
                            // finished loading.
                            webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
                            webBrowser.Navigate(getReportPagePath());
                            // Resizes the form into a centred report window, ending at 944 by 645.
                            // The offsets of 310 and 475 place it about half its size from the
                            // screen centre.
                            this.Width = 950;
                            this.Height = 690;
                            this.Width = 944;
                            this.Height = 645;
                            this.StartPosition = FormStartPosition.CenterScreen; //show in center of the screen.
                            this.Top = Screen.PrimaryScreen.Bounds.Height / 2 - 310;
                            this.Left = Screen.PrimaryScreen.Bounds.Width / 2 - 475;
                            // panel1 becomes a strip near the bottom, brought in front of the
                            // browser so it can drag the window.
                            panel1.Top = 585;
                            panel1.Left = 18;
                            panel1.Width = 800;
                            panel1.Height = 45;
                            panel1.BringToFront();
                            this.Visible = true;
                            WindowState = FormWindowState.Normal;
                            TORSALIO.Utilities.DeskTop.Show();
                            TaskbarHide.Taskbar.Show();
                            Show();
                            BackupULD(tmpULDFile, true);
                            if (File.Exists(tmpULDFile))
                            {
                                File.Delete(tmpULDFile);
                            }
                            // exam.dat is deleted so the next start does not resume a finished
                            // exam.
                            if (File.Exists(Application.StartupPath + "\\exam.dat"))
                            {
                                File.Delete(Application.StartupPath + "\\exam.dat");
                            }
                        }
                        else
                        {
                            BackupULD(tmpULDFile, false);
                            MessageBox.Show(ClsPublic.str_ComeError + XmlResult);
                            bClose = true;
                            ClsPublic.LoginClose = true;
                            Close();
                        }
                    }
                }
                // 如果回傳過來的不是 RunOutOfTicket零，包含ERROR在內
                // 兩種狀況一起判斷錯誤
                else if (XmlResult.Contains("ERROR"))
                {
                    BackupULD(tmpULDFile, false);
                    MessageBox.Show(XmlResult);
                    // When the server error contains a fixed phrase, the user may delete the local
                    // package; the dated backup copy made above stays either way.
                    if (XmlResult.Contains("資料重複"))
                    {
                        DialogResult dr = MessageBox.Show(ClsPublic.str_IsDeleteUploadedFile, ClsPublic.str_DeleteFileTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            //清除對應的ULD檔
                            if (File.Exists(tmpULDFile)) File.Delete(tmpULDFile);
                        }
                    }
                    // Sets bClose before Close so TestapPanel_FormClosing lets the form close.
                    bClose = true;
                    ClsPublic.LoginClose = true;
                    Close();
                }
                else
                {
                    BackupULD(tmpULDFile, false);
                    MessageBox.Show(ClsPublic.str_NoneTestPaper);
                    bClose = true;
                    ClsPublic.LoginClose = true;
                    Close();
                }
            }
            catch (Exception err)
            {
                BackupULD(tmpULDFile, false);
                // Server error text is shown when present, otherwise the exception's message.
                if (XmlResult.Contains("ERROR"))
                    MessageBox.Show(ClsPublic.str_ComeError + XmlResult);
                else
                    MessageBox.Show(ClsPublic.str_ComeError + err.Message);
                bClose = true;
                ClsPublic.LoginClose = true;
                Close();
            }
        }

        /// <summary>
        /// Added only on the report path in OnResultFetched; deletes the working folder after the
        /// report page loads.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (Directory.Exists(RootPath)) Directory.Delete(RootPath, true);
        }
        #endregion
        #region Notify Server Offline
        /// <summary>
        /// 通知伺服器此筆師端端直接用關閉的方式台結束服務，避免在後台佔用座位，如果下次啟用相同的城市則會顯示無法進入考試
        /// </summary>
        private void NotifyServerOffline()
        {
            try
            {
                // Package entries in order: group code, the CANCELEXAM command, and the email. It
                // is encrypted with the same SHA-256(EncodePwd) key as uploads and posted to the
                // proctor endpoint.
                List<string> uploadPackage = new List<string>();

                uploadPackage.Add(clsMemberInfo.GroupCode);
                uploadPackage.Add("CANCELEXAM");
                uploadPackage.Add(clsMemberInfo.Email);

                // The response is ignored and every error is swallowed, so this call never stops
                // the upload or close that follows.
                string toBeUploadComm = Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(uploadPackage), DataCryptor.getSHA256(EncodePwd)));
                #region Upload
                WebClient WClient = new WebClient();
                WClient.Proxy = ClsPublic.SwebProxy;
                string url = ClsPublic.BasicUrl + "1CProctor.aspx";

                string Data = "qstring=@qstring";
                Data = Data.Replace("@qstring", UrlEncode(toBeUploadComm));

                WClient.Encoding = System.Text.Encoding.UTF8;

                //將傳遞的字元轉換為Byte
                byte[] PostData = Encoding.UTF8.GetBytes(Data);

                //指定 Http header
                WClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                //傳送資訊執行Post，註明來源與Post內容
                WClient.UploadData(url, "POST", PostData);
                #endregion
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region UrlEncode & Urldecode
        /// <summary>
        /// UrlEncode編碼函式
        /// 在Base64特殊字元需要轉換成UrlEncode
        /// </summary>
        /// <param name="FileData">需要轉換的字串</param>
        /// <returns></returns>
        public string UrlEncode(string FileData)
        {
            // Base64 uses only letters, digits, '+', '/' and '='. Escaping these three keeps a
            // form decoder from reading '+' as a space or splitting on '='.
            FileData = FileData.Replace("+", "%2B");
            FileData = FileData.Replace("/", "%2F");
            FileData = FileData.Replace("=", "%3D");

            FileData = FileData.Replace("+", "%2b");
            FileData = FileData.Replace("/", "%2f");
            FileData = FileData.Replace("=", "%3d");
            return FileData;
        }

        /// <summary>
        /// UrlDecode編碼函式
        /// 在Base64特殊字元需要轉換成UrlEncode
        /// </summary>
        /// <param name="FileData">需要轉換的字串</param>
        /// <returns></returns>
        public string UrlDecode(string FileData)
        {
            // Turns the upper- and lower-case escapes of '+', '/' and '=' back into the
            // characters.
            FileData = FileData.Replace("%2B", "+");
            FileData = FileData.Replace("%2F", "/");
            FileData = FileData.Replace("%3D", "=");

            FileData = FileData.Replace("%2b", "+");
            FileData = FileData.Replace("%2f", "/");
            FileData = FileData.Replace("%3d", "=");
            return FileData;
        }
        #endregion

        /// <summary>
        /// 解析query，提供Key與Values回傳
        /// </summary>
        /// <param name="query">"?的後半段"</param>
        /// <returns>dictionary (KEY,VALUE)</returns>
        private Dictionary<string, string> getParameters(string query)
        {
            // Splits a query on '&' and each piece on '='; "a=1&b=2" gives a→1 and b→2, with names
            // and values trimmed.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            string[] arr = query.Split('&');
            for (int i = 0; i < arr.Length; i++)
            {
                string[] itemArr = arr[i].Split('=');
                // A repeated name makes Add throw, a piece without '=' throws on the index, and
                // text after a second '=' is dropped.
                dict.Add(itemArr[0].Trim(), itemArr[1].Trim());
            }
            return dict;
        }
        /// <summary>
        /// Blocks every close, including the system close keys, until bClose has been set.
        /// </summary>
        private void TestapPanel_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!bClose)
                e.Cancel = true;
        }
        /// <summary>
        /// Picks the first type with questions, in the order tf, s, m, sr, mt, fb, and opens its
        /// block 1. It returns null when InitQuestionHTML produced no blocks, and Load then shows
        /// the no-questions message.
        /// </summary>
        BlockParameter getBlockParameter()
        {
            if (dictQuestionList.ContainsKey("tf"))
            {
                return new BlockParameter(){ BlockId=1,QType="tf"};
            }
            else if (dictQuestionList.ContainsKey("s"))
            {
                return new BlockParameter() { BlockId = 1, QType = "s" };
            }
            else if (dictQuestionList.ContainsKey("m"))
            {
                return new BlockParameter() { BlockId = 1, QType = "m" };
            }
            else if (dictQuestionList.ContainsKey("sr"))
            {
                return new BlockParameter() { BlockId = 1, QType = "sr" };
            }
            else if (dictQuestionList.ContainsKey("mt"))
            {
                return new BlockParameter() { BlockId = 1, QType = "mt" };
            }
            else if (dictQuestionList.ContainsKey("fb"))
            {
                return new BlockParameter() { BlockId = 1, QType = "fb" };
            }
            return null;
        }

        /// <summary>
        /// Draws the last screenshot at the page origin. HasMorePages is not set, so the job is one
        /// page.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(memoryImage, 0, 0);
        }
        #region Component
        /// <summary>
        /// Releases designer components before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the browser, print objects and drag panel and wires their events. The form is
        /// borderless, topmost and hidden from the taskbar, and its transparency key matches the
        /// browser's background color, so areas painted in that color show through.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new WebKit.WebKitBrowser();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(226)))), ((int)(((byte)(240)))));
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(708, 333);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.Url = null;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted_1);
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Location = new System.Drawing.Point(40, 37);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(179, 65);
            this.panel1.TabIndex = 2;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // TestapPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(226)))), ((int)(((byte)(240)))));
            this.ClientSize = new System.Drawing.Size(708, 333);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TestapPanel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "1Tap for Windows";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.FromArgb(187, 226, 240);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestapPanel_FormClosing);
            this.Load += new System.EventHandler(this.TestapPanel_Load);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Remembers the press point within the panel; panel1_MouseMove moves the form by the
        /// offset from it.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            this.MouseDown = true;
            this.MouseDownPoint = e.Location;
        }

        /// <summary>
        /// Releasing the button ends the drag, so later mouse moves no longer shift the form.
        /// </summary>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            this.MouseDown = false;
        }
    }
}
