// Stand-in for SQL Server for this library's runs and tests, not part of the product.
using System.Text;

namespace Stubs.SqlServer
{
    // A named, typed TDS value: an RPC parameter or a result column.
    internal class Field
    {
        internal const byte IntN = 0x26;
        internal const byte VarChar = 0xA7;
        internal const byte NVarChar = 0xE7;

        internal string Name;
        internal byte Type;
        internal int MaxLength;
        internal bool IsOutput;
        internal object Value;

        internal Encoding Encoding
        {
            get { return this.Type == NVarChar ? Encoding.Unicode : Encoding.Latin1; }
        }
    }
}
