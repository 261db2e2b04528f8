/*
 * xUnit checks of the DataCryptor helpers and of forms that are tested without a running exam
 * service. Parallel runs are turned off for the whole assembly because tests share process state:
 * the http_proxy variable, the static clsMemberInfo fields and files under the program folder.
 * Field reads a form's private controls by name. PumpUntil runs the message loop on the test
 * thread until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Testap_PC;
using TORSALIO.Common;
using TORSALIO.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BuildTests
    {
        internal static T Field<T>(object o, string name)
        {
            // Only instance fields declared on the object's own type are found; a wrong name makes
            // GetField return null and the call throw NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static void PumpUntil(Func<bool> done, int seconds = 20)
        {
            // Polls every 20 ms while DoEvents lets the form's timers and messages run. On timeout
            // it just returns, so callers assert the condition themselves afterwards.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void DataCryptorCarriesAListUnderTheCallersKeyOnly()
        {
            List<string> l = new List<string> { "getsubjectlist", "中文" };
            byte[] sealedData = DataCryptor.Encrypt(DataCryptor.ObjectToBytes(l), DataCryptor.getSHA256("key"));
            List<string> back = (List<string>)DataCryptor.BytesToObject(DataCryptor.Decrypt(sealedData, DataCryptor.getSHA256("key")));
            Assert.Equal(l, back);
            // ThrowsAny covers both steps because a wrong key fails either in Decrypt's padding
            // check or, if the padding happens to look valid, in deserialization.
            Assert.ThrowsAny<Exception>(() => DataCryptor.BytesToObject(DataCryptor.Decrypt(sealedData, DataCryptor.getSHA256("other"))));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", DataCryptor.getMD5("abc"));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", DataCryptor.getSHA256("abc"));
        }

        [Fact]
        public void ZipDecompressUnpacksFoldersAndOverwrites()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string zip = dir + ".zip";
            Directory.CreateDirectory(Path.Combine(dir, "modules"));
            File.WriteAllText(Path.Combine(dir, "modules", "a.html"), "new");
            // CreateFromDirectory stores paths relative to dir, so the archive holds
            // modules/a.html. That entry must land over the "old" copy written next in the target.
            System.IO.Compression.ZipFile.CreateFromDirectory(dir, zip);
            string target = dir + "_out" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.Combine(target, "modules"));
            File.WriteAllText(Path.Combine(target, "modules", "a.html"), "old");
            DataCryptor.ZipDecompress(zip, target);
            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "modules", "a.html")));
        }

        [Fact]
        public void UpdateWindowWithoutServiceAsksForTheNetworkAndOffersClose()
        {
            // With http_proxy removed from the process environment, the update check must fail on
            // its own. The form is then expected to show the network message, reveal pbClose and
            // stay in its Updating state.
            Environment.SetEnvironmentVariable("http_proxy", null);
            using (frmCheckUpdate f = new frmCheckUpdate())
            {
                f.Show();
                Label msg = Field<Label>(f, "lbMsg");
                PumpUntil(() => msg.Text == ClsPublic.str_Internet_problem);
                Assert.Equal(ClsPublic.str_Internet_problem, msg.Text);
                PictureBox close = Field<PictureBox>(f, "pbClose");
                PumpUntil(() => close.Visible);
                Assert.True(close.Visible);
                Assert.Equal(frmCheckUpdate.UPDATE_STATUS.Updating, f.currentStatus);
            }
        }

        [Fact]
        public void RulesAndMustReadShowTheirTexts()
        {
            using (frmRules rules = new frmRules())
            using (frmMustRead mustRead = new frmMustRead())
            {
                Assert.Contains("考試規則", Field<RichTextBox>(rules, "rtb").Text);
                Assert.Contains("考生須知", Field<RichTextBox>(mustRead, "rtb").Text);
                Assert.NotNull(rules.BackgroundImage);
                Assert.NotNull(rules.Icon);
            }
        }
    }
}
