// Stand-in for the laboratory's SQL Server, used by tests and local runs: a small TDS server that
// answers the program's queries from a SQLite copy of the "Laboratory" database.
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace LaboratorySqlServer;

internal static class Program
{
    private static async Task<int> Main(string[] args)
    {
        if (args.Length != 2 || !int.TryParse(args[0], out int port) || port is < 1 or > 65535)
        {
            Console.Error.WriteLine("usage: dotnet LaboratorySqlServer.dll <port> <password>");
            return 2;
        }
        string password = args[1];

        // A fresh database at every start: the seed is split into batches on lines holding only
        // GO and each batch goes through the same path as a batch sent by a client.
        LabDatabase.Create();
        string seedPath = Path.Combine(AppContext.BaseDirectory, "laboratory.sql");
        using (var seedSession = new LabSession())
        {
            foreach (string batch in Regex.Split(File.ReadAllText(seedPath), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(batch)) seedSession.ExecuteBatch(batch, new Dictionary<string, object?>());
            }
        }

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");

        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(async () =>
            {
                using (client)
                {
                    client.NoDelay = true;
                    try
                    {
                        await new TdsSession(client.GetStream(), password).RunAsync();
                    }
                    catch (Exception ex) when (ex is IOException or SocketException or EndOfStreamException or ObjectDisposedException)
                    {
                        // The client went away; nothing to clean up beyond the session itself.
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine($"connection failed: {ex}");
                    }
                }
            });
        }
    }
}
