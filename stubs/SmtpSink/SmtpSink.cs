// Stand-in for the mail server named in the admin e-mail settings: an SMTP sink on 127.0.0.1. It takes every
// message it is sent, relays nothing, accepts any login and keeps each message as a file mail-<n>.eml in a folder.
// Usage: SmtpSink <port> <folder>; tests create Sink(0, folder) in-process and read Port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmtpSink
{
    public class Sink : IDisposable
    {
        readonly TcpListener listener;
        readonly string folder;
        int count;

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public Sink(int port, string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            Sink sink = new Sink(int.Parse(args[0]), args[1]);
            Console.WriteLine("SMTP sink stand-in on 127.0.0.1:" + sink.Port + ", messages kept in " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => { try { Serve(client); } catch (IOException) { } }) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }     // Dispose stopped the listener
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 127.0.0.1 SMTP sink");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    if (verb == "QUIT") { writer.WriteLine("221 Bye"); break; }
                    // Commands are taken in any order, so DATA is accepted even with no MAIL or
                    // RCPT before it, which a server following RFC 5321 rejects with 503.
                    if (verb == "DATA")
                    {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        StringBuilder message = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                        string file = Path.Combine(folder, "mail-" + Interlocked.Increment(ref count) + ".eml");
                        File.WriteAllText(file + ".part", message.ToString());
                        File.Move(file + ".part", file);
                        writer.WriteLine("250 Kept as " + Path.GetFileName(file));
                    }
                    else if (line.ToUpperInvariant() == "AUTH LOGIN")
                    {
                        writer.WriteLine("334 VXNlcm5hbWU6");
                        reader.ReadLine();
                        writer.WriteLine("334 UGFzc3dvcmQ6");
                        reader.ReadLine();
                        writer.WriteLine("235 Accepted");
                    }
                    else if (verb == "AUTH")
                        writer.WriteLine("235 Accepted");
                    else if (verb == "EHLO")
                        writer.WriteLine("250 127.0.0.1");
                    else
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
