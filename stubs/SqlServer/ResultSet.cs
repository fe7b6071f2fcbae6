// Stand-in for SQL Server for this library's runs and tests, not part of the product.
using System.Collections.Generic;

namespace Stubs.SqlServer
{
    internal class ResultSet
    {
        internal readonly List<Field> Columns = new List<Field>();
        internal readonly List<object[]> Rows = new List<object[]>();
    }
}
