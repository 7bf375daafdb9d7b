// Uses the running site as a browser does: keeps the session cookie, posts forms back with their
// hidden fields, follows redirects. The site is at GC_URL and its SQLite database at GC_BD (sitio.sh).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GCAplicacionWeb.Tests
{
    /// <summary>
    /// Every instance owns one HttpClient with its own cookie container, so a session lasts as long
    /// as the instance and a new Navegador starts with no session. Pagina and Ruta describe the
    /// last response, and EnviarA reads its hidden fields from Pagina, so posting requires a prior
    /// Abrir or post.
    /// </summary>
    public sealed class Navegador
    {
        /// <summary>
        /// Name prefix of controls inside the master page's MainContent placeholder. Tests prepend
        /// it to control names when posting or raising events.
        /// </summary>
        public const string M = "ctl00$MainContent$";
        /// <summary>
        /// HttpClientHandler follows redirects by default, so Cargar sees the final page of a
        /// post-redirect chain.
        /// </summary>
        readonly HttpClient cliente = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            // Relative paths resolve against this base. With its trailing slash, "Default.aspx" is
            // appended to the base path rather than replacing its last segment.
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("GC_URL") ?? "http://127.0.0.1:8080/"),
            Timeout = TimeSpan.FromMinutes(2)
        };

        /// <summary>
        /// Body of the last response; empty until the first load.
        /// </summary>
        public string Pagina { get; private set; } = "";
        /// <summary>
        /// Unescaped path of the final request after redirects. For example, it reads
        /// "/MenuDiseñador.aspx" with the ñ decoded, so tests compare against plain literals.
        /// </summary>
        public string Ruta { get; private set; } = "";

        /// <summary>
        /// Loads Default.aspx first to get the page's hidden state fields, then posts the sign-in
        /// form. The returned instance sits wherever the site redirected: the role's menu on
        /// success, Default.aspx on failure.
        /// </summary>
        public static Navegador Entrar(string nombre, string contrasenya)
        {
            var navegador = new Navegador();
            navegador.Abrir("Default.aspx");
            navegador.Enviar(("TBAccesoNombre", nombre), ("TBAccesoPassword", contrasenya), ("BIniciarSesion", "Iniciar Sesión"));
            return navegador;
        }

        public void Abrir(string ruta)
        {
            Cargar(cliente.GetAsync(ruta).Result);
        }

        // Posts the current page back, to itself or (cross-page) to another page.
        public void Enviar(params (string Nombre, string Valor)[] campos)
        {
            // The leading slash is trimmed so the path stays relative to BaseAddress. Otherwise it
            // would resolve from the host root and drop any base path.
            EnviarA(Ruta.TrimStart('/'), campos);
        }

        public void EnviarA(string ruta, params (string Nombre, string Valor)[] campos)
        {
            // Collects hidden inputs only when their attributes appear in the order type, name,
            // id, value, and HTML-decodes their values. Visible inputs are not collected, so
            // callers pass them in campos. ToDictionary throws if two matched inputs share a name.
            var datos = Regex.Matches(Pagina, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // Caller fields overwrite same-named hidden fields or are added.
            foreach (var campo in campos)
                datos[campo.Nombre] = campo.Valor;
            Cargar(cliente.PostAsync(ruta, new FormUrlEncodedContent(datos)).Result);
        }

        /// <summary>
        /// Mimics a client-side postback. The campos come first and the two event fields are
        /// appended, so Enviar assigns the event fields last and they win over same-named campos.
        /// </summary>
        public void Evento(string destino, string argumento = "", params (string, string)[] campos)
        {
            Enviar(campos.Concat(new[] { ("__EVENTTARGET", destino), ("__EVENTARGUMENT", argumento) }).ToArray());
        }

        // Text of the element whose client ID ends in id (a label, a span).
        public string Texto(string id)
        {
            // The id may be preceded by a client ID prefix ending in an underscore, so "lblError"
            // also matches "MainContent_lblError". Only text up to the first '<' is captured, and
            // id is inserted into the pattern unescaped.
            Match m = Regex.Match(Pagina, "id=\"(?:\\w*_)?" + id + "\"[^>]*>([^<]*)<");
            Assert.True(m.Success, "No está " + id + " en " + Ruta);
            return WebUtility.HtmlDecode(m.Groups[1].Value).Trim();
        }

        public string Valor(string id)
        {
            // Needs value to appear before id in the tag. Unlike Texto, it returns "" instead of
            // failing when nothing matches.
            Match m = Regex.Match(Pagina, "<input [^>]*value=\"([^\"]*)\"[^>]*id=\"(?:\\w*_)?" + id + "\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : "";
        }

        void Cargar(HttpResponseMessage respuesta)
        {
            // The body is read before the status check, so a failing request shows the returned
            // page in the assertion message.
            Pagina = respuesta.Content.ReadAsStringAsync().Result;
            Assert.True(respuesta.IsSuccessStatusCode, Pagina);
            // RequestMessage is the last request sent, so after redirects this is the final page's
            // path.
            Ruta = Uri.UnescapeDataString(respuesta.RequestMessage.RequestUri.AbsolutePath);
        }
    }

    /// <summary>
    /// Each call opens and disposes its own connection to the SQLite file named by GC_BD.
    /// </summary>
    public static class Bd
    {
        /// <summary>
        /// Returns every row as an object array in column order. SQLite integers come back as long.
        /// </summary>
        public static List<object[]> Consultar(string sql, params (string, object)[] parametros)
        {
            using var conexion = Abrir();
            using var cmd = Comando(conexion, sql, parametros);
            using var lector = cmd.ExecuteReader();
            var filas = new List<object[]>();
            while (lector.Read())
            {
                var fila = new object[lector.FieldCount];
                lector.GetValues(fila);
                filas.Add(fila);
            }
            return filas;
        }

        public static void Ejecutar(string sql, params (string, object)[] parametros)
        {
            using var conexion = Abrir();
            using var cmd = Comando(conexion, sql, parametros);
            cmd.ExecuteNonQuery();
        }

        // Connections the SQL Server stand-in holds open: ESTABLISHED (01) with local port 1433 (0599).
        public static int ConexionesAbiertas()
        {
            // Reads the Linux IPv4 TCP table and counts the lines matching the pattern described
            // above.
            return System.IO.File.ReadLines("/proc/net/tcp").Count(linea => Regex.IsMatch(linea, @"^\s*\d+: \w+:0599 \w+:\w+ 01 "));
        }

        static SqliteConnection Abrir()
        {
            var conexion = new SqliteConnection("Data Source=" + Environment.GetEnvironmentVariable("GC_BD"));
            conexion.Open();
            return conexion;
        }

        static SqliteCommand Comando(SqliteConnection conexion, string sql, (string, object)[] parametros)
        {
            var cmd = new SqliteCommand(sql, conexion);
            // Parameter names must match the @-placeholders used in sql.
            foreach (var (nombre, valor) in parametros)
                cmd.Parameters.AddWithValue(nombre, valor);
            return cmd;
        }
    }
}
