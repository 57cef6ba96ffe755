using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Ixnerix.BusinessLogic.UrbanAirship;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixnerix.BusinessLogic.Tests
{
    /// <summary>
    /// UrbanAirshipManager posts each push as JSON to the URL of appSettings["UrbanAirshipPushUrl"].
    /// </summary>
    public class PushTests
    {
        [Fact]
        public void MessageIsPostedToTheUserAsNamedUser()
        {
            // Port 0 makes the OS pick a free port. The socket is stopped again so that
            // HttpListener can take that port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            string url = "http://127.0.0.1:" + port + "/api/push/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                TestConfig.Load();
                TestConfig.Set("UrbanAirshipPushUrl", url);
                // The server side runs on another thread because PushMessageToUser waits for the
                // response. It answers 202.
                Task<string> received = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = 202;
                    context.Response.Close();
                    return context.Request.HttpMethod + " " + context.Request.ContentType + "\n" + body;
                });

                Assert.True(new UrbanAirshipManager().PushMessageToUser("user-1", "Du har blivit bokad måndag 4 mars."));

                // At most two parts, so newlines inside the JSON body stay in request[1].
                string[] request = received.Result.Split(new[] { '\n' }, 2);
                Assert.Equal("POST application/json", request[0]);
                var push = JObject.Parse(request[1]);
                Assert.Equal("user-1", (string)push["audience"]["named_user"]);
                Assert.Equal("Du har blivit bokad måndag 4 mars.", (string)push["notification"]["alert"]);
                Assert.Equal("all", (string)push["device_types"]);

                // Without the setting nothing is sent.
                TestConfig.Set("UrbanAirshipPushUrl", null);
                Assert.False(new UrbanAirshipManager().PushMessageToUser("user-1", "Hej"));
            }
            finally
            {
                // Cleared in finally so that a later test in the same process does not post to
                // this closed listener.
                TestConfig.Set("UrbanAirshipPushUrl", null);
                listener.Close();
            }
        }
    }
}
