/*
 * Records mail sent over SMTP so that tests can inspect it. The constructor starts a loopback
 * listener and a background thread that serves one connection at a time. Talk handles each
 * conversation, replying with success to every command. When a DATA block ends, it adds the
 * recipients and decoded body to Mails under a lock. Dispose stops the listener, which ends the
 * serving thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A small SMTP server on 127.0.0.1 that answers every command with success and keeps each
    /// message: its recipients and its decoded body.
    /// </summary>
    sealed class SmtpListener : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back through Port after Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<KeyValuePair<string, string>> Mails = new List<KeyValuePair<string, string>>();

        public SmtpListener()
        {
            listener.Start();
            // The thread is a background thread, so one blocked in accept never keeps the test
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        private void Serve()
        {
            // When Dispose stops the listener, the blocked AcceptTcpClient throws a
            // SocketException, and the catch below ends the loop quietly.
            try
            {
                while (true)
                {
                    // Connections are served one after another, so a second client waits until the
                    // first one ends.
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        Talk(new StreamReader(client.GetStream(), Encoding.ASCII),
                            new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true });
                    }
                }
            }
            catch (SocketException)
            {
            }
        }

        private void Talk(StreamReader reader, StreamWriter writer)
        {
            // Addresses from several RCPT lines are joined with no separator. Both this and data
            // are reset after each message.
            string to = "";
            StringBuilder data = null;
            writer.WriteLine("220 localhost");
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                if (data != null && line != ".")
                {
                    data.Append(line).Append('\n');
                }
                else if (data != null)
                {
                    // Headers end at the first blank line; the body is base64 of UTF-8 HTML.
                    string text = data.ToString();
                    // Removing the newlines rejoins the wrapped base64 lines, so body lines AAAA
                    // and BBBB become AAAABBBB before decoding.
                    string body = text.Substring(text.IndexOf("\n\n") + 2).Replace("\n", "");
                    lock (Mails)
                    {
                        Mails.Add(new KeyValuePair<string, string>(to, Encoding.UTF8.GetString(Convert.FromBase64String(body))));
                    }
                    data = null;
                    to = "";
                    writer.WriteLine("250 OK");
                }
                else if (line.StartsWith("RCPT", StringComparison.OrdinalIgnoreCase))
                {
                    to += line.Substring(line.IndexOf(':') + 1).Trim(' ', '<', '>');
                    writer.WriteLine("250 OK");
                }
                else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                {
                    data = new StringBuilder();
                    writer.WriteLine("354 End with .");
                }
                else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                {
                    writer.WriteLine("221 Bye");
                    // Returning ends the conversation, and the caller's using statement then
                    // closes the client.
                    return;
                }
                else
                {
                    // Any other command, such as EHLO or MAIL FROM, gets a plain success reply.
                    writer.WriteLine("250 OK");
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
