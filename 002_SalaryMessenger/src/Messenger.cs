/*
 * Sends each employee a salary e-mail on a background thread. Run starts doSend, which first calls
 * check. check loads the employee table and mail settings, confirms Data\Salary.xls or .xlsx opens
 * through OLE DB, reads Sheet1 into dtSource and logs each problem. Sending starts only if check
 * passes and the log holds no Error rows. SendMessage then builds an HTML table for each salary
 * row, merges it with Body and the employee name, and mails it to the address looked up by
 * employee ID. Progress and the final outcome reach the caller through UpdateSendStatus, raised on
 * the worker thread.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Drawing;

namespace SalaryMessenger
{
    public class Messenger
    {
        /// <summary>
        /// Header name of the ID column in the salary sheet, taken from the language resources, so
        /// the spreadsheet must use the current language's text. Lookups in the employee table use
        /// the fixed column EmployeeId instead.
        /// </summary>
        String EmployeeId = LanguageUtil.getString("EmployeeId");
        /// <summary>
        /// Salary rows filled by getData during check and iterated by SendMessage, so check must
        /// run first.
        /// </summary>
        private DataTable dtSource;

        private EmployeeTable employeeTable;
        private EmailSetting esetting;
        private Thread runningThread;

        public Log log;
        public string subject { get; set; }
        public string Body { get; set; }


        public event UpdateSendStatusHandler UpdateSendStatus;

        public Messenger()
        {
            log = new Log();
            employeeTable = new EmployeeTable();
            esetting = new EmailSetting();
        }

        /// <summary>
        /// Each call starts a new thread and overwrites runningThread, so abort only reaches the
        /// latest one.
        /// </summary>
        public void Run()
        {
            runningThread = new Thread(doSend);
            runningThread.Start();
        }

        /// <summary>
        /// Thread.Abort raises ThreadAbortException in the worker, whose catch and finally still
        /// run. The worker may therefore also log the abort and report Completed after the Abort
        /// status sent from here.
        /// </summary>
        public void abort()
        {
            if (runningThread != null)
            {
                runningThread.Abort();
                if (UpdateSendStatus != null)
                {
                    UpdateSendStatus(this, log, SendStatus.Abort, 0, 0, LanguageUtil.getString("ProcessAbort."));
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. Every exit passes through finally, so an attached handler
        /// receives one Completed status carrying finished.
        /// </summary>
        private void doSend()
        {
            if (UpdateSendStatus != null)
            {
                UpdateSendStatus(this, log, SendStatus.Checking, 0, 0, LanguageUtil.getString("Ready"));
            }
            // The run ends with "Sent" only when the mails went out.
            string finished = LanguageUtil.getString("CheckFailed");
            try
            {
                if (!check())
                {
                    log.Save();
                    return;
                }

                // check returns true even when per-row lookups logged Error entries. This second
                // test stops any mail from going out while such an error is present.
                if (log.Logs != null && log.Logs.Tables[0].Select("Status='Error'").Length > 0)
                {
                    log.Save();
                    return;
                }
                SendMessage();
                log.Save();
                finished = LanguageUtil.getString("Sent");
            }
            catch (Exception ex)
            {
                log.addLog(LanguageUtil.getString("SendEmail"), "Info", ex.Message);
                finished = LanguageUtil.getString("ProcessFail");
            }
            finally
            {
                if (UpdateSendStatus != null)
                {
                    UpdateSendStatus(this, log, SendStatus.Completed, 0, 0, finished);
                }
            }
        }

        /// <summary>
        /// One Emailer is configured once and reused for every row; only Body and Tos change per
        /// row. A failed send is logged as Error, and the loop moves on to the next row.
        /// </summary>
        private void SendMessage()
        {
            Emailer emailer = new Emailer();
            setEmailSetting(emailer);

            string content = "";
            string employeeId;
            string employeeName;
            int i = 0;
            foreach (DataRow dr in dtSource.Rows)
            {
                i++;
                employeeId = dr[EmployeeId].ToString();
                if (UpdateSendStatus != null)
                {
                    UpdateSendStatus(this, log, SendStatus.Processing, dtSource.Rows.Count, i, string.Format(LanguageUtil.getString("SendingTo"), employeeId));
                }
                string salaryHtml = getContent(dr);

                employeeName = getEmployeeName(employeeId);
                try 
	            {	        
                    // If Body has neither salary tag, this name-substituted text is what gets
                    // sent. The catch covers a null Body.
                    content = Body.Replace("[@EMPLOYEENAME]", employeeName).Replace("[@姓名]", employeeName);
	            }
	            catch 
	            {
		            
	            }
                // Body itself is modified, so the default tag and the <br/> conversion persist for
                // later rows and later runs of this Messenger.
                if (string.IsNullOrEmpty(Body))
                {
                    Body = "[@SALARY]";
                }
                Body = Body.Replace("\r\n", "<br/>");
                if (Body.Contains("[@SALARY]"))
                {                                                
                    // Example: Body "Dear [@EMPLOYEENAME]\r\n[@SALARY]" with employee name X
                    // becomes "Dear X<br/>" followed by the row's table.
                    content = Body.Replace("[@SALARY]", salaryHtml).Replace("[@EMPLOYEENAME]", employeeName).Replace("[@姓名]", employeeName);
                }
                try
                {
                    // If both the English and the Chinese salary tags appear, this later
                    // replacement wins, and [@SALARY] stays as literal text.
                    if (Body.Contains("[@工资]"))
                    {
                        content = Body.Replace("[@工资]", salaryHtml).Replace("[@EMPLOYEENAME]", employeeName).Replace("[@姓名]", employeeName);
                    }
                }
                catch
                {
                }

                // Wraps the merged text in a minimal HTML document whose head carries a 10pt body
                // style.
                content = string.Format("<html><head>{1}</head>{0}</html>", content,
                    "<style type=\"text/css\">body{font-size:10pt}</style>");

                emailer.Body = content;
                // Recipient text from the employee table. check validated it with IsEmailList,
                // which accepts semicolon-separated lists.
                emailer.Tos = getEmail(employeeId);
                try
                {
                    emailer.SendMail();
                    log.addLog(LanguageUtil.getString("SendEmail"), "Info", string.Format(LanguageUtil.getString("SendSuccessTo"), employeeId));
                }
                catch (Exception err)
                {
                    log.addLog(LanguageUtil.getString("SendEmail"), "Error", string.Format(LanguageUtil.getString("SendFailTo"), employeeId,err.ToString()));
                }
            }
        }

        private string getEmail(string employeeId)
        {
            DataRow dr = getEmployee(employeeId);
            if (dr == null)
            {
                return "";
            }
            else
            {
                return dr["Email"].ToString();
            }
        }

        /// <summary>
        /// Returns an empty string for an unknown ID, and also when reading EmployeeName throws,
        /// for instance because the column is missing.
        /// </summary>
        private string getEmployeeName(string employeeId)
        {
            try
            {
                DataRow dr = getEmployee(employeeId);
                if (dr == null)
                {
                    return "";
                }
                else
                {
                    return dr["EmployeeName"].ToString();
                }
            }
            catch 
            {
            }
            return "";
        }

        private void setEmailSetting(Emailer emailer)
        {
            emailer.Subject = this.subject;
            emailer.SmtpServer = esetting.Host;
            emailer.Port = esetting.Port;
            emailer.Password = esetting.Password;
            emailer.UserId = esetting.UserId;
            emailer.From = esetting.From;
            emailer.EnableSSL = esetting.EnableSSL;
        }

        /// <summary>
        /// Builds a two-row HTML table for one salary row: a header of all column names and a row
        /// of this row's values, in column order. Each header cell width is the measured width of
        /// its column name in 14pt Arial. The table width is the sum of those widths.
        /// </summary>
        private string getContent(DataRow dr)
        {
            string result = "";

            string head = "";
            string content = "";
            Font f;
            int tableWidth = 0;

            f = new Font("Arial", 14);
            foreach (DataColumn dc in dr.Table.Columns)
            {
                tableWidth += TextRenderer.MeasureText(dc.ColumnName, f).Width;
                head += string.Format("<th width=\"{0}px\">{1}</th>", TextRenderer.MeasureText(dc.ColumnName, f).Width, dc.ColumnName);
                content += string.Format("<td>{0}</td>", dr[dc.ColumnName]);
            }
            f.Dispose();
            head = string.Format("<tr style=\"background-color:#FDAE05;font-size:10pt;\">{0}</tr>", head);
            content = string.Format("<tr style=\"font-size:8pt;\">{0}</tr>", content);


            result = string.Format("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"height:99px;width:{2}px;border-collapse:collapse;\">{0}{1}</table>", head, content, tableWidth);
            return result;
        }

        /// <summary>
        /// Clears the log and reloads the employee table and mail settings. It then checks, in
        /// order: host and sender set, salary file present and openable, at least one row, ID
        /// column present, and for each row an employee with a valid address. Setup failures return
        /// false at once. Per-row problems are only logged, and the method then returns true.
        /// </summary>
        public bool check()
        {
            employeeTable.Read();            
            // The EmailSetting returned by Read replaces the field, and setEmailSetting later
            // copies it into the Emailer.
            esetting = esetting.Read();

            // The log is emptied and saved before any checks, so each run's log holds only its own
            // entries.
            log.Logs.Clear();
            log.Save();

            if (string.IsNullOrEmpty(esetting.Host))
            {
                log.addLog(LanguageUtil.getString("EmailerSetting"), "Error", LanguageUtil.getString("MustSetupEmailer"));
                return false;
            }
            if (string.IsNullOrEmpty(esetting.From))
            {
                log.addLog(LanguageUtil.getString("EmailerSetting"), "Error", LanguageUtil.getString("MustSetupEmailer")); //请设置邮件服务器
                return false;
            }
            
            log.Logs.Tables[0].Clear();
            bool result = true;


            // The .xls file is preferred, and .xlsx is used only when no .xls exists;
            // getConnection repeats the same choice.
            string datasource = Path.Combine("Data", "Salary.xls");
            if (!File.Exists(datasource))
            {
                datasource = Path.Combine("Data", "Salary.xlsx");
            }

            if (!File.Exists(datasource))
            {
                log.addLog(LanguageUtil.getString("DataSource"), "Error", string.Format(LanguageUtil.getString("SalaryNoExist"), Application.StartupPath));
                return false;
            }

            //Check for database 
            try
            {
                // Opens and closes a connection only to turn provider or file errors into a logged
                // Error before any data is read.
                getConnection().Close();
            }
            catch (Exception ex)
            {
                log.addLog(LanguageUtil.getString("DataSource"), "Error", ex.Message);
                return false;
            }


            //Get Data from Excel
            getData();
            // On failure getData shows its own message box and leaves an empty table, which ends
            // up here as NoRecord.
            if (dtSource == null || dtSource.Rows.Count == 0)
            {
                log.addLog(LanguageUtil.getString("DataSource"), "Info", LanguageUtil.getString("NoRecord"));
                return false;
            }
            else
            {
                log.addLog(LanguageUtil.getString("DataSource"), "Info", string.Format(LanguageUtil.getString("TotalRecords"), dtSource.Rows.Count));
            }

            if (!dtSource.Columns.Contains(EmployeeId))
            {
                log.addLog(LanguageUtil.getString("DataFormat"), "Error", LanguageUtil.getString("InvalidFormat"));
                return false;
            }


            DataRow dremployee;
            foreach (DataRow dr in dtSource.Rows)
            {
                // An empty ID is only logged as Info. The lookup below then searches for
                // EmployeeId='', which logs an Error unless the employee table has a row with an
                // empty ID.
                if (string.IsNullOrEmpty(dr[EmployeeId].ToString()))
                {
                    log.addLog(LanguageUtil.getString("Data"), "Info", string.Format(LanguageUtil.getString("InvalidValue"), EmployeeId));
                }
                dremployee = getEmployee(dr[EmployeeId].ToString());
                if (dremployee == null)
                {
                    log.addLog(LanguageUtil.getString("Data"), "Error", string.Format(LanguageUtil.getString("EmpolyeeNoExist"), dr[EmployeeId].ToString()));
                    continue;
                }
                if (string.IsNullOrEmpty(dremployee["Email"].ToString()))
                {
                    log.addLog(LanguageUtil.getString("Data"), "Error", string.Format(LanguageUtil.getString("EmployeeEmailNoSpecified"), dr[EmployeeId].ToString()));
                    continue;
                }
                if (!Common.IsEmailList(dremployee["Email"].ToString()))
                {
                    log.addLog(LanguageUtil.getString("Data"), "Error", string.Format(LanguageUtil.getString("InvalidEmailOfEmployee"), dr[EmployeeId].ToString()));
                    continue;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first row of the employee DataSet's first table whose EmployeeId equals the
        /// given ID, or null if none matches. Single quotes are doubled so the Select filter stays
        /// one string literal: a'b becomes 'a''b'. A null ID searches for an empty one, and a
        /// missing or empty DataSet gives null.
        /// </summary>
        private DataRow getEmployee(string employeeId)
        {
            DataRow result = null;
            if (employeeTable.Employees == null || employeeTable.Employees.Tables.Count == 0)
            {
                return result;
            }
            DataRow[] drs;
            DataTable dt;
            dt = employeeTable.Employees.Tables[0];
            drs = dt.Select(string.Format("EmployeeId='{0}'", employeeId == null ? "" : employeeId.Replace("'", "''")));
            if (drs.Length > 0)
            {
                result = drs[0];
            }
            return result;
        }

        private DataTable getData()
        {
            OleDbConnection cn = null;
            dtSource = new DataTable();
            try
            {
                cn = getConnection();
                OleDbCommand command = new OleDbCommand();
                command.Connection = cn;
                // Reads the worksheet named Sheet1. HDR=YES in the connection string makes its
                // first row supply the column names.
                command.CommandText = "Select * from [Sheet1$]";
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(command);
                dtSource = new DataTable();
                dataAdapter.Fill(dtSource);
                command = null;
                dataAdapter = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Processing", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                if (cn != null)
                {
                    cn.Close();
                }
                cn = null;
            }
            return dtSource;
        }

        /// <summary>
        /// Returns an open connection, which the caller must close. The provider follows the file
        /// extension: Jet 4.0 for .xls and ACE 12.0 for .xlsx. A missing file throws with the
        /// NoSalaryData text.
        /// </summary>
        private OleDbConnection getConnection()
        {
            OleDbConnection cn = new OleDbConnection();
            string path = Path.Combine("Data", "Salary.xls");
            if (!File.Exists(path))
            {
                path = Path.Combine("Data", "Salary.xlsx");
            }
            if (!File.Exists(path))
            {
                throw new Exception(LanguageUtil.getString("NoSalaryData")) ;
            }
            if (path.Trim().ToLower().EndsWith(".xls"))
            {
                cn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties='Excel 8.0;HDR=YES;IMEX=1'";
            }
            else if (path.Trim().ToLower().EndsWith(".xlsx"))
            {
                cn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path + ";Extended Properties=\"Excel 12.0;HDR=YES;IMEX=1;\"";
            }
            else
            {
                throw new Exception(LanguageUtil.getString("InvaildFileType"));
            }
            cn.Open();
            return cn;
        }
    }

}
