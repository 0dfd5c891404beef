// Stand-in for the licence server, on loopback: every activation and deactivation request gets the
// refusal code that the scripts read as an invalid serial ("0000"); any other GET, as when it is
// the http_proxy of the reachability check, gets a plain page. It never accepts a serial.
// Run: dotnet run --project stubs/ActivationServer -- PORT
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class ActivationServer
{
    public const string Refusal = "0000";

    // The request lines received, for whoever started the server.
    public static readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

    public static TcpListener Start(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Answer(client));
            }
        });
        return listener;
    }

    static void Answer(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var request = reader.ReadLine() ?? "";
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            Requests.Enqueue(request);
            Console.WriteLine(request);
            var target = request.Split(' ').Length > 1 ? request.Split(' ')[1] : "";
            var body = target.Contains("ws_javaScript.php") || target.Contains("wsD_javaScript.php")
                ? Refusal : "<html><body>Licence server stand-in</body></html>";
            var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nConnection: close\r\n"
                + $"Content-Length: {body.Length}\r\n\r\n{body}");
            stream.Write(answer, 0, answer.Length);
        }
    }

    public static void Main(string[] args)
    {
        var port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        Start(port);
        Console.WriteLine($"Licence server stand-in on http://127.0.0.1:{port}/ (it refuses every serial)");
        Task.Delay(-1).Wait();
    }
}
