/*
 * Serves HTTP for the tests on a loopback port found by FreePort. The constructor starts an
 * HttpListener and a background task that takes one request at a time, reads its body as UTF-8,
 * appends a summary line to Requests under a lock, and writes the handler's status and text back.
 * Dispose closes the listener. The blocked GetContext then throws, IsListening is false, and the
 * loop ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SmartClient.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 at a free port: answers each request with the status and text the handler
    /// gives, and records "METHOD path content-type body".
    /// </summary>
    internal sealed class Listener : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public Listener(Func<HttpListenerRequest, string, Tuple<int, string>> handler)
        {
            Address = "http://127.0.0.1:" + FreePort();

            // HttpListener prefixes must end in a slash. The path is logged as AbsolutePath, so a
            // request to Address + "/cert" is recorded as "GET /cert" followed by the content type
            // and body.
            listener.Prefixes.Add(Address + "/");
            listener.Start();
            // The loop runs on a pool thread so the constructor returns once the listener has
            // started. Requests are served one after another, never in parallel.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        // GetContext blocks until a request arrives and throws once Close has run.
                        var context = listener.GetContext();
                        string body;
                        // The whole body is read before the handler runs, so the handler gets the
                        // same text that goes into Requests.
                        using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                            body = reader.ReadToEnd();
                        // Requests is also read by the test thread. Adds happen only under this
                        // lock.
                        lock (Requests)
                            Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.ContentType + " " + body);

                        // Item1 is the status code and Item2 the text, sent as UTF-8 with an exact
                        // Content-Length.
                        var answer = handler(context.Request, body);
                        var content = Encoding.UTF8.GetBytes(answer.Item2);
                        context.Response.StatusCode = answer.Item1;
                        context.Response.ContentLength64 = content.Length;
                        context.Response.OutputStream.Write(content, 0, content.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // Closed, or the client gave up waiting.
                    }
                }
            });
        }

        /// <summary>A port on 127.0.0.1 that nothing listens on now.</summary>
        public static int FreePort()
        {
            var portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            // Port 0 lets the system choose an unused port. The finder is stopped at once so the
            // number can be taken by the server.
            var port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
            portFinder.Stop();
            return port;
        }

        public string Address { get; }

        public List<string> Requests { get; } = new List<string>();

        public void Dispose()
        {
            listener.Close();
        }
    }
}
