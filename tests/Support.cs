using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ExamService;
using Testap;

namespace Tests
{
    /// <summary>
    /// The exam service stand-in on a loopback port, with its own copy of the data, reached by the
    /// program through http_proxy as the README's start command sets it.
    /// </summary>
    public sealed class Service : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "svc_" + Guid.NewGuid());
        public readonly ExamServer Server;

        public string StorePath { get { return DataPath + "_store"; } }

        public Service(bool clean = true)
        {
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), "*", SearchOption.AllDirectories))
            {
                string target = DataPath + f.Substring(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data").Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target);
            }
            Server = new ExamServer(DataPath, StorePath, 0);
            Server.Start();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.Port);
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "1proxy.inf"));
            // the program's own files and subjects from an earlier run
            if (!clean) return;
            File.Delete(Path.Combine(Application.StartupPath, "exam.dat"));
            if (Directory.Exists(Path.Combine(Application.StartupPath, "upload"))) Directory.Delete(Path.Combine(Application.StartupPath, "upload"), true);
            using (SQLiteConnection cn = new SQLiteConnection(clsCommon.dbPath))
            {
                cn.Open();
                new SQLiteCommand("delete from Subject; delete from SubjectData;", cn).ExecuteNonQuery();
            }
        }

        /// <summary>Changes an attribute of a data file, as the service's operator would.</summary>
        public void Set(string file, string attribute, string value)
        {
            string path = Path.Combine(DataPath, file);
            XElement x = XElement.Load(path);
            x.SetAttributeValue(attribute, value);
            x.Save(path);
        }

        public void Dispose()
        {
            Server.Stop();
            Environment.SetEnvironmentVariable("http_proxy", null);
        }
    }

    public static class Modal
    {
        /// <summary>Shows a form modally, as the program does, while the steps run one after another
        /// on its message loop; a step is done when it returns true.</summary>
        public static DialogResult Run(Form f, params Func<bool>[] steps)
        {
            int i = 0;
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 })
            {
                t.Tick += (s, e) => { if (i < steps.Length && steps[i]()) i++; };
                t.Start();
                return f.ShowDialog();
            }
        }
    }

    /// <summary>
    /// Answers the message boxes the program shows while it runs, and keeps their texts.
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        public Func<string, DialogResult> Answer = text => DialogResult.Yes;
        private readonly System.Threading.Timer timer;

        public MessageBoxes()
        {
            timer = new System.Threading.Timer(_ => Close(), null, 100, 100);
        }

        private void Close()
        {
            try
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text == null || !f.Visible || !f.IsHandleCreated || f.Tag != null) continue;
                    string shown = (string)text.GetValue(f);
                    f.BeginInvoke(new MethodInvoker(() => f.DialogResult = Answer(shown)));
                    f.Tag = "answered";
                    lock (Texts) Texts.Add(shown);
                }
            }
            catch (Exception)
            {
                // the forms changed while they were read: the next tick reads them again
            }
        }

        public bool Shown(string text)
        {
            lock (Texts) return Texts.Any(t => t.Contains(text));
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
