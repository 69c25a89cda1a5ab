using System;
using System.Data;

namespace SalaryMessenger
{
    /// <summary>
    /// Entries of a send run: the first table of Logs holds one row an entry.
    /// </summary>
    public class Log
    {
        public DataSet Logs { get; set; }

        public Log()
        {
            Logs = new DataSet("Logs");
            DataTable table = Logs.Tables.Add("Log");
            table.Columns.Add("time", typeof(DateTime));
            table.Columns.Add("item", typeof(string));
            table.Columns.Add("Status", typeof(string));
            table.Columns.Add("message", typeof(string));
        }

        public void addLog(string item, string status, string message)
        {
            Logs.Tables[0].Rows.Add(DateTime.Now, item, status, message);
        }

        /// <summary>
        /// Writes Logs to log.xml in the program's folder.
        /// </summary>
        public void Save()
        {
            Logs.WriteXml(Program.EnvPath() + "log.xml");
        }
    }
}
