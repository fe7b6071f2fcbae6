/*
 * Creates one server per test class that uses this fixture and provides a DataLib connected to it.
 * The server is stopped when xUnit disposes the fixture.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Bralerio.Shared.DataAccess;
using Stubs.SqlServer;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.Tests
{
    // The SQL Server stand-in, in-process on a free loopback port with sql/schema.sql, and a DataLib pointed at it.
    public class StandInFixture : IDisposable
    {
        private readonly TdsServer server = new TdsServer(Path.Combine(AppContext.BaseDirectory, "schema.sql"), 0);

        public StandInFixture()
        {
            // The server field is assigned before this body runs, so its Port is known when the
            // connection string is built.
            this.DataLib = new DataLib("Data Source=127.0.0.1," + this.server.Port + ";Initial Catalog=BackEnd;User ID=sa;Password=stand-in");
        }

        public DataLib DataLib { get; private set; }

        public static object[] Column(DataTable table, string columnName)
        {
            // Returns the column's values in row order, so a whole listing can be compared in one
            // Assert.Equal.
            return table.Rows.Cast<DataRow>().Select(row => row[columnName]).ToArray();
        }

        public void Dispose()
        {
            this.server.Stop();
        }
    }
}
