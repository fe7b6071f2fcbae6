// Stand-in for SQL Server for this library's runs and tests, not part of the product.
// Runs the statements of sql/schema.sql on one in-memory SQLite database, under a lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Stubs.SqlServer
{
    internal class SqlEngine
    {
        private readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
        private readonly Dictionary<string, Procedure> procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        internal SqlEngine(string schemaPath)
        {
            this.connection.Open();
            foreach (string batch in Regex.Split(File.ReadAllText(schemaPath), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match create = Regex.Match(batch, @"CREATE\s+PROC(?:EDURE)?\s+(?:\w+\.)*(\w+)(.*?)\bAS\b(.*)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (create.Success)
                {
                    this.procedures[create.Groups[1].Value] = new Procedure(create.Groups[2].Value, create.Groups[3].Value);
                }
                else
                {
                    this.RunStatement(batch, new List<Field>());
                }
            }
        }

        // EXEC[UTE] <db>.<owner>.<proc> <args>: integers and '...' strings, in the procedure's parameter order.
        internal List<ResultSet> RunBatch(string text)
        {
            Match execute = Regex.Match(text, @"^\s*EXEC(?:UTE)?\s+([\w.\[\]]+)(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (!execute.Success)
            {
                throw new NotSupportedException("The stand-in runs only EXECUTE batches.");
            }
            Procedure procedure = this.Find(execute.Groups[1].Value);
            // Values are taken by position, and only integer and quoted literals count, so a NULL
            // is skipped and @id = 5 fills the next parameter; SQL Server takes NULL and binds
            // named arguments by name.
            MatchCollection values = Regex.Matches(execute.Groups[2].Value, @"'((?:[^']|'')*)'|-?\d+");
            if (values.Count > procedure.Parameters.Count)
            {
                throw new InvalidOperationException("Procedure " + execute.Groups[1].Value + " has too many arguments specified.");
            }
            List<Field> arguments = new List<Field>();
            for (int i = 0; i < values.Count; i++)
            {
                Group literal = values[i].Groups[1];
                arguments.Add(new Field { Name = procedure.Parameters[i], Value = literal.Success ? literal.Value.Replace("''", "'") : (object)int.Parse(values[i].Value) });
            }
            return this.RunProcedure(procedure, arguments);
        }

        // Runs a procedure with its arguments by name; sets the value of each OUTPUT argument.
        internal List<ResultSet> RunProcedure(string name, List<Field> arguments)
        {
            return this.RunProcedure(this.Find(name), arguments);
        }

        // A text command with parameters, as sp_executesql hands it on.
        internal List<ResultSet> RunStatement(string statement, List<Field> arguments)
        {
            Procedure procedure = new Procedure("", statement);
            arguments.ForEach(argument => procedure.Parameters.Add(argument.Name));
            return this.RunProcedure(procedure, arguments);
        }

        private List<ResultSet> RunProcedure(Procedure procedure, List<Field> arguments)
        {
            lock (this.connection)
            {
                Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (string parameter in procedure.Parameters)
                {
                    Field argument = arguments.Find(a => string.Equals(a.Name, parameter, StringComparison.OrdinalIgnoreCase));
                    // A parameter with no argument gets NULL, where SQL Server uses the
                    // parameter's default or fails when it has none.
                    values[parameter] = argument == null ? null : argument.Value;
                }

                List<ResultSet> results = new List<ResultSet>();
                foreach (string statement in procedure.Statements)
                {
                    Match set = Regex.Match(statement, @"^SET\s+(@\w+)\s*=(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    if (set.Success)
                    {
                        values[set.Groups[1].Value] = this.Run("SELECT " + set.Groups[2].Value, values).Rows[0][0];
                    }
                    else
                    {
                        results.Add(this.Run(statement, values));
                    }
                }

                foreach (Field argument in arguments)
                {
                    if (argument.IsOutput && procedure.Outputs.Contains(argument.Name))
                    {
                        argument.Value = values[argument.Name];
                    }
                }
                results.RemoveAll(result => result == null);
                return results;
            }
        }

        private Procedure Find(string name)
        {
            Procedure procedure = null;
            string qualifiedName = name.Trim();
            // Only the last part of the name is looked up, so any database or owner is ignored;
            // SQL Server resolves the procedure in the database and schema named.
            if (!this.procedures.TryGetValue(qualifiedName.Substring(qualifiedName.LastIndexOf('.') + 1).Trim('[', ']'), out procedure))
            {
                throw new InvalidOperationException("Could not find stored procedure '" + qualifiedName + "'.");
            }
            return procedure;
        }

        // One statement on SQLite: qualifiers dropped, T-SQL's identity read as SQLite's; its rows, if it has columns.
        private ResultSet Run(string sql, Dictionary<string, object> values)
        {
            sql = Regex.Replace(sql, @"\b(?:\w+\.){1,2}(?=[A-Za-z_])", "");
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);

            using (SqliteCommand command = this.connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (KeyValuePair<string, object> value in values)
                {
                    command.Parameters.AddWithValue(value.Key, value.Value ?? DBNull.Value);
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    if (reader.FieldCount == 0)
                    {
                        return null;
                    }
                    ResultSet result = new ResultSet();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // A column is reported as int when its SQLite type name contains INT and
                        // as varchar(8000) otherwise; SQL Server reports each column's own type.
                        bool isInteger = reader.GetDataTypeName(i).ToUpperInvariant().Contains("INT");
                        result.Columns.Add(new Field { Name = reader.GetName(i), Type = isInteger ? Field.IntN : Field.VarChar, MaxLength = isInteger ? 4 : 8000 });
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        result.Rows.Add(row);
                    }
                    return result;
                }
            }
        }
    }
}
