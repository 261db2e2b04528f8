/*
 * Loads one candidate's exam. The constructor reads the subject's encrypted record from the local
 * SQLite database and decrypts it to XML. initData streams that XML into typed question lists:
 * true/false, single, multiple, matching, sorting and fill-in-blank. It then calls
 * pickupQuestions, which posts an encrypted request to the web service and gets back the sampled
 * question ids with scores and tags, the exam settings and a tag-name map. The order of these
 * steps matters, because the random option shuffles lists that initData has just filled. The
 * remaining classes are data holders with copy constructors or Clone methods, plus report and
 * tag-summary records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using TORSALIO.Security;
using TORSALIO.Common;
using System.Net;
using System.Data.SQLite;


namespace Testap
{
    /// <summary>
    /// Holds one candidate's exam: the parsed question bank, the server-chosen sample, and the
    /// scoring and time settings. All of this is filled during construction. If the server answers
    /// with an error, errMsg carries its text and the sample stays empty.
    /// </summary>
    [Serializable()]
    public class ExamData
    {
        /// <summary>
        /// Decrypted XML text of the subject; initData runs only when this is not empty.
        /// </summary>
        protected string XmlContent = "";

        public Candidate candidate=null;

        /// <summary>
        /// Key passed to DataCryptor.Decrypt when the subject record is read from the database.
        /// </summary>
        private string subjectencryptedpassword = @"SUBJECT_DATA_PASSWORD_PLACEHOLDER";

        public double FullMark=0;
        public double PassScores = 0;

        public int currentPos = 0;

        public string SubjectName = "";
        public string SubjectId = "";

        public List<TFQuestion> lsTF = new List<TFQuestion>();

        public List<SingleQuestion> lsSingle = new List<SingleQuestion>();

        public List<MultipleQuestion> lsMultiple = new List<MultipleQuestion>();

        /// <summary>
        /// Maps a tag name to its full name, filled from the second item of the server response.
        /// </summary>
        public Dictionary<string, string> dictTagMap = new Dictionary<string, string>();

        public List<MIQuestion> lsMI = new List<MIQuestion>();

        public List<SRQuestion> lsSR = new List<SRQuestion>();

        public List<FBQuestion> lsFB = new List<FBQuestion>();

        public List<QuestionGroup> lsQG = new List<QuestionGroup>();

        /// <summary>
        /// Questions sampled by the server, in final exam order once pickupQuestions finishes.
        /// </summary>
        public List<SampledQuestion> lsSQ = new List<SampledQuestion>();

        /// <summary>
        /// Both default to 3600 and are overwritten together by a totaltime setting from the
        /// server.
        /// </summary>
        public int TotalTime = 3600;
        public int LeftTime = 3600;

        /// <summary>
        /// Carries state across XmlReader.Read calls: set at a desc element so that the next text
        /// node becomes the current question's explanation.
        /// </summary>
        private bool isDesc = false;

        private QuestionType qt = QuestionType.None;
        /// <summary>
        /// Text after the first '=' of a server error reply, lower-cased; stays empty on success.
        /// </summary>
        public string errMsg = "";

        /// <summary>
        /// Key for the service exchange; it is hashed with SHA-256 before each encrypt or decrypt
        /// call.
        /// </summary>
        private string encodedpassword = @"SERVICE_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// 根據候選人親初始化考試資料
        /// </summary>
        /// <param name="candidate"></param>
        public ExamData(Candidate candidate)
        {

            // Stored first because pickupQuestions, reached through initData, reads the
            // candidate's SubjectId, Ver and GroupCode.
            this.candidate = candidate;

            // This local shadows the field; the field is set later from the subject element's
            // subjectid attribute.
            string SubjectId = candidate.SubjectId;

            // The connection is disposed when the block ends, after the record has been read and
            // decrypted.
            using (SQLiteConnection Conn = new SQLiteConnection(clsCommon.dbPath))
            {
                Conn.Open();
                SQLiteCommand cmd = new SQLiteCommand("select subjectdata from SubjectData where subjectid=@subjectid", Conn);
                cmd.Parameters.Add(new SQLiteParameter("subjectid", SubjectId));
                // ExecuteScalar gives null when no row matches and DBNull when the column is NULL;
                // both cases become an empty string on the next line.
                object subjectdata = cmd.ExecuteScalar();
                string t = subjectdata != null && subjectdata != DBNull.Value ? subjectdata.ToString() : "";
                // Base64 text, then decrypt with the subject key, then UTF-8 decode into the XML
                // that initData parses.
                this.XmlContent = Encoding.UTF8.GetString(DataCryptor.Decrypt(Convert.FromBase64String(t), subjectencryptedpassword));
            }

            // With empty XML nothing is parsed and pickupQuestions never runs, so the lists stay
            // empty and no settings or sample are loaded.
            if (XmlContent != "") initData();

        }

        /// <summary>
        /// 初始化考試資料
        /// </summary>
        private void initData()
        {
            //清空所有題目清單
            lsTF = new List<TFQuestion>();
            lsSingle = new List<SingleQuestion>();
            lsMultiple = new List<MultipleQuestion>();
            lsMI = new List<MIQuestion>();
            lsSR = new List<SRQuestion>();
            lsFB = new List<FBQuestion>();
            lsQG = new List<QuestionGroup>();
            lsSQ = new List<SampledQuestion>();


            // The reader is forward-only, so what belongs to the current question is carried
            // between nodes in qd, tfo, mio, sro and isDesc.
            XmlReader xreader = XmlReader.Create(new StringReader(XmlContent));

            // Scratch holder for the question being read: its attributes, explanation and options
            // collect here until its end tag builds the typed question.
            QuestionDesc qd = new QuestionDesc();
            // Each holds the latest option, matchitem or sortitem element until that element's end
            // tag copies it into qd.
            Option tfo = null;
            MIOption mio = null;
            SROption sro = null;
            while (xreader.Read())
            {
                switch (xreader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xreader.Name)
                        {
                            // Attribute names are compared in lower case, so SubjectName and
                            // subjectname both match, but element names here are matched
                            // case-sensitively.
                            case "subject":
                                {
                                    for (int i = 0; i < xreader.AttributeCount; i++)
                                    {
                                        xreader.MoveToAttribute(i);
                                        switch (xreader.Name.ToLower())
                                        {
                                            case "subjectname":
                                                SubjectName = xreader.Value;
                                                break;
                                            case "subjectid":
                                                SubjectId = xreader.Value;
                                                break;
                                        }
                                    }
                                    break;
                                }
                            case "question":
                                {
                                    // A fresh holder per question, so no options or explanation
                                    // carry over from the previous one. If questiontype is missing
                                    // or unknown, qt stays None and the end tag drops the
                                    // question.
                                    qd = new QuestionDesc();
                                    for (int i = 0; i < xreader.AttributeCount; i++)
                                    {
                                        xreader.MoveToAttribute(i);
                                        switch (xreader.Name.ToLower())
                                        {
                                            case "questiongroupid":
                                                qd.GroupId = xreader.Value;
                                                break;
                                            case "questionid":
                                                qd.QuestionId = xreader.Value;
                                                break;
                                            case "gorder":
                                                // Convert.ToInt32 throws on a non-numeric gorder,
                                                // which aborts the whole load from the constructor.
                                                qd.Gorder = Convert.ToInt32(xreader.Value);
                                                break;
                                            case "desc":
                                                // The desc attribute is the question text,
                                                // Base64-encoded UTF-8. It is separate from the desc
                                                // child element, which becomes the explanation.
                                                qd.Desc = Encoding.UTF8.GetString(Convert.FromBase64String(xreader.Value));
                                                break;
                                            case "questiontype":
                                                switch (xreader.Value.ToLower())
                                                {
                                                    case "tf":
                                                        qd.qt = QuestionType.TF;
                                                        break;
                                                    case "single":
                                                        qd.qt = QuestionType.Single;
                                                        break;
                                                    case "multiple":
                                                        qd.qt = QuestionType.Multiple;
                                                        break;
                                                    case "sort":
                                                        qd.qt = QuestionType.SR;
                                                        break;
                                                    case "matchitem":
                                                        qd.qt = QuestionType.MI;
                                                        break;
                                                    case "fillinblank":
                                                        qd.qt = QuestionType.FB;
                                                        break;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                                }
                            case "option":
                                {
                                    tfo = new Option();
                                    for (int i = 0; i < xreader.AttributeCount; i++)
                                    {
                                        xreader.MoveToAttribute(i);
                                        switch (xreader.Name.ToLower())
                                        {
                                            case "selectitemid":
                                                tfo.OptionId = xreader.Value;
                                                break;
                                            case "isanswer":
                                                // Only the exact string "1" marks a correct option;
                                                // "true" or "01" leave it false.
                                                tfo.isAnswer = xreader.Value == "1";
                                                break;
                                            case "gorder":
                                                tfo.Gorder = Convert.ToInt32(xreader.Value);
                                                break;
                                            case "desc":
                                                tfo.OptionDesc = Encoding.UTF8.GetString(Convert.FromBase64String(xreader.Value));
                                                break;
                                        }
                                    }
                                    break;
                                }
                            case "sortitem":
                                {
                                    sro = new SROption();
                                    for (int i = 0; i < xreader.AttributeCount; i++)
                                    {
                                        xreader.MoveToAttribute(i);
                                        switch (xreader.Name.ToLower())
                                        {
                                            case "sortitemid":
                                                sro.SRItemId = xreader.Value;
                                                break;
                                            case "aorder":
                                                sro.AOrder = Convert.ToInt32(xreader.Value);
                                                break;
                                            case "gorder":
                                                sro.Gorder = Convert.ToInt32(xreader.Value);
                                                break;
                                            case "desc":
                                                sro.Item = Encoding.UTF8.GetString(Convert.FromBase64String(xreader.Value));
                                                break;
                                        }
                                    }
                                    break;
                                }
                            case "matchitem":
                                {
                                    mio = new MIOption();
                                    for (int i = 0; i < xreader.AttributeCount; i++)
                                    {
                                        xreader.MoveToAttribute(i);
                                        switch (xreader.Name.ToLower())
                                        {
                                            case "matchitemid":
                                                mio.MIItemId = xreader.Value;
                                                break;
                                            case "itemldesc":
                                                mio.ItemLDesc = Encoding.UTF8.GetString(Convert.FromBase64String(xreader.Value));
                                                break;
                                            case "itemrdesc":
                                                mio.ItemRDesc = Encoding.UTF8.GetString(Convert.FromBase64String(xreader.Value));
                                                break;
                                            case "gorder":
                                                mio.Gorder = Convert.ToInt32(xreader.Value);
                                                break;
                                        }
                                    }
                                    break;
                                }
                            case "fillinblank":
                                {
                                    // Each fillinblank element becomes its own FBQuestion at once,
                                    // copying qd as it stands. So an explanation desc element must
                                    // come before it to be included. XML forbids repeating an
                                    // attribute, so each FBQuestion gets zero or one answer.
                                    FBQuestion fbq = new FBQuestion();
                                    for (int i = 0; i < xreader.AttributeCount; i++)
                                    {
                                        xreader.MoveToAttribute(i);
                                        switch (xreader.Name.ToLower())
                                        {
                                            case "fillinblanktext":
                                                fbq.lsAnswers.Add(Encoding.UTF8.GetString(Convert.FromBase64String(xreader.Value)));
                                                break;
                                        }
                                    }

                                    fbq.QuestionId = qd.QuestionId;
                                    fbq.QuestionDesc = qd.Desc;
                                    fbq.GroupId = qd.GroupId;
                                    fbq.Explain = qd.Explain;
                                    fbq.Gorder = qd.Gorder;
                                    lsFB.Add(fbq.Clone());
                                    break;
                                }
                            case "desc":
                                {
                                    // The element only raises the flag; its content arrives as a
                                    // separate Text node on a later Read.
                                    this.isDesc = true;
                                    break;
                                }
                        }
                        break;
                    case XmlNodeType.Text:
                        //desc 元素的內容是題目的解說
                        if (this.isDesc)
                        {
                            // The flag is cleared here, so only the first text node after a desc
                            // element is taken as the explanation.
                            qd.Explain = Encoding.UTF8.GetString(Convert.FromBase64String(xreader.Value));
                            this.isDesc = false;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        {
                            // At a question's end tag the typed object is built from qd. FB
                            // questions were already added at their own elements, and a None type
                            // matches no case, so that question is dropped.
                            if (xreader.Name == "question")
                            {
                                switch (qd.qt)
                                {
                                    case QuestionType.TF:
                                        TFQuestion tfq = new TFQuestion();
                                        tfq.QuestionId = qd.QuestionId;
                                        tfq.GroupId = qd.GroupId;
                                        tfq.QuestionDesc = qd.Desc;
                                        tfq.Gorder = qd.Gorder;
                                        tfq.Explain = qd.Explain;
                                        for (int i = 0; i < qd.lsOptions.Count; i++)
                                        {
                                            // The cast holds because, for these types, the end-tag
                                            // branch below only ever added Option objects; qd.qt
                                            // picks what goes into lsOptions.
                                            Option op = (Option)qd.lsOptions[i];
                                            tfq.lsOptions.Add(op.Clone());
                                        }
                                        lsTF.Add(tfq);
                                        break;
                                    case QuestionType.Single:

                                        SingleQuestion sq = new SingleQuestion();
                                        sq.QuestionId = qd.QuestionId;
                                        sq.GroupId = qd.GroupId;
                                        sq.QuestionDesc = qd.Desc;
                                        sq.Gorder = qd.Gorder;
                                        sq.Explain = qd.Explain;
                                        for (int i = 0; i < qd.lsOptions.Count; i++)
                                        {
                                            Option op = (Option)qd.lsOptions[i];
                                            sq.lsOptions.Add(op.Clone());
                                        }

                                        lsSingle.Add(sq);

                                        break;
                                    case QuestionType.Multiple:
                                        MultipleQuestion mulq = new MultipleQuestion();
                                        mulq.QuestionId = qd.QuestionId;
                                        mulq.GroupId = qd.GroupId;
                                        mulq.QuestionDesc = qd.Desc;
                                        mulq.Gorder = qd.Gorder;
                                        mulq.Explain = qd.Explain;

                                        for (int i = 0; i < qd.lsOptions.Count; i++)
                                        {
                                            Option op = (Option)qd.lsOptions[i];
                                            mulq.lsOptions.Add(op.Clone());
                                        }
                                        lsMultiple.Add(mulq);
                                        break;
                                    case QuestionType.MI:
                                        MIQuestion miq = new MIQuestion();
                                        miq.QuestionId = qd.QuestionId;
                                        miq.GroupId = qd.GroupId;
                                        miq.QuestionDesc = qd.Desc;
                                        miq.Gorder = qd.Gorder;
                                        miq.Explain = qd.Explain;
                                        for (int i = 0; i < qd.lsOptions.Count; i++)
                                        {
                                            // For matching questions the end-tag branch added
                                            // MIOption objects, so this cast matches the same
                                            // qd.qt.
                                            MIOption mo = (MIOption)qd.lsOptions[i];
                                            miq.lsMO.Add(mo.Clone());
                                        }
                                        lsMI.Add(miq);
                                        break;
                                    case QuestionType.SR:
                                        SRQuestion srq = new SRQuestion();
                                        srq.QuestionId = qd.QuestionId;
                                        srq.GroupId = qd.GroupId;
                                        srq.QuestionDesc = qd.Desc;
                                        srq.Gorder = qd.Gorder;
                                        srq.Explain = qd.Explain;
                                        for (int i = 0; i < qd.lsOptions.Count; i++)
                                        {
                                            // For sorting questions the end-tag branch added
                                            // SROption objects.
                                            SROption so = (SROption)qd.lsOptions[i];
                                            srq.lsSO.Add(so.Clone());
                                        }
                                        lsSR.Add(srq);
                                        break;
                                }
                            }
                            else
                            {
                                // Options are stored only when their end tag is read. XmlReader
                                // reports no EndElement for a self-closing element, so <option ...
                                // /> would never be added. The question type, not the element's
                                // name, decides which scratch object is copied.
                                if (xreader.Name == "matchitem" || xreader.Name == "option" || xreader.Name == "sortitem")
                                {
                                    switch (qd.qt)
                                    {
                                        case QuestionType.TF:
                                        case QuestionType.Single:
                                        case QuestionType.Multiple:
                                            // A clone is added so that qd's list holds its own
                                            // object, separate from the scratch variable.
                                            qd.lsOptions.Add(tfo.Clone());
                                            break;
                                        case QuestionType.SR:
                                            qd.lsOptions.Add(sro.Clone());
                                            break;
                                        case QuestionType.MI:
                                            qd.lsOptions.Add(mio.Clone());
                                            break;
                                        case QuestionType.FB:
                                            break;
                                    }
                                }
                            }

                        }
                        break;
                }
            }

            // Runs after the whole XML is read, because the random option setting shuffles the
            // lists filled above.
            this.pickupQuestions();

            // Assigns this instance to clsMemberInfo.ed once loading has finished.
            clsMemberInfo.ed = this;
        }

        /// <summary>
        /// Asks the service which questions to use and with which settings, then fills lsSQ,
        /// FullMark, the time and pass fields and dictTagMap, or sets errMsg. It sends a
        /// serialized, encrypted list of strings and decodes the reply the same way in reverse.
        /// </summary>
        public void pickupQuestions()
        {
            // The request is a positional list: command name, subject id, subject version, then
            // group code.
            List<string> lsSendData = new List<string>();
            lsSendData.Add("getexamquestion");
            lsSendData.Add(candidate.SubjectId);
            lsSendData.Add(candidate.Ver.ToString());
            lsSendData.Add(candidate.GroupCode);

            var wc = new WebClient();
            wc.Proxy = ClsPublic.SwebProxy;
            string postData = @"qstring=@qstring";

            // The list is serialized, encrypted with the SHA-256 of the service key and
            // Base64-encoded. Then +, / and = are escaped so the text survives as a form field
            // value.
            postData = postData.Replace("@qstring", UrlEncode(Convert.ToBase64String(DataCryptor.Encrypt(DataCryptor.ObjectToBytes(lsSendData), DataCryptor.getSHA256(encodedpassword)))));

            wc.Encoding = Encoding.UTF8;
            byte[] bytes = Encoding.UTF8.GetBytes(postData);
            wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            // WebClient throws a WebException when the request fails; nothing here catches it, so
            // it leaves the constructor.
            byte[] retData = wc.UploadData(ClsPublic.BasicUrl + "Mobile/cpcenter.aspx", "POST", bytes);

            // Reverses the request encoding: body as UTF-8, unescape, Base64, decrypt,
            // deserialize. The cast throws if the payload is not a List<string>.
            var lsReceiveData = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(Convert.FromBase64String(UrlDecode(Encoding.UTF8.GetString(retData))), DataCryptor.getSHA256(encodedpassword)));

            bool isRandom = false;

            // An empty reply changes nothing, and errMsg stays empty.
            if (lsReceiveData.Count > 0)
            {
                // A first item containing "error" in any letter case takes the error branch
                // instead.
                if (!lsReceiveData[0].ToLower().Contains("error"))
                {
                    // The first item is a comma-separated list holding setting entries and sample
                    // entries in any order.
                    string[] lsqids = lsReceiveData[0].Split(',');

                    // Reset here and summed from each sample entry's score below.
                    FullMark = 0;

                    for (int i = 0; i < lsqids.Length; i++)
                    {
                        if (lsqids[i].ToLower().Contains("setting"))
                        {
                            
                            // The whole entry is lower-cased, values included. Example:
                            // "Setting~TotalTime=1800&PassScores=60&Option=Random" gives time
                            // 1800, pass score 60 and random order. An entry with no '~' or more
                            // than one is ignored.
                            string[] strsettings = lsqids[i].ToLower().Split('~');

                            if (strsettings.Length == 2)
                            {

                                string[] setparams = strsettings[1].Split('&');
                                for (int j = 0; j < setparams.Length; j++)
                                {
                                    // Only recognised keys read strparam[1], so a recognised key
                                    // without '=' throws IndexOutOfRangeException.
                                    string[] strparam = setparams[j].Split('=');

                                    switch ( strparam[0].ToLower())
                                    {
                                        case "totaltime":
                                            // Both are set, so the remaining time starts at the
                                            // full limit.
                                            this.LeftTime = Convert.ToInt32(strparam[1]);
                                            this.TotalTime = Convert.ToInt32(strparam[1]);
                                            break;
                                        case "passscores":
                                            this.PassScores = Convert.ToDouble(strparam[1]);
                                            break;
                                        case "option":

                                            if (strparam[1].ToLower() == "random")
                                            {
                                                isRandom = true;

                                                // Shuffles each single-choice question's options,
                                                // holding back options whose text contains both 以上
                                                // and 皆 so they tend to land last.
                                                for (int k = 0; k < this.lsSingle.Count; k++)
                                                {
                                                    // Each question gets its own generator, seeded from
                                                    // a fresh Guid hash rather than the clock-based
                                                    // default, so generators created in quick succession
                                                    // still differ.
                                                    Random rd2 = new Random(Guid.NewGuid().ToString().GetHashCode());

                                                    List<Option> lsCopy = new List<Option>();
                                                    for (int ik = 0; ik < this.lsSingle[k].lsOptions.Count; ik++)
                                                    {
                                                        Option op = this.lsSingle[k].lsOptions[ik];
                                                        lsCopy.Add(op);
                                                    }

                                                    // The option list is refilled from the copy in draw
                                                    // order, one random pick at a time without
                                                    // replacement.
                                                    this.lsSingle[k].lsOptions.Clear();


                                                    int optionCount = lsCopy.Count;
                                                    int specialCount = 0;

                                                    for (int ik = 0; ik < optionCount; ik++)
                                                    {
                                                        int n = rd2.Next(lsCopy.Count);

                                                        // A special option drawn while others remain is put
                                                        // back, and ik-- repeats the step. Example: with A,
                                                        // B and a special C, drawing C while three remain
                                                        // means another draw. A special option is accepted
                                                        // normally once it is the last one left.
                                                        if (lsCopy[n].OptionDesc.Contains("以上") && lsCopy[n].OptionDesc.Contains("皆") && lsCopy.Count != 1)
                                                        {
                                                            specialCount++;
                                                            ik--;
                                                            // The cap stops the loop when two or more special
                                                            // options can't all be last. specialCount is never
                                                            // reset, so past 20 every special draw is placed at
                                                            // once.
                                                            if (specialCount > 20)
                                                            {
                                                                ik++;
                                                                this.lsSingle[k].lsOptions.Add(lsCopy[n]);
                                                                lsCopy.RemoveAt(n);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            this.lsSingle[k].lsOptions.Add(lsCopy[n]);
                                                            lsCopy.RemoveAt(n);
                                                        }

                                                    }
                                                }

                                                // Multiple-choice options get a plain
                                                // draw-without-replacement shuffle with no special
                                                // cases.
                                                for (int k = 0; k < this.lsMultiple.Count; k++)
                                                {
                                                    Random rd2 = new Random(Guid.NewGuid().ToString().GetHashCode());

                                                    List<Option> lsCopy = new List<Option>();
                                                    for (int ik = 0; ik < this.lsMultiple[k].lsOptions.Count; ik++)
                                                    {
                                                        Option op = this.lsMultiple[k].lsOptions[ik];
                                                        lsCopy.Add(op);
                                                    }

                                                    this.lsMultiple[k].lsOptions.Clear();


                                                    int optionCount = lsCopy.Count;

                                                    for (int ik = 0; ik < optionCount; ik++)
                                                    {
                                                        int n = rd2.Next(lsCopy.Count);
                                                        this.lsMultiple[k].lsOptions.Add(lsCopy[n]);
                                                        lsCopy.RemoveAt(n);
                                                    }
                                                }

                                                // Sort items are shuffled the same way; each item
                                                // keeps its own AOrder and Gorder values.
                                                for (int k = 0; k < this.lsSR.Count; k++)
                                                {
                                                    Random rd2 = new Random(Guid.NewGuid().ToString().GetHashCode());

                                                    List<SROption> lsCopy = new List<SROption>();
                                                    for (int ik = 0; ik < this.lsSR[k].lsSO.Count; ik++)
                                                    {
                                                        SROption op = this.lsSR[k].lsSO[ik];
                                                        lsCopy.Add(op);
                                                    }

                                                    this.lsSR[k].lsSO.Clear();

                                                    int optionCount = lsCopy.Count;

                                                    for (int ik = 0; ik < optionCount; ik++)
                                                    {
                                                        int n = rd2.Next(lsCopy.Count);
                                                        this.lsSR[k].lsSO.Add(lsCopy[n]);
                                                        lsCopy.RemoveAt(n);
                                                    }
                                                }
                                            }
                                            break;

                                    }
                                }



                            }

                        }
                        else {

                            // A sample entry is "id&type&score&tag", e.g. "Q12&single&2.5&T1"
                            // gives id Q12, type single, score 2.5 and tag T1, and adds 2.5 to
                            // FullMark. Fewer than four parts throws, and the tag part is not
                            // trimmed.
                            string[] strsample=lsqids[i].Split('&');
                            SampledQuestion sq = new SampledQuestion( strsample[0].Trim(),strsample[1].Trim(),Convert.ToDouble(strsample[2]),strsample[3]);
                            lsSQ.Add(sq);
                            FullMark += sq.Score;
                        }

                    }

                    // Sorted by type, then tag, then id, all as strings, so "Q10" comes before
                    // "Q9". This is the exam order when random is off.
                    this.lsSQ = lsSQ.OrderBy(e => e.QuestionType).ThenBy(e => e.TagName).ThenBy(e => e.QuestionId).ToList();
                    if (isRandom)
                    {
                        // Draws from lsSQ without replacement into lsDupSQ. The RemoveAt calls
                        // empty lsSQ, and the loop below refills it in drawn order.
                        List<SampledQuestion> lsDupSQ = new List<SampledQuestion>();
                        int questionCount = this.lsSQ.Count;
                        Random rd = new Random(Guid.NewGuid().ToString().GetHashCode());
                        for (int i = 0; i < questionCount; i++)
                        {
                            int k = rd.Next(this.lsSQ.Count);
                            lsDupSQ.Add(this.lsSQ[k]);
                            this.lsSQ.RemoveAt(k);
                        }

                        for (int i = 0; i < lsDupSQ.Count; i++)
                        {
                            this.lsSQ.Add(lsDupSQ[i]);
                        }

                        lsDupSQ.Clear();
                    }

                    
                    // The second reply item holds "tag&fullname" pairs separated by " ,". If that
                    // split yields only one piece, a plain comma split is tried instead. Example:
                    // "T1&Network ,T2&Security" gives two entries.
                    string[] strMap = lsReceiveData[1].Split(new string[] { " ," }, StringSplitOptions.RemoveEmptyEntries);
                    if (strMap.Length == 1) strMap = lsReceiveData[1].Split(',');

                    for (int i = 0; i < strMap.Length; i++)
                    {
                        string[] strsample = strMap[i].Split('&');
                        // Each piece needs an '&', and Add throws ArgumentException on a tag that
                        // repeats.
                        dictTagMap.Add(strsample[0], strsample[1]);
                    }

                }
                else
                {
                    // Example: "Error=Not Found" is lower-cased and split, and errMsg becomes "not
                    // found"; text after a second '=' is lost. The reply needs an '=', otherwise
                    // index 1 throws.
                    string[] strerror = lsReceiveData[0].ToLower().Split('=');

                    this.errMsg = strerror[1];
                                               
                }
            }
        }

        /// <summary>
        /// Escapes only the three characters Base64 can hold besides letters and digits. Example:
        /// "ab+/=" becomes "ab%2B%2F%3D".
        /// </summary>
        public string UrlEncode(string FileData)
        {
            FileData = FileData.Replace("+", "%2B");
            FileData = FileData.Replace("/", "%2F");
            FileData = FileData.Replace("=", "%3D");
            FileData = FileData.Replace("+", "%2b");
            FileData = FileData.Replace("/", "%2f");
            FileData = FileData.Replace("=", "%3d");
            return FileData;
        }


        /// <summary>
        /// Reverses UrlEncode and accepts both upper- and lower-case hex forms of the three
        /// escapes.
        /// </summary>
        public string UrlDecode(string FileData)
        {
            FileData = FileData.Replace("%2B", "+");
            FileData = FileData.Replace("%2F", "/");
            FileData = FileData.Replace("%3D", "=");
            FileData = FileData.Replace("%2b", "+");
            FileData = FileData.Replace("%2f", "/");
            FileData = FileData.Replace("%3d", "=");

            return FileData;
        }

    }

    /// <summary>
    /// Pairs a group id with a question type; initData resets ExamData.lsQG but adds no entries to
    /// it.
    /// </summary>
    public class QuestionGroup
    {
        public string GroupId="";
        public QuestionType qt = QuestionType.None;
    }

    /// <summary>
    /// Scratch holder used by initData while one question element is being read, before the
    /// matching typed question is built.
    /// </summary>
    public class QuestionDesc
    {
        public string QuestionId = "";

        public string Desc = "";
        public string Explain="";
        public string GroupId = "";
        public int Gorder = 0;
        public QuestionType qt = QuestionType.None;

        /// <summary>
        /// Holds Option, SROption or MIOption objects, depending on qt; the typed questions cast
        /// them back by the same qt.
        /// </summary>
        public List<Object> lsOptions=new List<object>();

    }

    /// <summary>
    /// A true/false question with its options, explanation text, group id and display order value.
    /// </summary>
    public class TFQuestion
    {
        public string QuestionId = "";

        public string QuestionDesc = "";

        public List<Option> lsOptions = new List<Option>();

        public string Explain="";

        public string GroupId = "";
        public int Gorder = 0;

        public TFQuestion() { }

        /// <summary>
        /// 拷貝構造函數
        /// </summary>
        public TFQuestion(TFQuestion Opq)
        {

            QuestionId = Opq.QuestionId;
            QuestionDesc = Opq.QuestionDesc;
            GroupId = Opq.GroupId;
            for (int i = 0; i < Opq.lsOptions.Count; i++)
            {
                // Each option is cloned, so the copy and the source never share Option objects.
                lsOptions.Add(Opq.lsOptions[i].Clone());
            }

            Explain = Opq.Explain;

        }

        /// <summary>
        /// Returns a copy built by the copy constructor, with options cloned one by one.
        /// </summary>
        public TFQuestion Clone()
        {
            return new TFQuestion(this);
        }
    }


    /// <summary>
    /// A single-choice question; pickupQuestions may reorder its options when the random setting is
    /// on.
    /// </summary>
    public class SingleQuestion
    {
        public string QuestionId = "";

        public string QuestionDesc = "";

        public List<Option> lsOptions = new List<Option>();

        public string Explain="";


        public string GroupId = "";

        public int Gorder = 0;

        public SingleQuestion() { }

        /// <summary>
        /// 拷貝構造函數
        /// </summary>
        public SingleQuestion(SingleQuestion Opq)
        {

            QuestionId = Opq.QuestionId;
            QuestionDesc = Opq.QuestionDesc;
            GroupId = Opq.GroupId;
            for (int i = 0; i < Opq.lsOptions.Count; i++)
            {
                // Options are cloned one by one, so the two questions can be reordered or changed
                // independently.
                lsOptions.Add(Opq.lsOptions[i].Clone());
            }

            Explain = Opq.Explain;

        }

        public SingleQuestion Clone()
        {
            return new SingleQuestion(this);
        }
    }

    /// <summary>
    /// A multiple-choice question, where more than one option may have isAnswer set.
    /// </summary>
    public class MultipleQuestion
    {
        public string QuestionId = "";

        public string QuestionDesc = "";

        public List<Option> lsOptions = new List<Option>();

        public string Explain="";


        public string GroupId = "";

        public int Gorder = 0;

        public MultipleQuestion() { }

        /// <summary>
        /// 拷貝構造函數
        /// </summary>
        public MultipleQuestion(MultipleQuestion Opq)
        {

            QuestionId = Opq.QuestionId;
            QuestionDesc = Opq.QuestionDesc;
            GroupId = Opq.GroupId;
            for (int i = 0; i < Opq.lsOptions.Count; i++)
            {
                // Options are cloned, so shuffling one question's list leaves the other's
                // untouched.
                lsOptions.Add(Opq.lsOptions[i].Clone());
            }

            Explain = Opq.Explain;
        }

        public MultipleQuestion Clone()
        {
            return new MultipleQuestion(this);
        }
    }


    /// <summary>
    /// One choice of a true/false, single or multiple question; isAnswer comes from an isanswer
    /// attribute equal to "1".
    /// </summary>
    public class Option
    {
        public string OptionId = "";

        public string OptionDesc = "";

        public bool isAnswer = false;

        public int Gorder = 0;

        public Option() { }

        public Option(string OptionId, string OptionDesc, bool isAnswer, int Gorder)
        {
            this.OptionId = OptionId;
            this.OptionDesc = OptionDesc;
            this.isAnswer = isAnswer;
            this.Gorder = Gorder;
        }


        /// <summary>
        /// Copies all four fields into a new Option.
        /// </summary>
        public Option Clone()
        {
            return new Option(this.OptionId, this.OptionDesc, this.isAnswer,this.Gorder);
        }
    }


    /// <summary>
    /// A matching question whose lsMO holds left/right text pairs.
    /// </summary>
    public class MIQuestion
    {
        public string QuestionId = "";
        public string QuestionDesc = "";
        public string Explain="";

        public string GroupId = "";
        public int Gorder = 0;

        public List<MIOption> lsMO = new List<MIOption>();

        public MIQuestion() { }
        /// <summary>
        /// Copies Gorder as well and clones each pair, so the copy shares no MIOption with the
        /// source.
        /// </summary>
        public MIQuestion(MIQuestion Miq)
        {

            QuestionId = Miq.QuestionId;
            QuestionDesc = Miq.QuestionDesc;
            GroupId = Miq.GroupId;
            Gorder = Miq.Gorder;
            for (int i = 0; i < Miq.lsMO.Count; i++)
            {
                lsMO.Add(Miq.lsMO[i].Clone());
            }
            Explain = Miq.Explain;

        }

        public MIQuestion Clone()
        {
            return new MIQuestion(this);
        }


    }

    /// <summary>
    /// One pair of a matching question: ItemLDesc and ItemRDesc are decoded from the itemldesc and
    /// itemrdesc attributes.
    /// </summary>
    public class MIOption
    {
        public string MIItemId = "";
        public string ItemLDesc = "";
        public string ItemRDesc = "";
        public int Gorder = 0;

        public MIOption() { }
        public MIOption(string MIItemId, string ItemLDesc, string ItemRDesc, int Gorder)
        {
            this.MIItemId = MIItemId;
            this.ItemLDesc = ItemLDesc;
            this.ItemRDesc = ItemRDesc;
            this.Gorder = Gorder;
        }

        public MIOption Clone()
        {
            return new MIOption(MIItemId, ItemLDesc, ItemRDesc, Gorder);
        }

    }

    /// <summary>
    /// A sorting question whose lsSO holds the items; pickupQuestions may shuffle them when the
    /// random setting is on.
    /// </summary>
    public class SRQuestion
    {
        public string QuestionId = "";
        public string QuestionDesc = "";
        public List<SROption> lsSO = new List<SROption>();
        public string Explain="";

        public string GroupId = "";
        public int Gorder = 0;

        public SRQuestion() { }

        public SRQuestion(SRQuestion srq)
        {

            QuestionId = srq.QuestionId;
            QuestionDesc = srq.QuestionDesc;
            GroupId = srq.GroupId;
            for (int i = 0; i < srq.lsSO.Count; i++)
            {
                lsSO.Add(srq.lsSO[i].Clone());
            }
            Explain = srq.Explain;
        }

        public SRQuestion Clone()
        {
            return new SRQuestion(this);
        }


    }

    /// <summary>
    /// One sort item: AOrder comes from the aorder attribute and Gorder from gorder, both read as
    /// integers.
    /// </summary>
    public class SROption
    {
        public string SRItemId = "";
        public string Item = "";
        public int AOrder = 0;
        public int Gorder = 0;
        public SROption() { }
        public SROption(string SRItemId, string Item, int AOrder, int Gorder)
        {
            this.SRItemId = SRItemId;
            this.Item = Item;
            this.AOrder = AOrder;
            this.Gorder = Gorder;
        }

        public SROption Clone()
        {
            return new SROption(SRItemId, Item, AOrder, Gorder);
        }
    }


    /// <summary>
    /// A fill-in-blank question; initData creates one for each fillinblank element, each with at
    /// most one answer.
    /// </summary>
    public class FBQuestion
    {
        public string QuestionId = "";
        public string QuestionDesc = "";
        public List<string> lsAnswers = new List<string>();
        public string Explain="";

        public string GroupId = "";
        public int Gorder = 0;

        public FBQuestion() { }

        public FBQuestion(FBQuestion fbq)
        {

            QuestionId = fbq.QuestionId;
            QuestionDesc = fbq.QuestionDesc;
            GroupId = fbq.GroupId;
            for (int i = 0; i < fbq.lsAnswers.Count; i++)
            {
                // Answers are strings, so copying the references gives an independent list with
                // the same text.
                lsAnswers.Add(fbq.lsAnswers[i]);
            }
            Explain = fbq.Explain;
            Gorder = fbq.Gorder;
        }

        public FBQuestion Clone()
        {
            return new FBQuestion(this);
        }


    }

    /// <summary>
    /// Holds id, text, explanation and group only; initData has no branch that creates one.
    /// </summary>
    public class SAQuestion
    {
        public string QuestionId = "";
        public string QuestionDesc = "";
        public string Explain="";

        public string GroupId = "";

        public SAQuestion() { }
        public SAQuestion(SAQuestion saq)
        {

            QuestionId = saq.QuestionId;
            QuestionDesc = saq.QuestionDesc;
            GroupId = saq.GroupId;
            Explain = saq.Explain;
        }

        public SAQuestion Clone()
        {
            return new SAQuestion(this);
        }


    }


    /// <summary>
    /// One entry of the server's sample: id, type as sent by the server, score toward FullMark and
    /// tag name used as a key into dictTagMap.
    /// </summary>
    public class SampledQuestion
    {
        public string QuestionId = "";
        public string QuestionType = "";

        public double Score = 0;

        public string TagName = "";

        public SampledQuestion(string qid, string qt, double s, string TagName)
        {
            this.QuestionId = qid;
            this.QuestionType = qt;
            this.Score = s;
            this.TagName = TagName;
        }
    }


    /// <summary>
    /// Values shown on an exam result, such as score, subject, candidate name and formatted time.
    /// </summary>
    public class ExamReportData
    {
        public double Scores = 0;
        public string RoomName = "";
        /// <summary>
        /// Taken when the object is created. In a .NET custom format "/" becomes the current
        /// culture's date separator.
        /// </summary>
        public string TestDate = DateTime.Now.ToString("yyyy/MM/dd");
        public string TotalTime = "";
        public string SubjectName = "";
        public string base64Data = "";
        public string Name = "";
        public int PassScores = 0;

        public ExamReportData()
        {

        }

        /// <summary>
        /// Formats a count of seconds as hh:mm:ss. Example: 3725 seconds gives "01:02:05".
        /// </summary>
        public void setTotalTime(int secs)
        {
            TimeSpan t = TimeSpan.FromSeconds(secs);

            this.TotalTime = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);

        }

        /// <summary>
        /// Static, so one list is shared by every ExamReportData instance.
        /// </summary>
        public static List<TagSummary> lsTS = new List<TagSummary>();
        
    }

    /// <summary>
    /// Score summary for one tag: its name, full name, percentage, score and maximum score.
    /// </summary>
    public class TagSummary
    {
        public string TagName = "";
        public string TagFullName = "";
        public double Percentage = 0;
        public double Scores = 0;
        public double MaxScores = 0;

        public TagSummary() { }


        public TagSummary(string TagName, string TagFullName, double Percentage, double Scores, double MaxScores)
        {
            this.TagName = TagName;
            this.TagFullName = TagFullName;
            this.Percentage = Percentage;
            this.Scores = Scores;
            this.MaxScores = MaxScores;
        }

        /// <summary>
        /// Copies all five fields into a new TagSummary.
        /// </summary>
        public TagSummary Clone()
        {
            return new TagSummary(this.TagName, this.TagFullName, this.Percentage, this.Scores,this.MaxScores);
        }
    }

    /// <summary>
    /// Score and maximum score gathered for one tag name.
    /// </summary>
    public class SingleTag
    {
        public string TagName = "";
        public double Scores = 0;
        public double MaxScores = 0;

        public SingleTag(string TagName,double Scores,double MaxScores)
        {
            this.TagName = TagName;
            this.Scores = Scores;
            this.MaxScores = MaxScores;
        }
    }



    /// <summary>
    /// A subject's id, name and version number.
    /// </summary>
    public class Subject
    {
        public string subjectid { get; set; }
        public string subjectname { get; set; }
        public int ver { get; set; }

    }

    /// <summary>
    /// Row shape whose subjectid and subjectdata names match the columns the ExamData constructor
    /// queries.
    /// </summary>
    public class SubjectData
    {
        public string subjectid { get; set; }
        public string subjectdata { get; set; }
        public string tagmap { get; set; }
    }
}
