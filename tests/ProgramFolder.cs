using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SalaryMessenger;

namespace Tests
{
    /// <summary>
    /// Gives the SalaryMessenger tests a registry folder of their own (Mono keeps the registry in
    /// files under MONO_REGISTRY_PATH) and a working folder for the files that the program keeps
    /// beside it.
    /// </summary>
    static class ProgramFolder
    {
        public static readonly string Work;

        static ProgramFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "salarymessenger-tests");
            Directory.CreateDirectory(Path.Combine(root, "registry", "LocalMachine", "software", "microsoft"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            Work = Path.Combine(root, "work");
            Directory.CreateDirectory(Work);
        }

        /// <summary>Makes the working folder current.</summary>
        public static void Enter()
        {
            Environment.CurrentDirectory = Work;
        }

        /// <summary>Saves the employee list as the main window does, one "id,name,email" a row.</summary>
        public static bool SaveEmployees(params string[] rows)
        {
            EmployeeTable employees = new EmployeeTable();
            employees.Employees = new DataSet("Employees");
            DataTable table = employees.Employees.Tables.Add("Employee");
            table.Columns.Add("EmployeeId");
            table.Columns.Add("EmployeeName");
            table.Columns.Add("Email");
            foreach (string row in rows)
            {
                table.Rows.Add(row.Split(','));
            }
            return employees.Save();
        }

        /// <summary>
        /// Runs the action and closes each message box that it opens, as a user would; returns how
        /// many there were. Forms that were open before are left alone.
        /// </summary>
        public static int MessageBoxes(Action action)
        {
            int messages = 0;
            List<Form> before = new List<Form>(Application.OpenForms.Cast<Form>());
            using (Timer closer = new Timer())
            {
                closer.Interval = 200;
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (!before.Contains(open))
                        {
                            messages++;
                            open.Close();
                            return;
                        }
                    }
                };
                closer.Start();
                action();
            }
            return messages;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
