/*
 * Stores a DataSet of employees as XML in EmployeeTable.dat beside the executable. Save serializes
 * the whole object with XmlSerializer. Read deserializes it, copies the loaded Employees into the
 * current instance and also returns the loaded object, so callers can use either one. Errors
 * during serialization or deserialization are caught: Save reports false, and Read falls back to a
 * fresh table.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace SalaryMessenger
{
    [Serializable()]
    public class EmployeeTable
    {
        [NonSerialized()]
        private string filePath;
        public DataSet Employees { get; set; }

        public EmployeeTable()
        {
            filePath = Application.StartupPath + @"\EmployeeTable.dat";

        }

        /// <summary>
        /// Builds the same default path as the constructor; the parameterless Save and Read both
        /// use it.
        /// </summary>
        private string getFilePath()
        {
            return (Application.StartupPath + @"\EmployeeTable.dat");
        }

        public bool Save()
        {
            return (Save(getFilePath()));
        }

        public bool Save(string path)
        {
            bool returnValue = true;

            // FileMode.Create replaces any existing file. An exception from opening the file is
            // thrown before the try, so it reaches the caller instead of producing false.
            Stream stream = File.Open(path, FileMode.Create, FileAccess.Write);
            try
            {
                XmlSerializer b = new XmlSerializer(typeof(EmployeeTable));
                b.Serialize(stream, this);
            }
            catch (Exception)
            {
                returnValue = false;
            }
            finally
            {
                stream.Close();
            }
            return returnValue;
        }


        public EmployeeTable Read()
        {
            return (Read(getFilePath()));
        }

        public EmployeeTable Read(string path)
        {
            EmployeeTable returnValue = null;

            // A missing file gives a new table whose Employees is null, and this instance keeps
            // its current Employees.
            if (!File.Exists(path))
            {
                return new EmployeeTable();

            }

            Stream stream = File.Open(path, FileMode.Open, FileAccess.Read);
            try
            {
                XmlSerializer b = new XmlSerializer(typeof(EmployeeTable));
                XmlReaderSettings settings = new XmlReaderSettings();
                // With DTDs prohibited, a document that contains one throws, and the catch turns
                // that into an empty table.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    returnValue = b.Deserialize(reader) as EmployeeTable;
                }

            }
            catch (Exception)
            {
                returnValue = new EmployeeTable();
            }
            finally
            {
                // Null only when the XML deserialized to something other than an EmployeeTable, so
                // Employees keeps its old value. After an error, Employees takes the fresh table's
                // null.
                if (returnValue != null)
                {
                    this.Employees = returnValue.Employees;
                }
                stream.Close();
            }
            return returnValue;
        }
    }
}
