/*
 * Serves HTTP on a free loopback port. A background loop takes each request, records its method,
 * path, headers and body in Received, asks the respond delegate for a status, body and headers by
 * path, and writes that answer. Dispose closes the listener, after which IsListening is false and
 * no further request is served.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace MelvoVan.Tests
{
    /// <summary>
    /// An HTTP peer on 127.0.0.1 for the tests: keeps each request it receives and answers with
    /// what the handler gives for its path (status, JSON body, extra headers as name, value pairs).
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();

        public readonly List<(string Method, string Path, WebHeaderCollection Headers, string Body)> Received = new();

        public string Url { get; }

        public TestServer(Func<string, (int Status, string Body, string[] Headers)> respond)
        {
            // Binding port 0 lets the system choose a free port; the probe is stopped so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // Locked because the loop runs on a pool thread while the test reads the list.
                    lock (Received)
                        Received.Add((context.Request.HttpMethod, context.Request.Url.AbsolutePath, (WebHeaderCollection)context.Request.Headers, body));
                    var (status, answer, headers) = respond(context.Request.Url.AbsolutePath);
                    context.Response.StatusCode = status;
                    // Headers come as a flat name, value list; a trailing unpaired name is
                    // skipped.
                    for (var i = 0; i + 1 < headers.Length; i += 2)
                        context.Response.AddHeader(headers[i], headers[i + 1]);
                    // Disposing the writer closes the output stream, which completes the response.
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                        writer.Write(answer);
                }
            });
        }

        public void Dispose() => _listener.Close();
    }
}
