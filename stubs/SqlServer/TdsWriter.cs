// Stand-in for SQL Server for this library's runs and tests, not part of the product.
// Builds a TDS 7.4 reply from its tokens and sends it in packets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Stubs.SqlServer
{
    internal class TdsWriter
    {
        internal const byte Done = 0xFD;
        internal const byte DoneProc = 0xFE;
        internal const byte DoneInProc = 0xFF;

        // SQL_Latin1_General_CP1_CI_AS
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream stream = new MemoryStream();
        private readonly BinaryWriter writer = null;

        internal TdsWriter()
        {
            this.writer = new BinaryWriter(this.stream);
        }

        // Option table (VERSION, ENCRYPTION, INSTOPT, THREADID, MARS, terminator), then their data: encryption not supported.
        internal void PreLogin()
        {
            this.writer.Write(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2, 0, 0 });
        }

        // ENVCHANGE of the SQL collation (the client needs it for VarChar parameters), LOGINACK, DONE.
        internal void LoginAck()
        {
            this.writer.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
            this.writer.Write(Collation);
            this.writer.Write((byte)0);
            // LOGINACK always names a fixed program, where SQL Server names itself.
            this.Token(0xAD, () =>
            {
                this.writer.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                this.Text("Stand-in", false);
                this.writer.Write(new byte[] { 16, 0, 0, 0 });
            });
            this.WriteDone(Done, 0, 0, 0);
        }

        internal void ResultSet(ResultSet result, byte doneToken)
        {
            this.writer.Write((byte)0x81);
            this.writer.Write((ushort)result.Columns.Count);
            foreach (Field column in result.Columns)
            {
                this.writer.Write(0);
                this.writer.Write((ushort)0x0009);
                this.TypeInfo(column);
                this.Text(column.Name, false);
            }
            foreach (object[] row in result.Rows)
            {
                this.writer.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    this.Value(result.Columns[i], row[i]);
                }
            }
            this.WriteDone(doneToken, 0x11, 0xC1, result.Rows.Count);
        }

        // RETURNSTATUS, a RETURNVALUE for each output parameter, DONEPROC.
        internal void ProcedureEnd(List<Field> parameters)
        {
            this.writer.Write((byte)0x79);
            // The return status is always 0, where SQL Server sends the procedure's RETURN value.
            this.writer.Write(0);
            for (int i = 0; i < parameters.Count; i++)
            {
                if (parameters[i].IsOutput)
                {
                    this.writer.Write((byte)0xAC);
                    this.writer.Write((ushort)i);
                    this.Text(parameters[i].Name, false);
                    this.writer.Write((byte)1);
                    this.writer.Write(0);
                    this.writer.Write((ushort)0x0009);
                    this.TypeInfo(parameters[i]);
                    this.Value(parameters[i], parameters[i].Value);
                }
            }
            this.WriteDone(DoneProc, 0, 0, 0);
        }

        // DONE, DONEPROC or DONEINPROC; command 0xC1 is a SELECT.
        internal void WriteDone(byte token, ushort status, ushort command, long rowCount)
        {
            this.writer.Write(token);
            this.writer.Write(status);
            this.writer.Write(command);
            this.writer.Write(rowCount);
        }

        // What the reply holds so far gives way to an ERROR of class 16, then a DONE with the error bit.
        internal void Error(string message, byte doneToken)
        {
            // Tokens already written are dropped, and every failure carries the same error number
            // and state, where SQL Server reports each error's own.
            this.stream.SetLength(0);
            this.Token(0xAA, () =>
            {
                this.writer.Write(50000);
                this.writer.Write((byte)1);
                this.writer.Write((byte)16);
                this.Text(message, true);
                this.Text("Stand-in", false);
                this.Text("", false);
                this.writer.Write(0);
            });
            this.WriteDone(doneToken, 0x02, 0, 0);
        }

        internal void Send(Stream network)
        {
            byte[] payload = this.stream.ToArray();
            int offset = 0;
            byte packetId = 1;
            do
            {
                // Packets are cut at 4096 bytes including the header, 4088 of them payload,
                // whatever packet size the client asked for at login; SQL Server uses the agreed
                // size.
                int size = Math.Min(4088, payload.Length - offset);
                int status = offset + size == payload.Length ? 1 : 0;
                network.Write(new byte[] { 0x04, (byte)status, (byte)((size + 8) >> 8), (byte)(size + 8), 0, 52, packetId++, 0 });
                network.Write(payload, offset, size);
                offset += size;
            }
            while (offset < payload.Length);
        }

        private void Token(byte token, Action body)
        {
            this.writer.Write(token);
            long start = this.stream.Position;
            this.writer.Write((ushort)0);
            body();
            long end = this.stream.Position;
            this.stream.Position = start;
            this.writer.Write((ushort)(end - start - 2));
            this.stream.Position = end;
        }

        private void Text(string text, bool twoByteLength)
        {
            if (twoByteLength)
            {
                this.writer.Write((ushort)text.Length);
            }
            else
            {
                this.writer.Write((byte)text.Length);
            }
            this.writer.Write(Encoding.Unicode.GetBytes(text));
        }

        private void TypeInfo(Field field)
        {
            this.writer.Write(field.Type);
            if (field.Type == Field.IntN)
            {
                this.writer.Write((byte)field.MaxLength);
            }
            else
            {
                this.writer.Write((ushort)field.MaxLength);
                this.writer.Write(Collation);
            }
        }

        private void Value(Field field, object value)
        {
            bool isNull = value == null || value is DBNull;
            if (field.Type == Field.IntN)
            {
                this.writer.Write((byte)(isNull ? 0 : field.MaxLength));
                if (!isNull)
                {
                    this.writer.Write(BitConverter.GetBytes(Convert.ToInt64(value)), 0, field.MaxLength);
                }
            }
            else if (isNull)
            {
                this.writer.Write((ushort)0xFFFF);
            }
            else
            {
                byte[] bytes = field.Encoding.GetBytes(Convert.ToString(value));
                this.writer.Write((ushort)bytes.Length);
                this.writer.Write(bytes);
            }
        }
    }
}
