// Stand-in for the Jet/ACE OLE DB provider (Microsoft.Jet.OLEDB.4.0, Microsoft.ACE.OLEDB.12.0) that
// SalaryMessenger's Messenger reads the salary workbook through; Mono's System.Data.OleDb cannot
// reach it. Compiled into SalaryMessenger off Windows, these types win over System.Data's
// (warning CS0436). Only the members that Messenger calls; ExcelDataReader reads the .xls or .xlsx.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        /// <summary>The sheets of the open workbook, by name, one row a sheet row.</summary>
        internal DataSet Sheets;

        public string ConnectionString { get; set; }

        /// <summary>
        /// Reads the workbook named by the connection string's Data Source; a missing file or one
        /// that is no workbook throws, as the provider does.
        /// </summary>
        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            DataSet sheets = new DataSet();
            using (Stream stream = File.OpenRead((string)builder["Data Source"]))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    DataTable sheet = sheets.Tables.Add(reader.Name);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        sheet.Columns.Add("F" + (i + 1), typeof(object));
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                        }
                        sheet.Rows.Add(values);
                    }
                }
                while (reader.NextResult());
            }
            Sheets = sheets;
        }

        public void Close()
        {
            Sheets = null;
        }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        /// <summary>
        /// Fills the table with the sheet that the command selects ("Select * from [Sheet1$]"); the
        /// sheet's first row gives the column names. Returns the number of rows added.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            if (command.Connection == null || command.Connection.Sheets == null)
            {
                throw new InvalidOperationException("Fill requires an open connection.");
            }
            string name = Regex.Match(command.CommandText, @"\[(.*)\$\]").Groups[1].Value;
            DataTable sheet = command.Connection.Sheets.Tables[name];
            if (sheet == null)
            {
                throw new InvalidOperationException("The workbook has no sheet '" + name + "$'.");
            }
            if (sheet.Rows.Count == 0)
            {
                return 0;
            }
            for (int i = 0; i < sheet.Columns.Count; i++)
            {
                object header = sheet.Rows[0][i];
                dataTable.Columns.Add(header == DBNull.Value ? "F" + (i + 1) : header.ToString(), typeof(object));
            }
            for (int row = 1; row < sheet.Rows.Count; row++)
            {
                dataTable.Rows.Add(sheet.Rows[row].ItemArray);
            }
            return sheet.Rows.Count - 1;
        }
    }
}
