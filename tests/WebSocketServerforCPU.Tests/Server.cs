/*
 * Copies every file of the test output folder into a fresh temp folder, writes an INI there with a
 * loopback address, a free port and the chosen reader type, then starts the program with
 * CPU_CARD_DIR set to Dir/card. The constructor waits for the listening line in the captured
 * output to learn the URL. Tests then shape the card folder, send one request per connection and
 * read back card files and the log. Dispose kills the process tree and deletes the folder. The
 * assembly attribute makes tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebSocketServerforCPU.Tests
{
    /// <summary>
    /// The built program, copied to a folder of its own and started as a user starts it,
    /// with the card stand-in's folder in CPU_CARD_DIR.
    /// </summary>
    public class Server : IDisposable
    {
        /// <summary>
        /// The Guid gives each instance its own folder, so instances never share files.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "wscpu-" + Guid.NewGuid().ToString("N"));
        public string CardDir => Path.Combine(Dir, "card");
        public string Url { get; private set; }
        public readonly List<string> Output = new List<string>();
        private readonly Process process;

        public Server(int cardMachineType = 0, bool shippedIni = false, string without = null)
        {
            Directory.CreateDirectory(Dir);
            foreach (string f in Directory.GetFiles(AppContext.BaseDirectory))
            {
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            }
            if (without != null)
            {
                // The file is deleted after copying, so the program runs without it; File.Delete
                // does not throw when the file is absent.
                File.Delete(Path.Combine(Dir, without));
            }
            // With shippedIni the INI copied from the output folder is kept as it is.
            if (!shippedIni)
            {
                File.WriteAllText(Path.Combine(Dir, "WebSocketServerforCPU.INI"),
                    "[Settings]\nServerIP=127.0.0.1\nPort=" + FreePort() + "\nLogOffON=0\nCardMachineType=" + cardMachineType + "\nCOM=COM1\n");
            }
            process = Start();
            // On failure the exception carries every output line collected so far.
            if (!WaitFor(process, "WebSocket server is listening on "))
            {
                throw new Exception("server did not start: " + string.Join("\n", Output));
            }
            Url = Output.Find(l => l.Contains("ws://")).Split("on ")[1].Trim();
        }

        public Process Start()
        {
            var psi = new ProcessStartInfo(Path.Combine(Dir, "WebSocketServerforCPU"))
            {
                WorkingDirectory = Dir,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // This folder does not exist until BlankCard runs, so a freshly started server finds
            // no card.
            psi.Environment["CPU_CARD_DIR"] = CardDir;
            Process p = Process.Start(psi);
            // Output lines arrive on another thread, so both the writes here and the reads in
            // WaitFor lock Output; null Data marks the end of the stream.
            p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (Output) Output.Add(e.Data); };
            p.BeginOutputReadLine();
            return p;
        }

        public bool WaitFor(Process p, string text, int seconds = 20)
        {
            // Polls every 100 ms, which makes 200 checks with the default 20 seconds.
            for (int i = 0; i < seconds * 10; i++)
            {
                lock (Output)
                {
                    if (Output.Exists(l => l.Contains(text))) return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        public string Log => File.ReadAllText(Path.Combine(Dir, "logs", "WebSocketServerforCPU.log"));

        /// <summary>Puts a blank card on the reader (a 256K card when big).</summary>
        public void BlankCard(bool big = false)
        {
            RemoveCard();
            Directory.CreateDirectory(CardDir);
            // An empty file named 0012 is what turns a blank card into the big card.
            if (big) File.WriteAllBytes(Path.Combine(CardDir, "0012"), new byte[0]);
        }

        public void RemoveCard()
        {
            if (Directory.Exists(CardDir)) Directory.Delete(CardDir, true);
        }

        public byte[] CardFile(string id) => File.ReadAllBytes(Path.Combine(CardDir, id));

        /// <summary>Writes bytes into a card file at an offset, as the meter does.</summary>
        public void MeterWrites(string id, int offset, byte[] data, int size)
        {
            string path = Path.Combine(CardDir, id);
            // A new file is zero-filled to size; an existing file keeps its length and size is
            // ignored, so offset plus data length must fit inside it.
            byte[] file = File.Exists(path) ? File.ReadAllBytes(path) : new byte[size];
            Array.Copy(data, 0, file, offset, data.Length);
            File.WriteAllBytes(path, file);
        }

        /// <summary>Sends one request on a new connection; the answer, or null when none comes.</summary>
        public string Send(string json, int seconds = 30)
        {
            using var ws = new ClientWebSocket();
            ws.ConnectAsync(new Uri(Url), CancellationToken.None).Wait();
            ws.SendAsync(Encoding.UTF8.GetBytes(json), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
            var buffer = new byte[1 << 20];
            int n = 0;
            // The time limit covers only receiving; a failure to connect or send is not caught and
            // throws.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(seconds));
            try
            {
                while (true)
                {
                    WebSocketReceiveResult r = ws.ReceiveAsync(new ArraySegment<byte>(buffer, n, buffer.Length - n), cts.Token).Result;
                    n += r.Count;
                    if (r.EndOfMessage) break;
                }
            }
            catch (AggregateException)
            {
                // A timeout or a dropped connection while receiving surfaces from .Result as an
                // AggregateException.
                return null;
            }
            finally
            {
                // Abort closes the socket without a close handshake, so each request uses a new
                // connection.
                ws.Abort();
            }
            return Encoding.UTF8.GetString(buffer, 0, n);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port; stopping the listener frees it for the
            // server to bind.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kill(true) also ends child processes; an InvalidOperationException is ignored so
            // that the folder is still deleted.
            try { process.Kill(true); process.WaitForExit(5000); } catch (InvalidOperationException) { }
            // Files still in use can make the delete fail; the folder is then left behind.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
