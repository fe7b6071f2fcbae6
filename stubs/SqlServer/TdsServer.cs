// Stand-in for SQL Server for this library's runs and tests, not part of the product.
// Speaks just enough TDS 7.4, with no encryption, for System.Data.SqlClient: PRELOGIN, LOGIN7, SQL batch and RPC.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.SqlServer
{
    public class TdsServer
    {
        private const byte SqlBatch = 0x01;
        private const byte Rpc = 0x03;
        private const byte Login = 0x10;
        private const byte PreLogin = 0x12;
        private const int ExecuteSqlProcedureId = 10;

        private readonly SqlEngine engine = null;
        private readonly TcpListener listener = null;

        // Listens on 127.0.0.1 at the port (0 takes a free one), with the tables and procedures of the schema script.
        public TdsServer(string schemaPath, int port)
        {
            this.engine = new SqlEngine(schemaPath);
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.listener.Start();
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)this.listener.LocalEndpoint).Port; }
        }

        public void Stop()
        {
            this.listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = this.listener.AcceptTcpClient();
                    new Thread(() => this.Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream network = client.GetStream();
                    byte type = 0;
                    byte[] request = null;
                    while ((request = ReadMessage(network, out type)) != null)
                    {
                        TdsWriter reply = new TdsWriter();
                        if (type == PreLogin)
                        {
                            reply.PreLogin();
                        }
                        else if (type == Login)
                        {
                            // Any login succeeds, because the user, password and database in
                            // LOGIN7 go unread, where SQL Server checks them.
                            reply.LoginAck();
                        }
                        else if (type == SqlBatch || type == Rpc)
                        {
                            this.Execute(type == Rpc, request, reply);
                        }
                        else
                        {
                            // Other messages, attentions among them, get no reply; SQL Server
                            // answers an attention with a DONE that acknowledges it.
                            continue;
                        }
                        reply.Send(network);
                    }
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        private void Execute(bool isRpc, byte[] request, TdsWriter reply)
        {
            List<Field> parameters = new List<Field>();
            try
            {
                int start = BitConverter.ToInt32(request, 0);
                List<ResultSet> results = null;
                if (!isRpc)
                {
                    results = this.engine.RunBatch(Encoding.Unicode.GetString(request, start, request.Length - start));
                }
                else
                {
                    BinaryReader reader = new BinaryReader(new MemoryStream(request, start, request.Length - start));
                    int nameLength = reader.ReadUInt16();
                    int procedureId = nameLength == 0xFFFF ? reader.ReadUInt16() : 0;
                    // A procedure ID other than sp_executesql's becomes a name like #13 that is
                    // never found, so the call fails; SQL Server runs the matching system
                    // procedure.
                    string name = nameLength == 0xFFFF ? "#" + procedureId : Encoding.Unicode.GetString(reader.ReadBytes(2 * nameLength));
                    reader.ReadUInt16();
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        parameters.Add(ReadParameter(reader));
                    }
                    // The second argument of sp_executesql, the parameter declarations, is skipped
                    // unread; SQL Server checks the arguments against it.
                    results = procedureId == ExecuteSqlProcedureId
                        ? this.engine.RunStatement((string)parameters[0].Value, parameters.GetRange(2, parameters.Count - 2))
                        : this.engine.RunProcedure(name, parameters);
                }

                foreach (ResultSet result in results)
                {
                    reply.ResultSet(result, isRpc ? TdsWriter.DoneInProc : TdsWriter.Done);
                }
                if (isRpc)
                {
                    reply.ProcedureEnd(parameters);
                }
                else
                {
                    reply.WriteDone(TdsWriter.Done, 0, 0, 0);
                }
            }
            catch (Exception exception)
            {
                reply.Error(exception.Message, isRpc ? TdsWriter.DoneProc : TdsWriter.Done);
            }
        }

        // Name, status (0x01: output), TYPE_INFO and value of an RPC parameter: int, varchar or nvarchar.
        private static Field ReadParameter(BinaryReader reader)
        {
            Field field = new Field();
            field.Name = Encoding.Unicode.GetString(reader.ReadBytes(2 * reader.ReadByte()));
            field.IsOutput = (reader.ReadByte() & 0x01) != 0;
            field.Type = reader.ReadByte();
            if (field.Type == Field.IntN)
            {
                field.MaxLength = reader.ReadByte();
                byte[] value = reader.ReadBytes(reader.ReadByte());
                field.Value = value.Length == 0 ? null : value.Length == 1 ? value[0] : value.Length == 2 ? BitConverter.ToInt16(value) : value.Length == 4 ? BitConverter.ToInt32(value) : (object)BitConverter.ToInt64(value);
            }
            else if (field.Type == Field.VarChar || field.Type == Field.NVarChar)
            {
                field.MaxLength = reader.ReadUInt16();
                reader.ReadBytes(5);
                int length = reader.ReadUInt16();
                field.Value = length == 0xFFFF ? null : field.Encoding.GetString(reader.ReadBytes(length));
            }
            else
            {
                // Only int, varchar and nvarchar parameters are read; SQL Server also takes other
                // types, such as bit or datetime.
                throw new NotSupportedException("The stand-in takes no parameters of TDS type 0x" + field.Type.ToString("X2") + ".");
            }
            return field;
        }

        // A client message: its packets joined until the end-of-message bit; null when the client has gone.
        private static byte[] ReadMessage(Stream network, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (network.ReadAtLeast(header, header.Length, false) < header.Length)
                {
                    return null;
                }
                type = header[0];
                byte[] data = new byte[(header[2] << 8 | header[3]) - header.Length];
                network.ReadExactly(data);
                message.Write(data);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }
    }
}
