using System;
using System.Diagnostics;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Text;
using System.IO.Ports;
using NLog;

namespace WebSocketServerforCPU
{
    class Program
    {
        public class Message
        {
            public string Text { get; set; }
        }

        static byte[] receive_dataary = new byte[32768];
        /// <summary>
        /// Listening port. Main overwrites it from the INI key Port and falls back to the same 9090
        /// when the key is empty.
        /// </summary>
        public static int g_port=9090;
        /// <summary>
        /// Read from the INI key LogOffON. It is 0 when the key is empty.
        /// </summary>
        public static int g_logOffON = 0;
        /// <summary>
        /// Main replaces this with the INI key ServerIP, or with "localhost" when that key is
        /// empty, so the initial value only lasts until Main runs.
        /// </summary>
        public static string g_ip= "127.0.0.1";
        /// <summary>
        /// Taken from the INI key CardMachineType, 0 when empty. Main also copies it into
        /// PublicFun.g_cardReader before any card call is made.
        /// </summary>
        public static int g_cardReadertype= 0;
        /// <summary>
        /// Serial port name from the INI key COM, "COM1" when the key is empty.
        /// </summary>
        public static string g_COM = "COM1";
        /// <summary>
        /// Shared by all connection handlers, which run concurrently. Every readCard, recycleCard
        /// and writeCard call below holds this lock, so only one card operation at a time reaches
        /// RWCFunc.
        /// </summary>
        static readonly object g_cardLock = new object();

        private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();//实例化
        /// <summary>
        /// Builds the prefix used in console and log lines: the local time in the current culture's
        /// default format, in square brackets, followed by a space.
        /// </summary>
        private static string GetDatetime()
        {
            return "[" + System.DateTime.Now.ToString() + "] ";
        }

        public static async Task Main(string[] args)
        {
            Console.BackgroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Black;
            // Clearing after setting the colours repaints the whole console black on white.
            Console.Clear();

            Console.Title = "WMS Socket Server for CPU card driver";

            // The result includes this process, so more than one entry means another copy with the
            // same process name is already running. The three-second pause leaves the message
            // readable before this copy exits.
            Process[] app = Process.GetProcessesByName("WebSocketServerforCPU");
            if (app.Length > 1)
            {
                Console.WriteLine("Web Socket Service is already running");
                Thread.Sleep(3000);
                return;
            }
            string section = "Settings";
            // BaseDirectory ends with a directory separator, so plain concatenation gives a full
            // path to the INI file.
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "WebSocketServerforCPU.INI";
            INIFile ini = new INIFile(filePath);

            g_ip = ini.Read(section,"ServerIP");
            if (string.IsNullOrEmpty(g_ip) )
            {
                g_ip = "localhost";
            }
            var str_Port = ini.Read(section, "Port");
            // int.Parse throws on a non-numeric value. These reads run before the try block, so a
            // bad Port, LogOffON or CardMachineType value ends Main with that exception.
            g_port = string.IsNullOrEmpty(str_Port)?9090: int.Parse(str_Port);
            var str_logOffOn = ini.Read(section, "LogOffON");
            g_logOffON = string.IsNullOrEmpty(str_logOffOn) ?0: int.Parse(str_logOffOn);

            var str_cardReadertype = ini.Read(section, "CardMachineType");
            g_cardReadertype = string.IsNullOrEmpty(str_cardReadertype) ? 0 : int.Parse(str_cardReadertype);
            PublicFun.g_cardReader = g_cardReadertype;

            g_COM = ini.Read(section, "COM");
            if (string.IsNullOrEmpty(g_COM))
            {
                g_COM = "COM1";
            }

            // The layout is loaded before the listener starts, so it is in place before any
            // request can be handled.
            CardStructs.LoadCardLayout(AppDomain.CurrentDomain.BaseDirectory + "CardLayout.csv");

            HttpListener listener = new HttpListener();
            try
            {
                listener.Prefixes.Add("http://" + g_ip + ":" + g_port + "/ws/");
                listener.Start();
                Console.WriteLine($"WebSocket server is listening on ws://" + g_ip + ":" + g_port + "/ws/");
                Logger.Info(GetDatetime() + ":WebSocket server is listening on ws://" + g_ip + ":" + g_port + "/ws/");
            }
            catch (Exception ex)
            {
                Console.WriteLine( ex.Message);
                Logger.Info(GetDatetime() + ":WebSocket server Start failed, Reason description:" + ex.Message);
                Thread.Sleep(3000);
                return;
            }
             
            // Endless accept loop. Each incoming request is either upgraded to a WebSocket or
            // answered with 400.
            while (true)
            {
                var context = await listener.GetContextAsync();
                if (context.Request.IsWebSocketRequest)
                {
                    HttpListenerWebSocketContext wsContext;
                    try
                    {
                        // Accepts with no subprotocol. If the handshake throws, the client gets
                        // 400 and the loop waits for the next request.
                        wsContext = await context.AcceptWebSocketAsync(null);
                    }
                    catch (Exception)
                    {
                        context.Response.StatusCode = 400;
                        context.Response.Close();
                        continue;
                    }
                    var webSocket = wsContext.WebSocket;
                    Console.WriteLine("Client connected");
                    Logger.Info(GetDatetime() + ":Client connected");

                    // The handler's task is discarded, so the loop goes straight back to accepting
                    // while this client is served.
                    _ = HandleWebSocketConnection(webSocket);
                }
                else
                {
                    // Plain HTTP requests to the prefix are refused with 400.
                    context.Response.StatusCode = 400;
                    context.Response.Close();
                }
            }
        }

        /// <summary>
        /// Serves one client until its socket leaves the Open state. Each received frame is treated
        /// as one complete request, and any exception is caught inside the loop, so one bad request
        /// does not end the connection.
        /// </summary>
        private static async Task HandleWebSocketConnection(WebSocket webSocket)
        {
            // Reused for every receive. Only the first result.Count bytes are decoded each time.
            var buffer = new byte[4096];

            while (webSocket.State == WebSocketState.Open)
            {
                try
                {
                    var result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        // After CloseAsync the state is no longer Open, so the while condition
                        // ends the handler.
                        await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                        Console.WriteLine("Client disconnected");
                        Logger.Info(GetDatetime() + ":Client disconnected");
                    }
                    else
                    {
                        string jsonString = Encoding.UTF8.GetString(buffer, 0, result.Count);
                        Console.WriteLine("Received: " + jsonString);
                        
                        Logger.Info(GetDatetime() + ":Received: " + jsonString);

                        // This is a substring test on the raw text, not a key check. Text lacking
                        // either substring gets no reply and the loop waits for the next frame.
                        if (jsonString.Contains("S000")&& jsonString.Contains("S001"))
                        {
                            // A JSON array at the top level makes this cast throw. The catch below
                            // then reports the error to the client.
                            JObject jbt_base =(JObject)JsonConvert.DeserializeObject(jsonString);
                            string str_Optype = jbt_base["S000"].Value<string>();
                            // Any S000 other than "2" closes the socket with InvalidPayloadData
                            // and returns, ending this connection.
                            if (str_Optype != "2")
                            {
                                Logger.Info(GetDatetime() + "Operation type is not CPU Card meter!");
                                await webSocket.CloseAsync(WebSocketCloseStatus.InvalidPayloadData, "Operation type is not CPU Card meter!", CancellationToken.None);
                                return;
                            }
                           
                            string str_BsOptype = jbt_base["S001"].Value<string>();
                            // "1" gives 1. Text that is not a number, or is out of Int16 range,
                            // throws and is reported by the catch. Code 1 reads, 2 recycles, 3 to
                            // 8 write, and any other code gets no reply.
                            int int_Bstype = Convert.ToInt16(str_BsOptype);
                            string str_json = "";
                            string str_OPresult = "";
                            string str_OP = "";
                          
                            switch (int_Bstype)
                            {
                                case 1: //read card
                                    byte[] out_bytes = new byte[102400];
                                    int rt;
                                    lock (g_cardLock) rt = RWCFunc.readCard(out out_bytes);
                                    // The checks run in order, so any negative rt takes the first
                                    // branch whatever its value. A positive code not listed keeps
                                    // "E" with an empty result text.
                                    str_OP = "E";
                                    if (rt < 0)
                                    {
                                        str_OP = "S";
                                        str_OPresult = "Read card failed";
                                    }
                                    else if ( rt==errcode.errNewCard)
                                    {
                                        //新卡，需写卡
                                        str_OP = "S";
                                        str_OPresult = "It's a new card";
                                    }
                                    else if (rt == errcode.errNoInsertMeter)
                                    {
                                        str_OP = "S";
                                        str_OPresult = "Not insert into meter!";
                                    }
                                    else if (rt == 0)
                                    {
                                        str_OP = "S";
                                        str_OPresult = "Read meter successful!";
                                    }
                                    // Reply without card data, for example
                                    // {"S001":"1","S002":"S(Read card failed errCode is: -1)"} for
                                    // rt = -1.
                                    if (out_bytes == null)
                                    {
                                        StringWriter swrt = new StringWriter();
                                        JsonWriter jwrt = new JsonTextWriter(swrt);
                                        jwrt.WriteStartObject();
                                        jwrt.WritePropertyName("S001");
                                        jwrt.WriteValue("1");
                                        jwrt.WritePropertyName("S002");
                                        jwrt.WriteValue(str_OP+"(" + str_OPresult + " errCode is: " + rt.ToString() + ")");
                                        jwrt.WriteEndObject();
                                        jwrt.Flush();
                                        str_json = swrt.GetStringBuilder().ToString();
                                    }
                                    else
                                    {
                                        //修改返回json字符串
                                        string str_outJson = Encoding.Default.GetString(out_bytes);
                                        // The decoded output is split at "@". Only the part before
                                        // the first "@" is parsed as a JSON object.
                                        string[] str_allresult = str_outJson.Split(new string[] { "@" }, StringSplitOptions.None);
                                        JObject jbt_rd = (JObject)JsonConvert.DeserializeObject(str_allresult[0]);
                                        // S002 is added first and S001 after it, so S001 ends up
                                        // as the first property, followed by S002 and then the
                                        // card fields.
                                        jbt_rd.AddFirst(new JProperty("S002", str_OP + "(" + str_OPresult + " errcode is:" + rt.ToString() + ")") );
                                        jbt_rd.AddFirst(new JProperty("S001", "1"));
                                        //结果
                                        var str_firstjson = jbt_rd.ToString();
                                        // Everything from the first "@" onward, the "@" included,
                                        // is appended unchanged after the indented JSON. For
                                        // example, output "{\"A\":1}@X" becomes the JSON with
                                        // S001, S002 and A, followed by "@X".
                                        int id = str_outJson.IndexOf("@");
                                        if (id >= 0)
                                        {
                                            str_outJson = str_outJson.Remove(0, id);
                                            str_json = str_firstjson + str_outJson;
                                        }
                                        else if (id < 0)
                                        {
                                            str_json = str_firstjson;
                                        }
                                    }
                                    // Sent as a single UTF-8 text frame, with endOfMessage set to
                                    // true.
                                    var responseBuffer = Encoding.UTF8.GetBytes(str_json);
                                    await webSocket.SendAsync(new ArraySegment<byte>(responseBuffer), WebSocketMessageType.Text, true, CancellationToken.None);
                                    Console.WriteLine(GetDatetime() + "Send to client:" + str_json);
                                    Logger.Info(GetDatetime() + "Send to client:" + str_json);
                                    break;

                                case 2: //recycle card
                                    int rett;
                                    lock (g_cardLock) rett = RWCFunc.recycleCard(null);
                                    StringWriter rsw = new StringWriter();
                                    JsonWriter rjw = new JsonTextWriter(rsw);
                                    rjw.WriteStartObject();
                                    rjw.WritePropertyName("S001");
                                    rjw.WriteValue("2");
                                    rjw.WritePropertyName("S002");
                                    // Success gives {"S001":"2","S002":"S"}. Failure code 5 gives
                                    // {"S001":"2","S002":"E( errCode is: 5)"}.
                                    if (rett == 0)
                                    {
                                        rjw.WriteValue("S");
                                    }
                                    else
                                    {
                                        rjw.WriteValue("E( errCode is: " + rett.ToString() + ")");
                                    }
                                    rjw.WriteEndObject();
                                    rjw.Flush();
                                    str_json = rsw.GetStringBuilder().ToString();
                                    
                                    var  rbuffer = Encoding.UTF8.GetBytes(str_json);
                                    await webSocket.SendAsync(new ArraySegment<byte>(rbuffer), WebSocketMessageType.Text, true, CancellationToken.None);
                                    Console.WriteLine(GetDatetime() + "Send to client:" + str_json);
                                    Logger.Info(GetDatetime() + "Send to client:" + str_json);
                                    break;

                                // Codes 3 to 8 share one write path. The whole request text is
                                // passed to writeCard, encoded with Encoding.Default, so the card
                                // routine sees every field the client sent.
                                case 3:
                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                case 8:
                                    byte[] out_wbts = new byte[2048];
                                    str_OP = "E";
                                    int rtt;
                                    lock (g_cardLock) rtt = RWCFunc.writeCard(Encoding.Default.GetBytes(jsonString), out out_wbts);
                                    if (rtt == 0)
                                    {
                                        str_OP = "S";
                                        str_OPresult = "Write Card Success!";
                                    }
                                    else
                                    {
                                        //发送写卡失败
                                        str_OP = "E";
                                        string str_error = "";
                                        // Known write errors get readable text. Any other code is
                                        // reported by its number.
                                        switch (rtt)
                                        {
                                            case errcode.err_STSCPU_Cardtype_wrong:
                                                str_error = "Card type is wrong";
                                                break;
                                            case errcode.err_STSCPU_CustomerNO_wrong:
                                                str_error = "Customer number is wrong";
                                                break;
                                            case errcode.err_Card_full:
                                                str_error = "Card is full";
                                                break;
                                            case errcode.err_token_toomuch:
                                                str_error = "Token too much";
                                                break;
                                            default:
                                                str_error = "errcode is:" + rtt.ToString();
                                                break;
                                        }
                                        str_OPresult = "Write Card Failed! " + str_error;
                                        
                                        Console.WriteLine( GetDatetime()+" "+str_OPresult);
                                        //发送写卡失败
                                        byte[] wrbuffer = Encoding.UTF8.GetBytes(str_OPresult);
                                        // A failed write is answered with plain text, not JSON,
                                        // for example "Write Card Failed! Card is full". The break
                                        // leaves the operation switch, so the JSON reply below is
                                        // skipped.
                                        await webSocket.SendAsync(new ArraySegment<byte>(wrbuffer), WebSocketMessageType.Text, true, CancellationToken.None);
                                        Console.WriteLine(GetDatetime() + "Send to client:" + str_OPresult);
                                        Logger.Info(GetDatetime() + "Send to client:" + str_OPresult);
                                        break;
                                    }
                                    //修改返回json字符串
                                    string str_wJson = Encoding.Default.GetString(out_wbts);
                                    JObject jbt_wd = (JObject)JsonConvert.DeserializeObject(str_wJson);
                                    jbt_wd.AddFirst(new JProperty("S002", str_OP + "(" + str_OPresult + ")"));
                                    // S001 echoes the request's own string, so "03" is returned as
                                    // "03" even though it was handled as 3.
                                    jbt_wd.AddFirst(new JProperty("S001", str_BsOptype));
                                    //结果
                                    str_json =jbt_wd.ToString();

                                    var writeBuffer = Encoding.UTF8.GetBytes(str_json);
                                    await webSocket.SendAsync(new ArraySegment<byte>(writeBuffer), WebSocketMessageType.Text, true, CancellationToken.None);
                                    Console.WriteLine(GetDatetime() + "Send to client:" + str_json);
                                    Logger.Info(GetDatetime() + "Send to client:" + str_json);
                                    break;
                                // Unknown codes get no reply, and the connection stays open for
                                // the next request.
                                default: break;
                            }
                        }
                    }
                }
                catch ( Exception ex)
                {
                    // Catches parse, conversion and card or send errors for the current request.
                    // If the socket is still open, the client gets "E(" plus the exception message
                    // plus ")" as plain text, and the while condition decides whether to keep
                    // reading.
                    Console.WriteLine("发生未知错误： " + ex.Message);
                    Logger.Info(GetDatetime() + ":发生未知错误： " + ex.Message);
                    if (webSocket.State == WebSocketState.Open)
                    {
                        await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes("E(" + ex.Message + ")")), WebSocketMessageType.Text, true, CancellationToken.None);
                    }
                }
            }
        }
    }
}
