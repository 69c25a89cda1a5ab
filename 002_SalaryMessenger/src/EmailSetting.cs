using System;
using System.IO;
using System.Xml.Serialization;

namespace SalaryMessenger
{
    /// <summary>
    /// SMTP settings, kept in email.data the way Option keeps its file.
    /// </summary>
    [Serializable]
    public class EmailSetting
    {
        string fileName;

        public EmailSetting()
        {
            this.fileName = "email.data";
        }

        public string Host { get; set; }
        public int Port { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string From { get; set; }
        public bool EnableSSL { get; set; }

        /// <summary>
        /// Returns a new instance read from the file; a missing or malformed file gives defaults.
        /// </summary>
        public EmailSetting Read()
        {
            if (!File.Exists(fileName))
            {
                return new EmailSetting();
            }
            try
            {
                using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return (EmailSetting)new XmlSerializer(typeof(EmailSetting)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                return new EmailSetting();
            }
        }

        public bool Save()
        {
            using (Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                new XmlSerializer(typeof(EmailSetting)).Serialize(stream, this);
            }
            return true;
        }
    }
}
