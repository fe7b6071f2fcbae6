// Stand-in for SQL Server for this library's runs and tests, not part of the product.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Stubs.SqlServer
{
    // A stored procedure of sql/schema.sql: its parameters in order, which of them are OUTPUT, and its statements.
    internal class Procedure
    {
        internal readonly List<string> Parameters = new List<string>();
        internal readonly HashSet<string> Outputs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        internal readonly List<string> Statements = new List<string>();

        internal Procedure(string parameterList, string body)
        {
            foreach (string declaration in parameterList.Split(','))
            {
                string name = Regex.Match(declaration, @"@\w+").Value;
                if (name == "")
                {
                    continue;
                }
                this.Parameters.Add(name);
                if (Regex.IsMatch(declaration, @"\bOUT(PUT)?\b", RegexOptions.IgnoreCase))
                {
                    this.Outputs.Add(name);
                }
            }

            // statements end in ';', which may stand inside a '...' literal
            foreach (Match statement in Regex.Matches(body, @"(?:'(?:[^']|'')*'|[^;'])+"))
            {
                if (statement.Value.Trim() != "")
                {
                    this.Statements.Add(statement.Value.Trim());
                }
            }
        }
    }
}
