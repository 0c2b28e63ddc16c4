/*
 * Tests WebFetch.GetExternalIPInfo and GetLatAndLong against a local HttpListener that Serve
 * starts for each test, checking split success bodies and a 404 reply.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace TskMan
{
    public class WebFetchTests
    {
        // Answers one request on a free loopback port with the given status and body.
        static string Serve(int status, string body)
        {
            // Port 0 makes the system choose a free port, and the probe is stopped so HttpListener
            // can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // The reply runs on a background task so Serve can return the URL before the caller
            // sends its request.
            Task.Run(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                byte[] data = Encoding.UTF8.GetBytes(body);
                ctx.Response.StatusCode = status;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
                listener.Stop();
            });
            return url;
        }

        [Fact]
        public void ExternalIPInfoSplitsAsciiFields()
        {
            // The UTF-8 ü arrives as two question marks, and the trailing semicolon yields an
            // empty final field.
            Assert.Equal(new[] { "203.0.113.7", "Z??rich", "CH", "" },
                WebFetch.GetExternalIPInfo(Serve(200, "203.0.113.7;Zürich;CH;")));
        }

        [Fact]
        public void ExternalIPInfoFailureGivesDisconnected()
        {
            Assert.Equal(new[] { "isDisconnected", "" }, WebFetch.GetExternalIPInfo(Serve(404, "")));
        }

        [Fact]
        public void LatAndLongSplitsOnComma()
        {
            Assert.Equal(new[] { "12.5", "-3.2" }, WebFetch.GetLatAndLong(Serve(200, "12.5,-3.2")));
        }

        [Fact]
        public void LatAndLongFailureReachesCaller()
        {
            // Unlike GetExternalIPInfo, a 404 here is expected to throw rather than return a
            // marker.
            Assert.Throws<WebException>(() => WebFetch.GetLatAndLong(Serve(404, "")));
        }
    }
}
