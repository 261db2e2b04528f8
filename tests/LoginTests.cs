/*
 * Drives the login and confirmation forms against the local exam service, with every message box
 * answered and its text recorded. Sync runs the update check first so the service's subjects are
 * in the local database before a login reads them. Login calls clsMember directly and reports
 * whether OnLoginFinish fired before Login returned. The first test walks a good login and the
 * wrong-password, no-subject, unknown-group, unreadable-database and no-service cases. The second
 * checks the ID entry, a failed store and the stored ID coming back locked, and IdNumberRules
 * checks frmConfirm.checkIDNumber per language.
 */
using System.IO;
using System.Windows.Forms;
using Testap;
using Testap_PC;
using TORSALIO.Common;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Both tests call this first; the wait ends only when the update form reaches
        /// UpdateFinish, so a sync that stalls or fails never lets a login start.
        /// </summary>
        internal static void Sync()
        {
            ServiceTests.RunUpdateCheck(f => f.currentStatus == frmCheckUpdate.UPDATE_STATUS.UpdateFinish);
        }

        /// <summary>Logs in through clsMember as frmLogin does; true when the login finished.</summary>
        internal static bool Login(frmLogin form, string groupcode, string username, string password)
        {
            bool finished = false;
            // The handler only sets the flag, and it is detached right after clsMember.Login, so
            // finished is true only when OnLoginFinish is raised before Login returns; a later
            // raise is not counted.
            clsMember.LoginFinishHandler done = () => finished = true;
            // The form is registered before the call because the login works on its input boxes,
            // as the unlock check at the end of the login test shows.
            clsMember.setForm(form);
            clsMember.OnLoginFinish += done;
            clsMemberInfo.GroupCode = groupcode;
            clsMemberInfo.Password = password;
            clsMember.Login(new LoginArgs { groupcode = groupcode, username = username, password = password });
            clsMember.OnLoginFinish -= done;
            return finished;
        }

        [Fact]
        public void LoginReachesConfirmationOrShowsTheServicesMessage()
        {
            using (Service svc = new Service())
            using (MessageBoxes boxes = new MessageBoxes())
            using (frmLogin form = new frmLogin())
            {
                Sync();
                Assert.True(Login(form, "G001", "tw01", "pass01"));
                // Both values come from the service's answer to the successful login above.
                Assert.Equal("電腦基礎概論", clsMemberInfo.SubjectName);
                Assert.Equal("tw01@example.com", clsMemberInfo.Email);

                // The login button locks the boxes until the service answers.
                TextBox password = BuildTests.Field<TextBox>(form, "tbPassword");
                // The boxes are reached by their control names, because pbLogin_Click reads them
                // rather than taking arguments.
                BuildTests.Field<TextBox>(form, "tbGroupcode").Text = "G001";
                BuildTests.Field<TextBox>(form, "tbUsername").Text = "tw01";
                password.Text = "wrong";
                // The private click handler is invoked by reflection with a null sender and null
                // event args.
                typeof(frmLogin).GetMethod("pbLogin_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { null, null });
                // Detaching form.LoginFinish keeps the direct Login calls below from also running
                // the form's own finish handler.
                clsMember.OnLoginFinish -= form.LoginFinish;
                // This is checked as soon as the click returns, so the password box must already
                // be disabled while the answer is pending.
                Assert.False(password.Enabled);
                BuildTests.PumpUntil(() => password.Enabled);
                Assert.True(boxes.Shown("帳號或密碼錯誤"));

                // The password is accepted here, but the expected message is str_NoSubjectCanTest,
                // so Login reports false for an account with no subject to take.
                Assert.False(Login(form, "G001", "tw02", "pass03"));
                Assert.True(boxes.Shown(ClsPublic.str_NoSubjectCanTest));
                Assert.False(Login(form, "G999", "tw01", "pass01"));
                Assert.True(boxes.Shown("找不到這個群組編號"));

                // The subjects cannot be read: the login fails with the database's message.
                File.Move("testap.dat", "testap.dat.bak");
                // The finally block restores testap.dat even when an assertion fails, so later
                // tests still find their database.
                try
                {
                    Assert.False(Login(form, "G001", "tw01", "pass01"));
                    Assert.True(boxes.Shown("Subject"));
                }
                finally
                {
                    // The failed login may have created a new testap.dat. File.Move throws when
                    // the target exists, so it is deleted first, and File.Delete does nothing when
                    // there is no file.
                    File.Delete("testap.dat");
                    File.Move("testap.dat.bak", "testap.dat");
                }

                // Without the service the login fails with the error and unlocks the boxes.
                svc.Dispose();
                // The boxes are locked by hand so that the Enabled check afterwards proves the
                // failed login unlocked them.
                form.LockInputControls(true);
                Assert.False(Login(form, "G001", "tw01", "pass01"));
                Assert.True(boxes.Shown(ClsPublic.str_ComeError));
                Assert.True(password.Enabled);
            }
        }

        internal static void Confirm(frmConfirm f, bool ticked, string id)
        {
            // Both boxes are set to the same state, so one flag picks a fully ticked or a fully
            // unticked form.
            BuildTests.Field<CheckBox>(f, "cbAgree").Checked = ticked;
            BuildTests.Field<CheckBox>(f, "cbRead").Checked = ticked;
            // A null id leaves the box untouched, which the second confirmation needs because
            // there the box is disabled.
            if (id != null) BuildTests.Field<TextBox>(f, "txIdentityCard").Text = id;
            // pbCancel_Click is the handler the tests use to submit the form. With both boxes
            // ticked, a good ID gives DialogResult.Yes; with them unticked it gives Cancel.
            typeof(frmConfirm).GetMethod("pbCancel_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { null, null });
        }

        [Fact]
        public void ConfirmationChecksAndStoresTheIdNumber()
        {
            using (Service svc = new Service())
            using (MessageBoxes boxes = new MessageBoxes())
            using (frmLogin form = new frmLogin())
            {
                Sync();
                Assert.True(Login(form, "G001", "tw01", "pass01"));
                using (frmConfirm f = new frmConfirm())
                {
                    f.Show();
                    Assert.Equal("台北第一考場", BuildTests.Field<Label>(f, "lbTestRoom").Text);
                    Assert.Equal("CHEN XIAO-MING", BuildTests.Field<Label>(f, "lbNameOnLicense").Text);
                    Assert.NotNull(BuildTests.Field<PictureBox>(f, "pbImage").Image);
                    // An empty ID with both boxes ticked is refused with str_PleaseEnterID.
                    Confirm(f, true, "");
                    Assert.True(boxes.Shown(ClsPublic.str_PleaseEnterID));
                    // This differs from the ID accepted later only in its last character and is
                    // refused with str_IDerror.
                    Confirm(f, true, "A123456788");
                    Assert.True(boxes.Shown(ClsPublic.str_IDerror));
                    // After each refusal the form stays open, with DialogResult still None.
                    Assert.Equal(DialogResult.None, f.DialogResult);
                    // the service fails to store the ID: told, and the form stays
                    string ids = Path.Combine(svc.StorePath, "ids.txt");
                    // A directory named ids.txt blocks the service from writing a file of that
                    // name, so its store of the ID fails.
                    Directory.CreateDirectory(ids);
                    // The ID is entered in lower case; the second login shows it back as
                    // A123456789.
                    Confirm(f, true, "a123456789");
                    Assert.True(boxes.Shown(ClsPublic.str_ComeError));
                    Assert.Equal(DialogResult.None, f.DialogResult);
                    Directory.Delete(ids);
                    // With the directory removed, the same entry is stored and the form closes
                    // with Yes.
                    Confirm(f, true, "a123456789");
                    Assert.Equal(DialogResult.Yes, f.DialogResult);
                }

                // The service answers the next login with the ID it stored: shown locked.
                Assert.True(Login(form, "G001", "tw01", "pass01"));
                using (frmConfirm f = new frmConfirm())
                {
                    f.Show();
                    TextBox id = BuildTests.Field<TextBox>(f, "txIdentityCard");
                    // The box holds the stored ID in upper case and is disabled, so the candidate
                    // cannot change it.
                    Assert.Equal("A123456789", id.Text);
                    Assert.False(id.Enabled);
                    Confirm(f, false, null);
                    Assert.Equal(DialogResult.Cancel, f.DialogResult);
                }
            }
        }

        [Theory]
        [InlineData("zh-tw", "A123456789", true)]
        [InlineData("zh-tw", "A123456788", false)]
        [InlineData("zh-tw", "AC01234567", true)]
        [InlineData("zh-tw", "AC01234568", false)]
        [InlineData("zh-tw", "A12345678", false)]
        [InlineData("zh-cn", "110105491231002", true)]
        [InlineData("zh-cn", "110105491331002", false)]
        [InlineData("zh-cn", "11010519491231002X", true)]
        [InlineData("zh-cn", "110105194912310021", false)]
        [InlineData("zh-cn", "000105194912310021", false)]
        [InlineData("zh-cn", "1101051949123100", false)]
        [InlineData("en-us", "12345678", true)]
        [InlineData("en-us", "1234567", false)]
        public void IdNumberRules(string language, string id, bool valid)
        {
            // checkIDNumber takes a two-element array by ref and a fixed birth date of 1990/01/01;
            // only its bool result is checked here.
            string[] data = new string[2];
            Assert.Equal(valid, frmConfirm.checkIDNumber(language, id, "1990/01/01", ref data));
        }
    }
}
