/*
 * Tests for sign-in, password recovery, master page links, per-role menus and extensionless URLs.
 * Each test builds its own Navegador instances, so every instance is a separate session with its
 * own cookie. Users are inserted straight into the database through CrearUsuario, under names no
 * other test uses, because all tests share one database.
 */
using Xunit;
using static GCAplicacionWeb.Tests.Navegador;

namespace GCAplicacionWeb.Tests
{
    // Sign-in, forgotten password, master page, role menus and friendly URLs.
    public class PruebasSesion
    {
        static void CrearUsuario(string nombre, string contrasenya, int permiso)
        {
            // The email is built in SQL by appending the domain to the name. @n is bound once and
            // used twice.
            Bd.Ejecutar("INSERT INTO Usuarios VALUES (@n, @c, @n || '@example.com', @p)", ("@n", nombre), ("@c", contrasenya), ("@p", permiso));
        }

        [Fact]
        public void PaginaDeInicio_MuestraElFormulario()
        {
            // A fresh session, with no sign-in.
            var navegador = new Navegador();
            navegador.Abrir("Default.aspx");
            Assert.Contains("name=\"TBAccesoNombre\"", navegador.Pagina);
            Assert.Contains("name=\"TBAccesoPassword\"", navegador.Pagina);
            Assert.Contains("Iniciar Sesión", navegador.Pagina);
        }

        [Fact]
        public void Administrador_EntraEnSuMenu()
        {
            var navegador = Entrar("admin", "Admin1");
            Assert.Equal("/MenuAdmin.aspx", navegador.Ruta);
            // The master page greets the signed-in user by name.
            Assert.Contains("Hola admin", navegador.Pagina);
        }

        [Theory]
        [InlineData("disenyador", 2, "/MenuDiseñador.aspx")]
        [InlineData("redactor", 3, "/MenuRedactor.aspx")]
        public void CadaPermiso_EntraEnSuMenu(string nombre, int permiso, string menu)
        {
            // The InlineData maps permission 2 to the designer menu and 3 to the redactor menu.
            CrearUsuario(nombre, "Clave1", permiso);
            Assert.Equal(menu, Entrar(nombre, "Clave1").Ruta);
        }

        [Fact]
        public void Entrar_ConContrasenyaIncorrectaOCampoVacio_MuestraMensaje()
        {
            // A wrong password stays on Default.aspx with a message. The same page is then posted
            // again with an empty password, which yields the empty-field message instead.
            var navegador = Entrar("admin", "otra");
            Assert.Equal("/Default.aspx", navegador.Ruta);
            Assert.Equal("El usuario no existe o contraseña incorrecta.", navegador.Texto("lblError"));
            navegador.Enviar(("TBAccesoNombre", "admin"), ("TBAccesoPassword", ""), ("BIniciarSesion", "Iniciar Sesión"));
            Assert.Equal("Debe ingresar nombre de usuario y contraseña.", navegador.Texto("lblError"));
        }

        [Fact]
        public void RecordarContrasenya_CambiaLaContrasenya()
        {
            CrearUsuario("olvidadiza", "Vieja1", 3);
            var navegador = new Navegador();
            navegador.Abrir("Default.aspx");
            // Snapshot of the count before the link postback, compared with the count after.
            int conexiones = Bd.ConexionesAbiertas();
            // The link is raised with only the name field filled. A known user is redirected to
            // the recovery page.
            navegador.Evento("LinkButton1", "", ("TBAccesoNombre", "olvidadiza"));
            Assert.Equal("/RecuperarContrasenya.aspx", navegador.Ruta);
            Assert.True(Bd.ConexionesAbiertas() <= conexiones, "LinkButton1 deja abierta su conexión");
            // The recovery form reuses the sign-in field names plus TBAccesoPassword2. The button
            // value "x" is arbitrary because only the button's name matters.
            navegador.Enviar(("TBAccesoNombre", "olvidadiza"), ("TBAccesoPassword", "Nueva1"), ("TBAccesoPassword2", "Nueva1"), ("BIniciarSesion", "x"));
            // The new password reaches the redactor menu, and the old one now stays on the start
            // page.
            Assert.Equal("/MenuRedactor.aspx", Entrar("olvidadiza", "Nueva1").Ruta);
            Assert.Equal("/Default.aspx", Entrar("olvidadiza", "Vieja1").Ruta);
        }

        [Fact]
        public void RecordarContrasenya_NombreDesconocidoOContrasenyasDistintas_MuestraMensaje()
        {
            var navegador = new Navegador();
            navegador.Abrir("Default.aspx");
            // An unknown name stays on Default.aspx and shows a message rather than redirecting.
            navegador.Evento("LinkButton1", "", ("TBAccesoNombre", "nadie"));
            Assert.Equal("/Default.aspx", navegador.Ruta);
            Assert.Equal("Ingerese un nombre de usuario correcto para recuperar la contraseña.", navegador.Texto("lblError"));

            // Opened directly with a GET rather than through the link.
            navegador.Abrir("RecuperarContrasenya.aspx");
            navegador.Enviar(("TBAccesoNombre", "admin"), ("TBAccesoPassword", "Una1"), ("TBAccesoPassword2", "Otra1"), ("BIniciarSesion", "x"));
            Assert.Equal("No coinciden las contraseñas.", navegador.Texto("lblError"));
            navegador.Enviar(("TBAccesoNombre", "nadie"), ("TBAccesoPassword", "Una1"), ("TBAccesoPassword2", "Una1"), ("BIniciarSesion", "x"));
            Assert.Equal("El usuario no existe.", navegador.Texto("lblError"));
            // After the rejected attempts, the administrator can still sign in with the unchanged
            // password.
            Assert.Equal("/MenuAdmin.aspx", Entrar("admin", "Admin1").Ruta);
        }

        [Fact]
        public void Maestra_SinSesionVuelveAlInicio()
        {
            var navegador = new Navegador();
            // Without a session, a menu page redirects to the start page.
            navegador.Abrir("MenuAdmin.aspx");
            Assert.Equal("/Default.aspx", navegador.Ruta);
        }

        [Fact]
        public void Maestra_InicioConfiguracionYCerrarSesion()
        {
            var navegador = Entrar("admin", "Admin1");
            // Master page controls sit outside MainContent, so their names carry only the ctl00$
            // prefix.
            navegador.Evento("ctl00$LinkBConfig");
            Assert.Equal("/Configuracion.aspx", navegador.Ruta);
            navegador.Evento("ctl00$Inicio");
            Assert.Equal("/MenuAdmin.aspx", navegador.Ruta);
            navegador.Evento("ctl00$CerrarSesion");
            Assert.Equal("/Default.aspx", navegador.Ruta);
            // After closing the session, the same menu page redirects again, showing the server
            // ended the session.
            navegador.Abrir("MenuAdmin.aspx");
            Assert.Equal("/Default.aspx", navegador.Ruta);
        }

        [Fact]
        public void Maestra_ConfiguracionSoloParaElAdministrador()
        {
            CrearUsuario("sinconfig", "Clave1", 2);
            var navegador = Entrar("sinconfig", "Clave1");
            Assert.Contains("Hola sinconfig", navegador.Pagina);
            // A designer's page does not contain the configuration link at all, while the
            // administrator's page does.
            Assert.DoesNotContain("LinkBConfig", navegador.Pagina);
            navegador.Evento("ctl00$Inicio");
            Assert.Equal("/MenuDiseñador.aspx", navegador.Ruta);
            Assert.Contains("LinkBConfig", Entrar("admin", "Admin1").Pagina);
        }

        [Theory]
        [InlineData("ImageUsuarios", "Login.aspx")]
        [InlineData("ImageDiseño", "Diseño.aspx")]
        [InlineData("ImageContenido", "Redaccion.aspx")]
        public void MenuAdmin_CadaBotonLlevaASuPagina(string boton, string pagina)
        {
            var navegador = Entrar("admin", "Admin1");
            // Image buttons post click coordinates as name.x and name.y, and 5 is an arbitrary
            // point. EnviarA posts these, with the menu page's hidden fields, cross-page to the
            // target page.
            navegador.EnviarA(pagina, (M + boton + ".x", "5"), (M + boton + ".y", "5"));
            Assert.Equal("/" + pagina, navegador.Ruta);
            Assert.Contains("Hola admin", navegador.Pagina);
        }

        [Fact]
        public void MenusDeDisenyadorYRedactor_TienenSusBotones()
        {
            CrearUsuario("menus2", "Clave1", 2);
            CrearUsuario("menus3", "Clave1", 3);
            // Two separate sessions, one per role.
            string disenyador = Entrar("menus2", "Clave1").Pagina, redactor = Entrar("menus3", "Clave1").Pagina;
            Assert.Contains("Diseño.aspx", disenyador);
            Assert.Contains("Redaccion.aspx", disenyador);
            Assert.DoesNotContain("Login.aspx", disenyador);
            Assert.Contains("Redaccion.aspx", redactor);
            Assert.DoesNotContain("Diseño.aspx", redactor);
        }

        [Fact]
        public void UrlSinExtension_SirveLaPagina()
        {
            var navegador = new Navegador();
            // The path without ".aspx" must still return the sign-in form.
            navegador.Abrir("Default");
            Assert.Contains("name=\"TBAccesoNombre\"", navegador.Pagina);
        }
    }
}
