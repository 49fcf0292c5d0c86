// Plain stand-in of the game's server, on 127.0.0.1 only. Over HTTP it answers each request head
// with a response head of the same action id, ret 0 and the request's data; over TCP it answers
// each frame (4-byte big-endian data length, 4-byte big-endian action id, UTF-8 data) with a frame
// of the same action id and data. Run: GameServer HTTP_PORT TCP_PORT; tests start it in-process.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
    readonly HttpListener m_Http = new HttpListener();
    readonly TcpListener m_Tcp;
    readonly CancellationTokenSource m_Stop = new CancellationTokenSource();

    public GameServer(int httpPort, int tcpPort)
    {
        m_Http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
        m_Http.Start();
        m_Tcp = new TcpListener(IPAddress.Loopback, tcpPort);
        m_Tcp.Start();
        Task.Run(ServeHttp);
        Task.Run(ServeTcp);
    }

    async Task ServeHttp()
    {
        while (!m_Stop.IsCancellationRequested)
        {
            HttpListenerContext context;
            try { context = await m_Http.GetContextAsync(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            using JsonDocument head = JsonDocument.Parse(body);
            byte[] answer = JsonSerializer.SerializeToUtf8Bytes(new
            {
                msgId = head.RootElement.GetProperty("msgId").GetInt32(),
                actionId = head.RootElement.GetProperty("actionId").GetInt32(),
                data = head.RootElement.GetProperty("data").GetString(),
                ret = 0,
                errorMsg = "",
                sign = "",
            });
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }

    async Task ServeTcp()
    {
        while (!m_Stop.IsCancellationRequested)
        {
            TcpClient client;
            try { client = await m_Tcp.AcceptTcpClientAsync(m_Stop.Token); }
            catch (Exception) { return; }
            _ = Task.Run(() => Echo(client));
        }
    }

    async Task Echo(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            byte[] head = new byte[8];
            try
            {
                while (await Fill(stream, head))
                {
                    int length = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 0));
                    byte[] data = new byte[length];
                    if (!await Fill(stream, data)) return;
                    await stream.WriteAsync(head, 0, head.Length);
                    await stream.WriteAsync(data, 0, data.Length);
                }
            }
            catch (IOException) { }
        }
    }

    static async Task<bool> Fill(Stream stream, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = await stream.ReadAsync(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    public void Dispose()
    {
        m_Stop.Cancel();
        m_Http.Close();
        m_Tcp.Stop();
    }

    static void Main(string[] args)
    {
        int httpPort = args.Length > 0 ? int.Parse(args[0]) : 8080;
        int tcpPort = args.Length > 1 ? int.Parse(args[1]) : 8081;
        using var server = new GameServer(httpPort, tcpPort);
        Console.WriteLine("game server stand-in: http://127.0.0.1:" + httpPort + "/ and tcp 127.0.0.1:" + tcpPort + "; Ctrl+C stops it");
        var done = new ManualResetEventSlim();
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
        done.Wait();
    }
}
