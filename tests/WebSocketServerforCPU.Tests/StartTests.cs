/*
 * Starts real server processes, one per test and disposed at its end. The tests check where the
 * server listens and that it logs the address. They also check that a bad handshake, an idle
 * client or a second instance does not stop it from serving requests.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace WebSocketServerforCPU.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_listens_where_the_ini_says_logs_it_and_answers_plain_http_with_400()
        {
            // With the shipped ini the address is fixed, so the test can check the exact URL, port
            // and log line.
            using var server = new Server(shippedIni: true);

            Assert.Equal("ws://127.0.0.1:9090/ws/", server.Url);
            using var http = new HttpClient();
            // A plain HTTP GET without a WebSocket upgrade on the ws path must be answered with
            // 400.
            Assert.Equal(HttpStatusCode.BadRequest, http.GetAsync("http://127.0.0.1:9090/ws/").Result.StatusCode);
            Assert.Contains(":WebSocket server is listening on ws://127.0.0.1:9090/ws/", server.Log);
        }

        [Fact]
        public void A_failed_handshake_and_a_client_that_stays_connected_do_not_keep_others_from_being_served()
        {
            using var server = new Server();
            server.BlankCard();
            string url = server.Url.Replace("ws://", "http://");
            using var http = new HttpClient();
            var upgrade = new HttpRequestMessage(HttpMethod.Get, url);
            upgrade.Headers.Add("Connection", "Upgrade");
            upgrade.Headers.Add("Upgrade", "websocket");
            // Version 12 is not the 13 that RFC 6455 requires, so the upgrade must be refused with
            // 400 while the server keeps running.
            upgrade.Headers.Add("Sec-WebSocket-Version", "12");
            Assert.Equal(HttpStatusCode.BadRequest, http.SendAsync(upgrade).Result.StatusCode);

            using var first = new ClientWebSocket();
            first.ConnectAsync(new Uri(server.Url), CancellationToken.None).Wait();
            // first stays connected without sending anything; the read on a second connection must
            // still finish within 20 seconds.
            var second = Task.Run(() => server.Send(Cards.Read));
            Assert.True(second.Wait(TimeSpan.FromSeconds(20)));
            // A read on the blank card set up at the start reports a new card.
            Assert.Contains("It's a new card", second.Result);
        }

        [Fact]
        public void A_second_copy_says_the_service_is_already_running_and_ends()
        {
            using var server = new Server();

            Process second = server.Start();

            Assert.True(second.WaitForExit(15000));
            Assert.True(server.WaitFor(second, "Web Socket Service is already running"));
            // The first instance must still answer after the second one has exited.
            Assert.NotNull(server.Send("{\"S000\":\"2\",\"S001\":\"1\"}"));
        }
    }
}
