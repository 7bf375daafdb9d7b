// Stand-in for SQL Server Express (instance SQLEXPRESS), which can't be had here: a small TDS server
// over SQLite. It answers the SQL Server Browser's instance lookup on UDP 1434 with its TCP port, takes
// PRELOGIN (no TLS) and LOGIN7 (the SSPI token is accepted as it is), and runs SQL batches and RPC
// sp_executesql calls on SQLite, the SQL and its @parameters unchanged, answering with rows, row counts
// or errors. Each request is run and read whole before it is answered, so that several connections can
// work at once on the one database. The database file is made from the schema script when it is missing.
// Use: mono SqlServer.exe <database file> <schema script> [tcp port, 1433 when not given]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    class Resultado
    {
        public string[] Columnas;
        public List<object[]> Filas = new List<object[]>();
        public int Afectadas;
    }

    static class Servidor
    {
        static readonly byte[] Intercalacion = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static SqliteConnection bd;

        static void Main(string[] args)
        {
            bool nueva = !File.Exists(args[0]);
            int puerto = args.Length > 2 ? int.Parse(args[2]) : 1433;
            bd = new SqliteConnection("Data Source=" + args[0]);
            bd.Open();
            if (nueva)
                using (var cmd = new SqliteCommand(File.ReadAllText(args[1]), bd))
                    cmd.ExecuteNonQuery();

            new Thread(() => Navegador(puerto)) { IsBackground = true }.Start();
            var escucha = new TcpListener(IPAddress.Loopback, puerto);
            escucha.Start();
            Console.WriteLine("SQLEXPRESS escuchando en 127.0.0.1:" + puerto);
            while (true)
            {
                TcpClient cliente = escucha.AcceptTcpClient();
                new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
            }
        }

        // SQL Server Browser: CLNT_UCAST_INST (0x04 + instance name) -> SVR_RESP with the TCP port.
        static void Navegador(int puerto)
        {
            var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1434));
            while (true)
            {
                var origen = new IPEndPoint(IPAddress.Any, 0);
                byte[] peticion = udp.Receive(ref origen);
                string instancia = Encoding.ASCII.GetString(peticion, 1, peticion.Length - 1).TrimEnd('\0');
                // Only a unicast lookup for SQLEXPRESS gets a reply; a lookup for any other
                // instance name, and any other Browser request such as the broadcast listing of
                // instances, is dropped without an answer, where the SQL Server Browser answers
                // those as well.
                if (peticion[0] != 0x04 || !instancia.Equals("SQLEXPRESS", StringComparison.OrdinalIgnoreCase))
                    continue;
                byte[] datos = Encoding.ASCII.GetBytes("ServerName;" + Dns.GetHostName() +
                    ";InstanceName;SQLEXPRESS;IsClustered;No;Version;15.0.2000.5;tcp;" + puerto + ";;");
                var respuesta = new List<byte> { 0x05 };
                respuesta.AddRange(BitConverter.GetBytes((ushort)datos.Length));
                respuesta.AddRange(datos);
                udp.Send(respuesta.ToArray(), respuesta.Count, origen);
            }
        }

        static void Atender(TcpClient cliente)
        {
            int tamañoPaquete = 4096;
            using (cliente)
            using (NetworkStream red = cliente.GetStream())
            {
                try
                {
                    byte tipo;
                    byte[] mensaje;
                    while ((mensaje = LeerMensaje(red, out tipo)) != null)
                    {
                        var respuesta = new Escritor();
                        switch (tipo)
                        {
                            case 0x12:
                                Prelogin(respuesta);
                                break;
                            case 0x10:
                                tamañoPaquete = Login(new Lector(mensaje), respuesta);
                                break;
                            case 0x01:
                                Lote(new Lector(mensaje), respuesta);
                                break;
                            case 0x03:
                                Rpc(new Lector(mensaje), respuesta);
                                break;
                            case 0x06:
                                respuesta.Done(0xFD, 0x20, 0);
                                break;
                            default:
                                respuesta.Error("Tipo de paquete TDS no admitido: " + tipo);
                                respuesta.Done(0xFD, 0x02, 0);
                                break;
                        }
                        EnviarMensaje(red, respuesta.Datos(), tamañoPaquete);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        static byte[] LeerMensaje(Stream red, out byte tipo)
        {
            var mensaje = new MemoryStream();
            byte estado;
            tipo = 0;
            do
            {
                byte[] cabecera = LeerExacto(red, 8);
                if (cabecera == null)
                    return null;
                tipo = cabecera[0];
                estado = cabecera[1];
                int longitud = (cabecera[2] << 8) | cabecera[3];
                byte[] carga = LeerExacto(red, longitud - 8);
                if (carga == null)
                    return null;
                mensaje.Write(carga, 0, carga.Length);
            } while ((estado & 0x01) == 0);
            return mensaje.ToArray();
        }

        static byte[] LeerExacto(Stream red, int n)
        {
            var datos = new byte[n];
            for (int leidos = 0; leidos < n; )
            {
                int r = red.Read(datos, leidos, n - leidos);
                if (r == 0)
                    return null;
                leidos += r;
            }
            return datos;
        }

        static void EnviarMensaje(Stream red, byte[] datos, int tamañoPaquete)
        {
            int carga = tamañoPaquete - 8, id = 1, posicion = 0;
            do
            {
                int n = Math.Min(carga, datos.Length - posicion);
                bool ultimo = posicion + n == datos.Length;
                var paquete = new byte[n + 8];
                paquete[0] = 0x04;
                paquete[1] = (byte)(ultimo ? 0x01 : 0x00);
                paquete[2] = (byte)((n + 8) >> 8);
                paquete[3] = (byte)(n + 8);
                paquete[6] = (byte)id++;
                Buffer.BlockCopy(datos, posicion, paquete, 8, n);
                red.Write(paquete, 0, paquete.Length);
                posicion += n;
            } while (posicion < datos.Length);
        }

        // PRELOGIN answer: VERSION, ENCRYPTION = NOT_SUP, INSTOPT = 0 (the instance asked for), THREADID, MARS = off.
        static void Prelogin(Escritor respuesta)
        {
            byte[][] opciones = { new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }, new byte[] { 0x02 },
                new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
            int desplazamiento = opciones.Length * 5 + 1;
            for (int i = 0; i < opciones.Length; i++)
            {
                respuesta.Byte((byte)i);
                respuesta.Byte((byte)(desplazamiento >> 8));
                respuesta.Byte((byte)desplazamiento);
                respuesta.Byte(0);
                respuesta.Byte((byte)opciones[i].Length);
                desplazamiento += opciones[i].Length;
            }
            respuesta.Byte(0xFF);
            foreach (byte[] opcion in opciones)
                respuesta.Bytes(opcion);
        }

        // LOGIN7 -> ENVCHANGE (database, collation, packet size), LOGINACK, DONE.
        static int Login(Lector login, Escritor respuesta)
        {
            login.Posicion = 8;
            int tamañoPaquete = login.Int32();
            login.Posicion = 68;
            int inicioBase = login.UInt16(), largoBase = login.UInt16();
            login.Posicion = inicioBase;
            string baseDatos = login.Texto(largoBase);

            // Whatever database the login names is accepted and sent back as the new database,
            // with master as the old one, yet every query still runs on the one SQLite file; SQL
            // Server instead fails the login when the named database does not exist.
            respuesta.EnvChange(1, Escritor.BVarChar(baseDatos), Escritor.BVarChar("master"));
            respuesta.EnvChange(7, new byte[] { 5 }.Concat(Intercalacion).ToArray(), new byte[] { 0 });
            respuesta.EnvChange(4, Escritor.BVarChar(tamañoPaquete.ToString()), Escritor.BVarChar("4096"));
            var ack = new Escritor();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.Bytes(Escritor.BVarChar("Microsoft SQL Server"));
            ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            respuesta.Token(0xAD, ack.Datos());
            respuesta.Done(0xFD, 0x00, 0);
            return tamañoPaquete;
        }

        static void SaltarCabeceras(Lector lector)
        {
            int total = lector.Int32();
            lector.Posicion += total - 4;
        }

        static void Lote(Lector lote, Escritor respuesta)
        {
            SaltarCabeceras(lote);
            string sql = lote.Texto((lote.Longitud - lote.Posicion) / 2);
            Responder(sql, new Dictionary<string, object>(), respuesta, 0xFD);
            respuesta.Done(0xFD, 0x00, 0);
        }

        // RPC: sp_executesql (@stmt, @params, then the values of the parameters).
        static void Rpc(Lector rpc, Escritor respuesta)
        {
            SaltarCabeceras(rpc);
            int largoNombre = rpc.UInt16();
            bool ejecutarSql = largoNombre == 0xFFFF ? rpc.UInt16() == 10
                : rpc.Texto(largoNombre).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
            rpc.UInt16();
            try
            {
                if (!ejecutarSql)
                    throw new NotSupportedException("Solo se admite el procedimiento sp_executesql.");
                var valores = new List<KeyValuePair<string, object>>();
                while (rpc.Posicion < rpc.Longitud)
                {
                    string nombre = rpc.Texto(rpc.Byte());
                    rpc.Byte();
                    valores.Add(new KeyValuePair<string, object>(nombre, rpc.Valor()));
                }
                var parametros = valores.Skip(2).ToDictionary(v => v.Key, v => v.Value);
                Responder((string)valores[0].Value, parametros, respuesta, 0xFF);
            }
            catch (NotSupportedException ex)
            {
                respuesta.Error(ex.Message);
            }
            respuesta.Byte(0x79);
            respuesta.Bytes(BitConverter.GetBytes(0));
            respuesta.Done(0xFE, 0x00, 0);
        }

        // Runs the SQL on SQLite and writes each result (COLMETADATA, ROW..., DONE with its row count)
        // or the error; doneToken is DONE for a batch, DONEINPROC inside a procedure.
        static void Responder(string sql, Dictionary<string, object> parametros, Escritor respuesta, byte doneToken)
        {
            var resultados = new List<Resultado>();
            try
            {
                lock (bd)
                    using (var cmd = new SqliteCommand(sql, bd))
                    {
                        foreach (var p in parametros)
                            cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                        using (SqliteDataReader lector = cmd.ExecuteReader())
                        {
                            do
                            {
                                var resultado = new Resultado();
                                if (lector.FieldCount > 0)
                                {
                                    resultado.Columnas = Enumerable.Range(0, lector.FieldCount).Select(lector.GetName).ToArray();
                                    while (lector.Read())
                                    {
                                        var fila = new object[lector.FieldCount];
                                        lector.GetValues(fila);
                                        resultado.Filas.Add(fila);
                                    }
                                }
                                resultados.Add(resultado);
                            } while (lector.NextResult());
                            // When no statement in the batch returned columns, the whole batch is
                            // answered with a single DONE carrying the reader's RecordsAffected,
                            // where SQL Server sends one DONE for each statement.
                            if (resultados.All(r => r.Columnas == null))
                                resultados = new List<Resultado> { new Resultado { Afectadas = lector.RecordsAffected } };
                        }
                    }
            }
            catch (SqliteException ex)
            {
                // An SQLite error throws away every result already read from the same request and
                // answers only the error, while SQL Server would already have sent the results of
                // the statements that ran before it.
                respuesta.Error(ex.Message);
                respuesta.Done(doneToken, 0x02, 0);
                return;
            }
            foreach (Resultado resultado in resultados)
            {
                if (resultado.Columnas == null)
                {
                    respuesta.Done(doneToken, 0x10, resultado.Afectadas);
                    continue;
                }
                // Column types come from the values read, not from the declared types SQL Server
                // would report: whole numbers go out as 8-byte INTN, other numbers as 8-byte FLTN,
                // anything else as NVARCHAR(MAX). A column holding 1 and 2.5 becomes FLTN, a
                // decimal column comes back as a float, and a column with no rows or only NULLs is
                // NVARCHAR(MAX).
                byte[] tipos = resultado.Columnas.Select((c, i) => TipoColumna(resultado.Filas.Select(f => f[i]))).ToArray();
                respuesta.ColMetadata(resultado.Columnas, tipos, Intercalacion);
                foreach (object[] fila in resultado.Filas)
                    respuesta.Fila(fila, tipos);
                respuesta.Done(doneToken, 0x10, resultado.Filas.Count, 0xC1);
            }
        }

        // INTN when every value is a whole number, FLTN when every value is a number, else NVARCHAR(MAX).
        static byte TipoColumna(IEnumerable<object> valores)
        {
            var presentes = valores.Where(v => v != null && !(v is DBNull)).ToList();
            if (presentes.Count > 0 && presentes.All(v => v is long || v is int || v is short || v is byte))
                return 0x26;
            if (presentes.Count > 0 && presentes.All(v => v is long || v is int || v is double || v is float || v is decimal))
                return 0x6D;
            return 0xE7;
        }
    }

    class Lector
    {
        readonly byte[] datos;
        public int Posicion;

        public Lector(byte[] datos)
        {
            this.datos = datos;
        }

        public int Longitud
        {
            get { return datos.Length; }
        }

        public byte Byte()
        {
            return datos[Posicion++];
        }

        public int UInt16()
        {
            int v = BitConverter.ToUInt16(datos, Posicion);
            Posicion += 2;
            return v;
        }

        public int Int32()
        {
            int v = BitConverter.ToInt32(datos, Posicion);
            Posicion += 4;
            return v;
        }

        public string Texto(int caracteres)
        {
            string v = Encoding.Unicode.GetString(datos, Posicion, caracteres * 2);
            Posicion += caracteres * 2;
            return v;
        }

        // The value of an RPC parameter, by its TYPE_INFO: NVARCHAR (also MAX) or INTN.
        public object Valor()
        {
            byte tipo = Byte();
            if (tipo == 0x26)
            {
                Byte();
                int largo = Byte();
                long v = largo == 0 ? 0 : largo == 1 ? datos[Posicion] : largo == 2 ? BitConverter.ToInt16(datos, Posicion)
                    : largo == 4 ? BitConverter.ToInt32(datos, Posicion) : BitConverter.ToInt64(datos, Posicion);
                Posicion += largo;
                return largo == 0 ? null : (object)v;
            }
            if (tipo != 0xE7)
                throw new NotSupportedException("Tipo de parámetro no admitido: 0x" + tipo.ToString("X2"));
            int maximo = UInt16();
            Posicion += 5;
            if (maximo != 0xFFFF)
            {
                int largo = UInt16();
                return largo == 0xFFFF ? null : Texto(largo / 2);
            }
            long total = BitConverter.ToInt64(datos, Posicion);
            Posicion += 8;
            if (total == -1)
                return null;
            var texto = new StringBuilder();
            for (int trozo = Int32(); trozo > 0; trozo = Int32())
                texto.Append(Texto(trozo / 2));
            return texto.ToString();
        }
    }

    class Escritor
    {
        readonly MemoryStream datos = new MemoryStream();

        public byte[] Datos()
        {
            return datos.ToArray();
        }

        public void Byte(byte b)
        {
            datos.WriteByte(b);
        }

        public void Bytes(byte[] b)
        {
            datos.Write(b, 0, b.Length);
        }

        public static byte[] BVarChar(string texto)
        {
            return new[] { (byte)texto.Length }.Concat(Encoding.Unicode.GetBytes(texto)).ToArray();
        }

        public void Token(byte token, byte[] cuerpo)
        {
            Byte(token);
            Bytes(BitConverter.GetBytes((ushort)cuerpo.Length));
            Bytes(cuerpo);
        }

        public void EnvChange(byte tipo, byte[] nuevo, byte[] anterior)
        {
            Token(0xE3, new[] { tipo }.Concat(nuevo).Concat(anterior).ToArray());
        }

        // curCmd 0xC1 (SELECT) marks a count of rows read; any other, a count of rows changed.
        public void Done(byte token, ushort estado, long filas, ushort curCmd = 0)
        {
            Byte(token);
            Bytes(BitConverter.GetBytes(estado));
            Bytes(BitConverter.GetBytes(curCmd));
            Bytes(BitConverter.GetBytes(filas));
        }

        public void Error(string mensaje)
        {
            var cuerpo = new Escritor();
            cuerpo.Bytes(BitConverter.GetBytes(50000));
            cuerpo.Byte(1);
            cuerpo.Byte(16);
            cuerpo.Bytes(BitConverter.GetBytes((ushort)mensaje.Length));
            cuerpo.Bytes(Encoding.Unicode.GetBytes(mensaje));
            cuerpo.Bytes(BVarChar("SQLEXPRESS"));
            cuerpo.Byte(0);
            cuerpo.Bytes(BitConverter.GetBytes(1));
            Token(0xAA, cuerpo.Datos());
        }

        public void ColMetadata(string[] columnas, byte[] tipos, byte[] intercalacion)
        {
            Byte(0x81);
            Bytes(BitConverter.GetBytes((ushort)columnas.Length));
            for (int i = 0; i < columnas.Length; i++)
            {
                Bytes(BitConverter.GetBytes(0));
                Bytes(BitConverter.GetBytes((ushort)0x0001));
                Byte(tipos[i]);
                if (tipos[i] == 0xE7)
                {
                    Bytes(BitConverter.GetBytes((ushort)0xFFFF));
                    Bytes(intercalacion);
                }
                else
                    Byte(8);
                Bytes(BVarChar(columnas[i]));
            }
        }

        public void Fila(object[] valores, byte[] tipos)
        {
            Byte(0xD1);
            for (int i = 0; i < valores.Length; i++)
            {
                object v = valores[i];
                bool nulo = v == null || v is DBNull;
                if (tipos[i] == 0xE7)
                {
                    if (nulo)
                    {
                        Bytes(BitConverter.GetBytes(-1L));
                        continue;
                    }
                    byte[] texto = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                    Bytes(BitConverter.GetBytes((long)texto.Length));
                    if (texto.Length > 0)
                    {
                        Bytes(BitConverter.GetBytes(texto.Length));
                        Bytes(texto);
                    }
                    Bytes(BitConverter.GetBytes(0));
                }
                else if (nulo)
                    Byte(0);
                else
                {
                    Byte(8);
                    Bytes(tipos[i] == 0x26 ? BitConverter.GetBytes(Convert.ToInt64(v)) : BitConverter.GetBytes(Convert.ToDouble(v)));
                }
            }
        }
    }
}
