/*
 * Keeps user options, here the last chosen language, and stores them as XML in option.data,
 * resolved against the current working directory. Read returns a new Option instead of filling the
 * caller, and falls back to defaults when the file is missing, empty or not valid for
 * deserialization. Save overwrites the file from the current instance.
 */
using System;
using System.Xml.Serialization;
using System.IO;
namespace SalaryMessenger
{
    [Serializable]
    public class Option
    {
        /// <summary>
        /// Private, so XmlSerializer neither writes nor reads it; each deserialized instance gets
        /// it again from the constructor.
        /// </summary>
        string fileName;
        public Option()
        {
            this.fileName = "option.data";
        }
        /// <summary>
        /// 上次语言
        /// </summary>
        public string LastLanguage { get; set; }
        internal Option Read()
        {
            Option option = new Option();

            if (File.Exists(fileName))
            {
                XmlSerializer serialization = new XmlSerializer(typeof(Option));
                Stream serFile = new FileStream(this.fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    if (serFile.Length > 0)
                    {
                        option = (Option)serialization.Deserialize(serFile);
                    }
                }
                catch (InvalidOperationException)
                {
                    option = new Option();
                }
                finally
                {
                    serFile.Close();
                }
            }
            return option;
        }

        internal bool Save()
        {
            XmlSerializer serialization = new XmlSerializer(typeof(Option));
            Stream serFile = new FileStream(this.fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            try
            {
                serialization.Serialize(serFile, this);
            }
            catch
            {
                // Any exception during serialization becomes false, and finally still closes the
                // stream.
                return false;
            }
            finally
            {
                serFile.Close();
                serFile = null;
            }
            return true;
        }
    }
}
