// Stands in for SQL Server in the project's tests and runs: a TDS listener on 127.0.0.1 that
// rewrites the T-SQL it receives into MariaDB's dialect and answers with what MariaDB returns.
// Usage: SqlServer --port 1433 --mysql "Server=127.0.0.1;Port=3306;User ID=root;Database=Ixnelia" [--init schema.sql]
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using MySqlConnector;
using SqlServerStandIn;

int port = 1433;
string mysql = null, init = null;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[i + 1]); break;
        case "--mysql": mysql = args[i + 1]; break;
        case "--init": init = args[i + 1]; break;
        default: Console.Error.WriteLine($"unknown option {args[i]}"); return 2;
    }
}
if (mysql == null) { Console.Error.WriteLine("usage: SqlServer --port N --mysql CONNECTION-STRING [--init FILE]"); return 2; }

using (var setup = new Session(null, mysql))
{
    setup.Open();
    var db = setup.Db;
    foreach (var fn in TSql.TypeFunctions.Split('\n'))
        new MySqlCommand(fn, db).ExecuteNonQuery();
    long tables = (long)new MySqlCommand("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE()", db).ExecuteScalar()!;
    if (init != null && tables == 0)
    {
        foreach (var batch in Regex.Split(File.ReadAllText(init), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            if (string.IsNullOrWhiteSpace(batch)) continue;
            if (setup.Batch(batch, null, false) is string error)
            {
                Console.Error.WriteLine($"init script {init}: {error}");
                return 1;
            }
        }
        Console.Error.WriteLine($"ran {init}");
    }
}

// Binds only the loopback address, so another host cannot reach it, as it could a SQL Server
// listening on TCP.
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.Error.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
while (true)
{
    var client = listener.AcceptTcpClient();
    client.NoDelay = true;
    new Thread(() => new Session(client, mysql).Run()) { IsBackground = true }.Start();
}
