/*
 * Stands in for the report server. It picks a free loopback port, listens on it with HttpListener,
 * and points HttpClient.DefaultProxy at it so that clients using the default proxy post here. A
 * background loop records each request into Requests and answers with the current StatusCode and
 * Reply, which tests may change between calls. As an xUnit class fixture, one instance serves
 * every test in a class.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace TinyDataCollection.Core.Tests
{
    /// <summary>
    /// A local listener that HttpClient reaches as its proxy, standing in for the report endpoint.
    /// </summary>
    public sealed class ReportEndpoint : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public ReportEndpoint()
        {
            // Binding to port 0 lets the OS choose a free port; the probe is stopped right away so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();

            // A prefix on 127.0.0.1 would not match the proxied Host report.example.
            _listener.Prefixes.Add($"http://*:{port}/");
            _listener.Start();
            // With the proxy set, a client sends to this listener whatever host the URL names, so
            // the report host never has to be reached.
            HttpClient.DefaultProxy = new WebProxy($"http://127.0.0.1:{port}");
            // The serve loop runs unawaited on the thread pool; its pending GetContextAsync fails
            // once Dispose closes the listener, which ends it.
            Task.Run(ServeAsync);
        }

        /// <summary>
        /// Each request received: its URL, X-Data-Id header and body.
        /// </summary>
        public BlockingCollection<(string Url, string DataId, string Body)> Requests { get; } =
            new BlockingCollection<(string, string, string)>();

        public int StatusCode { get; set; } = 200;

        public string Reply { get; set; } = "{\"code\":0,\"message\":\"ok\"}";

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                var context = await _listener.GetContextAsync();
                // The body is recorded before the reply is written, so Requests already holds it
                // when the client's await completes.
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    Requests.Add((context.Request.RawUrl, context.Request.Headers["X-Data-Id"],
                        await reader.ReadToEndAsync()));
                }

                // Reply and StatusCode are read per request, so a test's change applies to the
                // next request served.
                var reply = Encoding.UTF8.GetBytes(Reply);
                context.Response.StatusCode = StatusCode;
                await context.Response.OutputStream.WriteAsync(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
