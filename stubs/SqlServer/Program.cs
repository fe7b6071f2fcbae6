// Stand-in for SQL Server for this library's runs and tests, not part of the product.
// dotnet run --project stubs/SqlServer -- [--port 1433] [--schema sql/schema.sql]
using System;
using System.Threading;

namespace Stubs.SqlServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = 1433;
            string schemaPath = "sql/schema.sql";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--schema")
                {
                    schemaPath = args[i + 1];
                }
            }

            TdsServer server = new TdsServer(schemaPath, port);
            Console.WriteLine("Listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
