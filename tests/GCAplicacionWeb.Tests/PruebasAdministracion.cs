/*
 * Tests for the user administration and SMTP configuration pages. They drive the running site
 * through Navegador and then check both the rendered HTML and the SQLite rows read back through
 * Bd. Usuarios signs in as the administrator and lands on the user page. Pulsar then fills the
 * user form and presses one of its buttons. Rows these tests insert directly use names no other
 * test uses, because every test class shares one database and runs one test at a time.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GCAplicacionWeb.Tests.Navegador;

namespace GCAplicacionWeb.Tests
{
    // User administration (Login.aspx) and SMTP configuration (Configuracion.aspx).
    public class PruebasAdministracion
    {
        /// <summary>
        /// Returns a session already on Login.aspx, so the first Pulsar posts back that page's
        /// hidden state.
        /// </summary>
        static Navegador Usuarios()
        {
            var navegador = Entrar("admin", "Admin1");
            navegador.Abrir("Login.aspx");
            return navegador;
        }

        /// <summary>
        /// A WebForms submit button counts as pressed when its name is among the posted fields, so
        /// the value is just the button's own name. The permission is the dropdown's option value
        /// as a string.
        /// </summary>
        static void Pulsar(Navegador navegador, string boton, string nombre, string email, string permiso)
        {
            navegador.Enviar((M + "TBNombre", nombre), (M + "TBMail", email), (M + "DropDownListPermiso", permiso), (M + boton, boton));
        }

        [Fact]
        public void Anyadir_CreaElUsuarioConLaContrasenyaPrimera1()
        {
            var navegador = Usuarios();
            // Option value "3" is expected to appear in the grid as REDACTOR, and the same number
            // leads to the redactor menu after sign-in.
            Pulsar(navegador, "BAñadir", "nuevo", "nuevo@example.com", "3");
            Assert.Equal("", navegador.Texto("lblError"));
            Assert.Contains("<td>nuevo</td><td>nuevo@example.com</td><td>REDACTOR</td>", navegador.Pagina);
            // A user created here gets the initial password named in the test, and signing in with
            // it must reach the redactor menu.
            Assert.Equal("/MenuRedactor.aspx", Entrar("nuevo", "Primera1").Ruta);
        }

        [Fact]
        public void Anyadir_NombreRepetidoOMailIncorrecto_MuestraMensaje()
        {
            var navegador = Usuarios();
            // The two rejections run in sequence on the same page, so the second post reuses the
            // hidden fields of the first response.
            Pulsar(navegador, "BAñadir", "admin", "otro@example.com", "2");
            Assert.Equal("Nombre de usuario ya existente: admin", navegador.Texto("lblError"));
            Pulsar(navegador, "BAñadir", "sinmail", "no es un mail", "2");
            Assert.Equal("Mail con formato incorrecto.", navegador.Texto("lblError"));
            // Confirms that neither rejected attempt wrote anything: no row for the bad mail, and
            // still exactly one admin.
            Assert.Empty(Bd.Consultar("SELECT * FROM Usuarios WHERE nombre = 'sinmail'"));
            Assert.Single(Bd.Consultar("SELECT * FROM Usuarios WHERE nombre = 'admin'"));
        }

        [Fact]
        public void Seleccionar_RellenaModificarYBorrar()
        {
            // Positional insert: name, password, email, permission.
            Bd.Ejecutar("INSERT INTO Usuarios VALUES ('editable', 'Clave1', 'editable@example.com', 2)");
            var navegador = Usuarios();
            // Finds the grid row index from the Select link's postback script, where the quote is
            // rendered as &#39;. For example, `Select$2` followed by the cell `editable` gives
            // "2".
            string indice = Regex.Match(navegador.Pagina, @"Select\$(\d+)&#39;\)"">Select</a></td><td>editable<").Groups[1].Value;
            // Raises the grid's Select command, as clicking that link would.
            navegador.Evento(M + "GridView1", "Select$" + indice);
            Assert.Equal("editable", navegador.Valor("TBNombre"));
            Assert.Equal("editable@example.com", navegador.Valor("TBMail"));
            Assert.Contains("<option selected=\"selected\" value=\"2\">", navegador.Pagina);

            Pulsar(navegador, "BModificar", "editable", "cambiado@example.com", "3");
            // SQLite returns integer columns as long, hence 3L.
            Assert.Equal(new object[] { "cambiado@example.com", 3L }, Bd.Consultar("SELECT email, id_permiso FROM Usuarios WHERE nombre = 'editable'").Single());
            // Modifying a name that has no row reports an error rather than inserting one.
            Pulsar(navegador, "BModificar", "nadie", "nadie@example.com", "3");
            Assert.Equal("El usuario no existe", navegador.Texto("lblError"));

            Pulsar(navegador, "BBorrar", "editable", "cambiado@example.com", "3");
            Assert.Empty(Bd.Consultar("SELECT * FROM Usuarios WHERE nombre = 'editable'"));
            // The second delete of the same name hits no row and shows the error.
            Pulsar(navegador, "BBorrar", "editable", "cambiado@example.com", "3");
            Assert.Equal("El usuario no existe", navegador.Texto("lblError"));
        }

        [Fact]
        public void Configuracion_GuardaActualizaYMuestraLoGuardado()
        {
            var navegador = Entrar("admin", "Admin1");
            navegador.Abrir("Configuracion.aspx");
            // The first save on an empty configuration inserts and reports "guardados". The
            // identical second post below updates and reports "actualizados".
            navegador.Enviar((M + "TBSmtp", "smtp.gc.example"), (M + "TBMail", "gc@example.com"), (M + "TBPassword", "Smtp1"), (M + "BGuardar", "Guardar"));
            Assert.Equal("Datos guardados", navegador.Texto("lblOK"));
            navegador.Enviar((M + "TBSmtp", "smtp.gc.example"), (M + "TBMail", "gc2@example.com"), (M + "TBPassword", "Smtp2"), (M + "BGuardar", "Guardar"));
            Assert.Equal("Datos actualizados", navegador.Texto("lblOK"));
            // Single also proves that the two saves left exactly one configuration row, with
            // columns in table order.
            Assert.Equal(new object[] { "smtp.gc.example", "gc2@example.com", "Smtp2" }, Bd.Consultar("SELECT * FROM Configuracion").Single());

            // A fresh GET shows the stored values back in the text boxes.
            navegador.Abrir("Configuracion.aspx");
            Assert.Equal("smtp.gc.example", navegador.Valor("TBSmtp"));
            Assert.Equal("gc2@example.com", navegador.Valor("TBMail"));
            navegador.Enviar((M + "BSalir", "Salir"));
            Assert.Equal("/MenuAdmin.aspx", navegador.Ruta);
        }

        [Fact]
        public void Configuracion_SoloParaElAdministrador()
        {
            Bd.Ejecutar("INSERT INTO Usuarios VALUES ('noadmin', 'Clave1', 'noadmin@example.com', 3)");
            var navegador = Entrar("noadmin", "Clave1");
            navegador.Abrir("Configuracion.aspx");
            // A user with permission 3 is sent back to the start page instead of seeing
            // Configuracion.aspx.
            Assert.Equal("/Default.aspx", navegador.Ruta);
        }
    }
}
