// Stand-in for the game's config server, which can't be had here: serves the files of a folder over
// HTTP on a loopback port. Requests reach it through http_proxy and carry the whole address; it serves
// by the address's path, whatever the host.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class ConfigServer
{
    // Arguments: the port (8080 when not given) and the folder (www beside the program).
    public static void Main(string[] args)
    {
        string folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "www");
        Console.WriteLine("serving " + folder + " on 127.0.0.1:" + Start(folder, args.Length > 0 ? int.Parse(args[0]) : 8080));
        Thread.Sleep(Timeout.Infinite);
    }

    // Serves in the background and answers the port; port 0 takes a free one.
    public static int Start(string folder, int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                try { Serve(listener.AcceptTcpClient(), folder); }
                catch (IOException) { }
            }
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Serve(TcpClient client, string folder)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            // "GET http://host/p/x HTTP/1.1" through a proxy, "GET /p/x HTTP/1.1" straight.
            string path = request.Length > 1 ? new Uri(new Uri("http://localhost"), request[1]).AbsolutePath : "/";
            string file = Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/'));
            byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : null;
            string status = body != null ? "200 OK" : "404 Not Found";
            body ??= Encoding.ASCII.GetBytes(status);
            stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
            stream.Write(body);
        }
    }
}
