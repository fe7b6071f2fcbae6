/*
 * Runs SQL Server queries and commands for one connection string, opening a new connection for
 * every call and disposing it before the call returns. GetDataTable fills a DataTable through a
 * SqlDataAdapter, which opens and closes the connection itself, while ExecuteNonQuery opens it
 * explicitly and returns the affected-row count. Both build their command in CreateCommand, and
 * both rethrow a SqlException unchanged.
 */
using System.Data;
using System.Data.SqlClient;

namespace Bralerio.Shared.DataAccess
{
    public class DataLib
    {
        private string connectionString = null;

        public DataLib(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public string DBInUse
        {
            // Parses the connection string on every read, and MasterValidate uses this catalog
            // name to qualify its table.
            get { return new SqlConnectionStringBuilder(this.connectionString).InitialCatalog; }
        }

        public DataTable GetDataTable(string sqlQuery)
        {
            return this.GetDataTable(sqlQuery, null);
        }

        public DataTable GetDataTable(string sqlQuery, IDbDataParameter[] dataParameters)
        {
            SqlConnection connection = null;
            SqlDataAdapter dataAdapter = null;
            DataTable dataTable = null;

            try
            {
                connection = new SqlConnection(this.connectionString);
                dataAdapter = new SqlDataAdapter(this.CreateCommand(connection, CommandType.Text, sqlQuery, dataParameters));
                dataTable = new DataTable();
                // Fill opens the closed connection and closes it again afterwards, so no Open call
                // is needed here.
                dataAdapter.Fill(dataTable);
            }
            catch (SqlException)
            {

                throw;
            }
            finally
            {
                // Either object may still be null when a constructor threw, hence the checks.
                if (dataAdapter != null)
                {
                    dataAdapter.Dispose();
                }
                if (connection != null)
                {
                    connection.Dispose();
                }
            }

            return dataTable;
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            return this.ExecuteNonQuery(commandType, commandText, null);
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText, IDbDataParameter[] dataParameters)
        {
            SqlConnection connection = null;

            try
            {
                connection = new SqlConnection(this.connectionString);
                connection.Open();
                // The finally block disposes the connection only after ExecuteNonQuery has
                // produced the count being returned.
                return this.CreateCommand(connection, commandType, commandText, dataParameters).ExecuteNonQuery();
            }
            catch (SqlException)
            {

                throw;
            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
        }

        private SqlCommand CreateCommand(SqlConnection connection, CommandType commandType, string commandText, IDbDataParameter[] dataParameters)
        {
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;

            // A null array gives a command without parameters.
            if (dataParameters != null)
            {
                command.Parameters.AddRange(dataParameters);
            }

            return command;
        }
    }
}
