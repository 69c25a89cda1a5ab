/*
 * Exercises the SalaryMessenger forms and stores against a registry and working folder set up for
 * the tests. It covers the trial check in findLicense, the refusal of a key that does not
 * validate, and email settings saved through the form and read back. It also checks string lookup
 * by thread culture and the employee table's save and read. Private controls are reached by field
 * name through ProgramFolder.Field, and message boxes are closed by ProgramFolder.MessageBoxes.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SalaryMessenger;
using Xunit;

namespace Tests
{
    public class SalaryMessengerTests
    {
        static readonly string Licence = Program.EnvPath() + "license.licx";

        /// <summary>
        /// xUnit makes a new instance for each test. Each test therefore starts in the working
        /// folder with no licence file.
        /// </summary>
        public SalaryMessengerTests()
        {
            ProgramFolder.Enter();
            File.Delete(Licence);
        }

        [Fact]
        public void StartGateOpensForAFreshTrialOnly()
        {
            // Removes the product's registry key, without throwing if it is absent, so findLicense
            // sees a fresh install and returns 1.
            Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft", true).DeleteSubKeyTree(Program.productCode, false);
            Assert.Equal(1, new Register().findLicense());

            // The test expects 0 once a licence file exists.
            File.WriteAllText(Licence, Convert.ToBase64String(new byte[128]));
            Assert.Equal(0, new Register().findLicense());
            File.Delete(Licence);

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\" + Program.productCode, true))
            {
                // Stores a day count 31 days back, counted in whole days from DateTime.MinValue as
                // a DWord. findLicense should then no longer return 1.
                key.SetValue(Program.productCode, (DateTime.Now.AddDays(-31) - DateTime.MinValue).Days, RegistryValueKind.DWord);
            }
            Assert.NotEqual(1, new Register().findLicense());
        }

        [Fact]
        public void RegisterFormRefusesAKeyThatDoesNotValidate()
        {
            using (RegisterForm form = new RegisterForm())
            {
                form.Show();
                ProgramFolder.Field<RichTextBox>(form, "mmeKey").Text = Convert.ToBase64String(new byte[128]);
                ProgramFolder.Field<Button>(form, "sbnRegister").PerformClick();
                // The message label should show the InvaildKey text, and no licence file should be
                // written.
                Assert.Equal(LanguageUtil.getString("InvaildKey"), ProgramFolder.Field<Label>(form, "lcMsg").Text);
                Assert.False(File.Exists(Licence));
            }
        }

        static void FillEmailSetting(frmEmailSetting form, string port)
        {
            // The form's private text boxes are filled by field name, so renaming a control breaks
            // these helpers.
            ProgramFolder.Field<TextBox>(form, "txtHost").Text = "127.0.0.1";
            ProgramFolder.Field<TextBox>(form, "txtPort").Text = port;
            ProgramFolder.Field<TextBox>(form, "txtFromAddress").Text = "payroll@example.com";
            ProgramFolder.Field<TextBox>(form, "txtUserId").Text = "payroll";
            ProgramFolder.Field<TextBox>(form, "txtPassword").Text = "secret";
            ProgramFolder.Field<CheckBox>(form, "cbxUseSSL").Checked = true;
        }

        [Fact]
        public void EmailSettingOkSavesWhatReadReturns()
        {
            using (frmEmailSetting form = new frmEmailSetting())
            {
                form.Show();
                FillEmailSetting(form, "2525");
                ProgramFolder.Field<Button>(form, "btnOK").PerformClick();
            }
            // A fresh EmailSetting reads back what OK saved. The port text "2525" should come back
            // as the number 2525.
            EmailSetting saved = new EmailSetting().Read();
            Assert.Equal("127.0.0.1", saved.Host);
            Assert.Equal(2525, saved.Port);
            Assert.Equal("payroll@example.com", saved.From);
            Assert.Equal("payroll", saved.UserId);
            Assert.Equal("secret", saved.Password);
            Assert.True(saved.EnableSSL);
        }

        [Fact]
        public void EmailSettingRefusesAPortThatIsNotANumber()
        {
            // The file is removed first, so its absence at the end shows that a refused port saved
            // nothing.
            File.Delete("email.data");
            using (frmEmailSetting form = new frmEmailSetting())
            {
                form.Show();
                FillEmailSetting(form, "25a");
                // The refusal is a message box, closed as a user would.
                Assert.Equal(1, ProgramFolder.MessageBoxes(() => ProgramFolder.Field<Button>(form, "btnOK").PerformClick()));
                Assert.True(form.Visible);
            }
            Assert.False(File.Exists("email.data"));
        }

        [Fact]
        public void GetStringFollowsTheThreadCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                Assert.Equal("员工编号", LanguageUtil.getString("EmployeeId"));
                // A key with no entry comes back unchanged.
                Assert.Equal("NoSuchKey", LanguageUtil.getString("NoSuchKey"));
            }
            finally
            {
                // The thread culture is restored even if an assertion fails, so later tests keep
                // the culture they expect.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EmployeeTableSaveThenReadGivesTheRowsBack()
        {
            try
            {
                Assert.True(ProgramFolder.SaveEmployees("E1,Anna,anna@example.com", "E2,Bruno,bruno@example.com"));
                DataTable read = new EmployeeTable().Read().Employees.Tables[0];
                Assert.Equal(2, read.Rows.Count);
                // Rows should come back in the order they were saved, each with its three columns.
                Assert.Equal(new object[] { "E2", "Bruno", "bruno@example.com" }, read.Rows[1].ItemArray);
            }
            finally
            {
                // Deletes the saved file so other tests start without an employee list.
                File.Delete(Application.StartupPath + @"\EmployeeTable.dat");
            }
        }
    }
}
