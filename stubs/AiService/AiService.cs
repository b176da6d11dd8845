// Stand-in for the outside AI service that the suggestion dialogs (frmAISuggestionEffects/Causes) ask: a plain HTTP
// server on 127.0.0.1 with no model behind it. It takes the prompt POSTed as text and answers, as text, that it is
// a stand-in and which prompt it received. Usage: AiService <port>; tests create Service(0) in-process and read Url.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AiService
{
    public class Service : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        public Service(int port)
        {
            if (port == 0)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Answer) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            Service service = new Service(int.Parse(args[0]));
            Console.WriteLine("AI service stand-in (no model) at " + service.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        void Answer()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string prompt;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        prompt = reader.ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes("Stand-in AI service, no model: no suggestions. Prompt received (" + prompt.Length + " characters):\r\n" + prompt);
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    context.Response.ContentLength64 = answer.Length;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException) { }     // Dispose stopped the listener
            catch (ObjectDisposedException) { }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
