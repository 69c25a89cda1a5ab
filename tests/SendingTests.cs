/*
 * Drives Messenger end to end against a local SmtpListener. The constructor points the saved SMTP
 * settings at the listener's port and copies the test workbook into Data, and each test then saves
 * its own employee list. Send starts a run, waits for its worker thread and returns the log table.
 * The tests check the mails the listener captured, the last Completed status message and log rows
 * filtered by status.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SalaryMessenger;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Messenger.Run() as the main window starts it: employees saved in EmployeeTable.dat, SMTP
    /// settings in email.data, the salary workbook in Data/Salary.xlsx (tests/data: E1 Anna 5000,
    /// E2 Bruno 6200).
    /// </summary>
    public class SendingTests : IDisposable
    {
        /// <summary>
        /// There is one listener per test instance, because xUnit creates a new instance for each
        /// test, so no test sees another's mails.
        /// </summary>
        private readonly SmtpListener smtp = new SmtpListener();

        public SendingTests()
        {
            ProgramFolder.Enter();
            EmailSetting setting = new EmailSetting();
            setting.Host = "127.0.0.1";
            setting.Port = smtp.Port;
            setting.From = "payroll@example.com";
            setting.Save();
            Directory.CreateDirectory("Data");
            // Passing true overwrites a copy left by an earlier test, since File.Copy otherwise
            // throws when the target exists.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(SendingTests).Assembly.Location), "data", "Salary.xlsx"),
                Path.Combine("Data", "Salary.xlsx"), true);
        }

        public void Dispose()
        {
            smtp.Dispose();
            // Removes the saved employee list so that one test's employees never reach the next;
            // File.Delete does nothing when the file is absent.
            File.Delete(Application.StartupPath + @"\EmployeeTable.dat");
        }

        static string[] Messages(DataTable log, string filter)
        {
            // The filter is a DataTable expression such as Status='Error', and matching rows come
            // back in table order.
            return log.Select(filter).Select(r => (string)r["message"]).ToArray();
        }

        /// <summary>Sends, waits for the run to end and gives the log and the last Completed message.</summary>
        static DataTable Send(out string finished)
        {
            Messenger messenger = new Messenger();
            messenger.subject = "Salary slip";
            messenger.Body = "Dear [@EMPLOYEENAME],\r\n[@SALARY]";
            string last = null;
            // Several status events may arrive, but only Completed ones are kept and the last one
            // wins. The handler may run on the worker thread, so last is read only after the Join
            // below.
            messenger.UpdateSendStatus += (sender, log, sendStatus, total, current, message) =>
            {
                if (sendStatus == SendStatus.Completed)
                {
                    last = message;
                }
            };
            messenger.Run();
            // Run returns while sending goes on in a thread. Join waits up to 30 seconds and
            // returns false on timeout, which fails the test instead of hanging it.
            Assert.True(ProgramFolder.Field<Thread>(messenger, "runningThread").Join(30000));
            finished = last;
            return messenger.log.Logs.Tables[0];
        }

        [Fact]
        public void EachEmployeeGetsOneMailWithTheirSalary()
        {
            ProgramFolder.SaveEmployees("E1,Anna,anna@example.com", "E2,Bruno,bruno@example.com");
            string finished;
            DataTable log = Send(out finished);

            Assert.Equal(LanguageUtil.getString("Sent"), finished);
            // Keys are the RCPT addresses in arrival order, so this also checks for exactly one
            // mail per employee, with E1 before E2.
            Assert.Equal(new[] { "anna@example.com", "bruno@example.com" }, smtp.Mails.Select(m => m.Key));
            // The placeholder is expected to become the name, and the body's CRLF is expected to
            // become an HTML break.
            Assert.Contains("Dear Anna,<br/>", smtp.Mails[0].Value);
            Assert.Contains("<td>5000</td>", smtp.Mails[0].Value);
            Assert.Contains("Dear Bruno,<br/>", smtp.Mails[1].Value);
            Assert.Contains("<td>6200</td>", smtp.Mails[1].Value);
            Assert.Equal(new[] { "E1", "E2" }.Select(id => string.Format(LanguageUtil.getString("SendSuccessTo"), id)),
                Messages(log, "Status='Info' AND item='" + LanguageUtil.getString("SendEmail") + "'"));
        }

        [Theory]
        [InlineData("E1,Anna,anna@example.com", "EmpolyeeNoExist")]
        [InlineData("E1,Anna,anna@example.com;E2,Bruno,bruno@", "InvalidEmailOfEmployee")]
        public void AnEmployeeThatCannotBeMailedStopsTheSend(string employees, string error)
        {
            // Splitting gives one or two employee lines. With only E1 saved, the workbook's E2 has
            // no employee; with bruno@, the address is invalid. In either case the test expects a
            // single error naming E2 and no mail at all, not even Anna's.
            ProgramFolder.SaveEmployees(employees.Split(';'));
            string finished;
            DataTable log = Send(out finished);

            Assert.Equal(LanguageUtil.getString("CheckFailed"), finished);
            Assert.Empty(smtp.Mails);
            Assert.Equal(new[] { string.Format(LanguageUtil.getString(error), "E2") }, Messages(log, "Status='Error'"));
        }

        [Fact]
        public void NoWorkbookLogsSalaryNoExist()
        {
            File.Delete(Path.Combine("Data", "Salary.xlsx"));
            ProgramFolder.SaveEmployees("E1,Anna,anna@example.com");
            string finished;
            DataTable log = Send(out finished);

            Assert.Equal(LanguageUtil.getString("CheckFailed"), finished);
            Assert.Empty(smtp.Mails);
            // The expected message is formatted with the startup folder, not the Data path.
            Assert.Equal(new[] { string.Format(LanguageUtil.getString("SalaryNoExist"), Application.StartupPath) },
                Messages(log, "Status='Error'"));
        }
    }
}
