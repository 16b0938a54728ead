// Stands in for the game's log server: receives what LogReport (002_Logging) sends over TCP
// and prints each message. Packet: 4-byte little-endian message length, 4-byte little-endian
// type, then the message bytes (the length counts the message only).
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

class Program
{
    static readonly object s_out = new object();

    static async Task Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 10086;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Print("LogServer listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Serve(client));
        }
    }

    static async Task Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var header = new byte[8];
            try
            {
                while (await ReadFull(stream, header))
                {
                    int length = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(0, 4));
                    int type = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(4, 4));
                    if (length < 0 || length > 16 * 1024 * 1024)
                    {
                        Print("LogServer: bad packet length " + length + ", dropping client");
                        return;
                    }
                    var body = new byte[length];
                    if (!await ReadFull(stream, body))
                    {
                        return;
                    }
                    Print("[" + type + "] " + Encoding.UTF8.GetString(body));
                }
            }
            catch (Exception e)
            {
                Print("LogServer: client error: " + e.Message);
            }
        }
    }

    static async Task<bool> ReadFull(NetworkStream stream, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = await stream.ReadAsync(buffer, read, buffer.Length - read);
            if (n == 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }

    static void Print(string line)
    {
        lock (s_out)
        {
            Console.Out.WriteLine(line);
            Console.Out.Flush();
        }
    }
}
