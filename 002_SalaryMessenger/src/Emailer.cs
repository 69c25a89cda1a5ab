/*
 * Builds an HTML, UTF-8 mail message from the properties set on an Emailer and sends it through an
 * SMTP server using the stored credentials. Callers set the sender, recipients, server, port and
 * optional attachment paths, then call SendMail, which either returns true or throws. IsPath is a
 * separate helper that SendMail does not use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Mail;
using System.IO;

namespace SalaryMessenger
{
    public class Emailer
    {
        public string UserId { get; set; }
        public string Password { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Tos { get; set; }
        public string From { get; set; }
        public bool EnableSSL { get; set; }
        public string SmtpServer { get; set; }
        public int Port { get; set; }
        public  List<string> FilePaths { get; set; }

       

        public Emailer()
        {

        }

        /// <summary>
        /// Reports whether the Directory bit is set in the path's file attributes.
        /// </summary>
        public bool IsPath(string path)
        {
            FileInfo objInfo = new FileInfo(path);
            return (objInfo.Attributes & FileAttributes.Directory) != 0;
        }

        public bool SendMail()
        {
            SmtpClient smtpClient = null;
            MailMessage email = new MailMessage();


            try
            {
                email.From = new MailAddress(From);
                email.Subject = Subject;
                email.SubjectEncoding = System.Text.Encoding.UTF8;
                email.IsBodyHtml = true;
                email.BodyEncoding = System.Text.Encoding.UTF8;
                email.Body = Body;

                if (Tos.IndexOf(';') > 0)
                {
                    string[] recipients = Tos.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string r in recipients)
                    {
                        email.To.Add(r);
                    }
                }
                else
                {
                    email.To.Add(Tos);
                }

                

                if (this.FilePaths != null)
                {
                    // Paths that do not exist are skipped without error, so the mail still goes
                    // out with fewer attachments.
                    foreach (string filePath in FilePaths)
                    {
                        if (File.Exists(filePath))
                        {
                            email.Attachments.Add(new Attachment(filePath));
                        }
                    }
                }

                smtpClient = new SmtpClient();
                smtpClient.EnableSsl = this.EnableSSL;
                smtpClient.Credentials = new NetworkCredential(this.UserId, this.Password);
                smtpClient.Host = this.SmtpServer;
                smtpClient.Port = Port;

                smtpClient.Send(email);

                // Each Attachment built from a path holds a file stream, which is released here
                // once sending has finished.
                foreach (Attachment attachment in email.Attachments)
                {
                    attachment.Dispose();
                }
                

                email = null;
                smtpClient.Dispose();
                smtpClient = null;
                
                // SendMail never returns false, because every failure leaves through the catch
                // block.
                return true;

            }
            catch (Exception ex)
            {
                // Disposing the message releases its attachments' file streams.
                email.Dispose();
                if (smtpClient != null)
                    smtpClient.Dispose();
                email = null;
                smtpClient = null;
                // Callers receive a plain Exception carrying only the original message, not the
                // original exception type.
                throw new Exception(ex.Message);
            }
        }

    }
}
