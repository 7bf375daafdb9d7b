/*
 * Tests for the design and content pages and for the published static page. Abrir signs in, opens
 * a page and selects a template by raising the template dropdown's change event. Escribir,
 * Arrastrar and Pulsar repost the template value every time so the server keeps the same
 * selection. Results are checked through Secciones, which reads a template's saved rows in a fixed
 * order, and through Publicada, which fetches the published HTML.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GCAplicacionWeb.Tests.Navegador;

namespace GCAplicacionWeb.Tests
{
    // Design (Diseño.aspx), content (Redaccion.aspx) and the published page WebPublicitaria/Default.html.
    public class PruebasPlantillas
    {
        /// <summary>
        /// Raising the event with the dropdown as target mimics its auto-postback. The value is
        /// also posted as the dropdown's own field.
        /// </summary>
        static Navegador Abrir(string pagina, string plantilla)
        {
            var navegador = Entrar("admin", "Admin1");
            navegador.Abrir(pagina);
            navegador.Evento(M + "ListaPlantillas", "", (M + "ListaPlantillas", plantilla));
            return navegador;
        }

        /// <summary>
        /// ListaPartes picks the element by number; "0" means none and yields an error. BRT applies
        /// the RichTextBox text to the chosen element.
        /// </summary>
        static void Escribir(Navegador navegador, string plantilla, string elemento, string texto)
        {
            navegador.Enviar((M + "ListaPlantillas", plantilla), (M + "ListaPartes", elemento), (M + "RichTextBox", texto), (M + "BRT", "Aplicar texto"));
        }

        /// <summary>
        /// Builds the WebPartManager drag argument. For example, part lbl1 into zone Cabecera gives
        /// "Drag:gwplbl1:Cabecera:0".
        /// </summary>
        static void Arrastrar(Navegador navegador, string plantilla, string parte, string zona)
        {
            navegador.Evento(M + "WebPartManager1", "Drag:gwp" + parte + ":" + zona + ":0", (M + "ListaPlantillas", plantilla));
        }

        static void Pulsar(Navegador navegador, string plantilla, string boton)
        {
            navegador.Enviar((M + "ListaPlantillas", plantilla), (M + boton, boton));
        }

        /// <summary>
        /// Uses a fresh Navegador with no sign-in, so the published page is read as an anonymous
        /// visitor would.
        /// </summary>
        static string Publicada()
        {
            var navegador = new Navegador();
            navegador.Abrir("WebPublicitaria/Default.html");
            return navegador.Pagina;
        }

        /// <summary>
        /// Ordering by type and then order makes the row arrays comparable to the expected
        /// literals. Integer columns come back as long.
        /// </summary>
        static object[][] Secciones(int plantilla)
        {
            return Bd.Consultar("SELECT nombre, contenido, id_tipo, orden FROM Secciones WHERE id_plantilla = @p ORDER BY id_tipo, orden", ("@p", plantilla)).ToArray();
        }

        [Fact]
        public void Disenyo_DescripcionYTextoDeUnElemento()
        {
            var navegador = Abrir("Diseño.aspx", "2");
            Assert.Equal("Cabecera y columna central de noticias", navegador.Texto("DescripcionPlantilla"));
            // Element "0" is rejected. Element "4" writes its text straight into label lbl4 on the
            // returned page.
            Escribir(navegador, "2", "0", "Sin elemento");
            Assert.Equal("Error: No ha seleccionado un elemento", navegador.Texto("lblinfo"));
            Escribir(navegador, "2", "4", "Cuarto");
            Assert.Equal("", navegador.Texto("lblinfo"));
            Assert.Equal("Cuarto", navegador.Texto("lbl4"));
        }

        [Fact]
        public void Disenyo_ArrastrarGuardarPublicarYEliminar()
        {
            // Template 1 starts with no rows, so the save writes only what this test dragged.
            Bd.Ejecutar("DELETE FROM Secciones WHERE id_plantilla = 1");
            var navegador = Abrir("Diseño.aspx", "1");
            Arrastrar(navegador, "1", "lbl1", "Cabecera");
            Arrastrar(navegador, "1", "lbl3", "Medio");
            Escribir(navegador, "1", "1", "Titular");
            Escribir(navegador, "1", "3", "Cuerpo");
            Pulsar(navegador, "1", "BGuardar");
            Assert.Equal("Guardado con exito", navegador.Texto("lblinfo2"));
            // Each element is saved with the type of the zone it was dropped in and order 1 within
            // that zone. Traced here: Cabecera gives type 1 and Medio gives type 3.
            Assert.Equal(new[] { new object[] { "lbl1", "Titular", 1L, 1L }, new object[] { "lbl3", "Cuerpo", 3L, 1L } }, Secciones(1));

            Pulsar(navegador, "1", "BPublicar");
            Assert.Equal("Publicado con exito", navegador.Texto("lblinfo2"));
            string publicada = Publicada();
            // Header content is published as an h1 inside hgroup, and middle content as an article
            // inside section.
            Assert.Matches(@"<header>\s*<hgroup>\s*<h1>Titular</h1>", publicada);
            Assert.Matches(@"<section>\s*<article>Cuerpo</article>\s*</section>", publicada);

            Pulsar(navegador, "1", "BEliminar");
            Assert.Equal("Eliminacion terminada con exito", navegador.Texto("lblinfo2"));
            // Eliminar removes every row of template 1.
            Assert.Empty(Secciones(1));
        }

        [Fact]
        public void Disenyo_GuardarUnElementoYaGuardadoEnOtraPlantilla()
        {
            // Both templates start empty, so each must end with exactly one row.
            Bd.Ejecutar("DELETE FROM Secciones WHERE id_plantilla IN (2, 3)");
            var navegador = Abrir("Diseño.aspx", "3");
            Arrastrar(navegador, "3", "lbl2", "Pie");
            Escribir(navegador, "3", "2", "Pie de página");
            Pulsar(navegador, "3", "BGuardar");
            // Switches to template 2 via the dropdown event and saves it without dragging
            // anything. The lbl2 row saved under template 3 is expected to be copied to template 2
            // with the same type and order.
            navegador.Evento(M + "ListaPlantillas", "", (M + "ListaPlantillas", "2"));
            Pulsar(navegador, "2", "BGuardar");
            Assert.Equal(new object[] { "lbl2", "Pie de página", 5L, 1L }, Secciones(3).Single());
            Assert.Equal(new object[] { "lbl2", "Pie de página", 5L, 1L }, Secciones(2).Single());
        }

        [Fact]
        public void Redaccion_CargarEditarGuardarYPublicar()
        {
            Bd.Ejecutar("DELETE FROM Secciones WHERE id_plantilla = 2");
            // Rows for template 2 with type 3, the type the drag test saved for the middle zone.
            Bd.Ejecutar("INSERT INTO Secciones VALUES ('lbl1', 'Primero', 2, 3, 1), ('lbl3', 'Tercero', 2, 3, 2)");
            var navegador = Abrir("Redaccion.aspx", "2");
            Assert.Equal("Cabecera y columna central de noticias", navegador.Texto("DescripcionPlantilla"));
            // BCargar fills the page labels from the rows saved for the selected template.
            Pulsar(navegador, "2", "BCargar");
            Assert.Equal("Primero", navegador.Texto("lbl1"));
            Assert.Equal("Tercero", navegador.Texto("lbl3"));

            Escribir(navegador, "2", "3", "Tercero editado");
            Pulsar(navegador, "2", "BGuardar");
            Assert.Equal("Guardado con exito", navegador.Texto("lblinfo2"));
            // After saving, template 2 holds all five elements lbl1 to lbl5, each with order equal
            // to its number and empty content where nothing was written. Each row is projected to
            // name:content:order and sorted as strings.
            Assert.Equal(new[] { "lbl1:Primero:1", "lbl2::2", "lbl3:Tercero editado:3", "lbl4::4", "lbl5::5" },
                Secciones(2).Select(s => s[0] + ":" + s[1] + ":" + s[3]).OrderBy(s => s));
            // The empty lbl2 becomes an empty article between the other two in the published
            // section.
            Assert.Matches(@"<section>\s*<article>Primero</article>\s*<article></article>\s*<article>Tercero editado</article>", Publicada());
        }

        [Fact]
        public void Redaccion_CargarYPublicarSoloLaPlantillaElegida()
        {
            Bd.Ejecutar("DELETE FROM Secciones WHERE id_plantilla IN (2, 3)");
            // The template 3 row must neither load nor publish. The type 1 row must publish as the
            // header.
            Bd.Ejecutar("INSERT INTO Secciones VALUES ('lbl4', 'De otra plantilla', 3, 3, 1), ('lbl1', 'Propio', 2, 3, 1), ('lbl5', 'Noticias', 2, 1, 1)");
            var navegador = Abrir("Redaccion.aspx", "2");
            Pulsar(navegador, "2", "BCargar");
            Assert.Equal("Propio", navegador.Texto("lbl1"));
            // lbl4 is still on the page but must stay empty.
            Assert.Equal("", navegador.Texto("lbl4"));
            Pulsar(navegador, "2", "BGuardar");
            string publicada = Publicada();
            Assert.DoesNotContain("De otra plantilla", publicada);
            Assert.Matches(@"<header>\s*<hgroup>\s*<h1>Noticias</h1>", publicada);
        }

        [Fact]
        public void Redaccion_ErrorAlGuardarOPublicar_NoSeDaPorGuardado()
        {
            var navegador = Abrir("Redaccion.aspx", "2");
            foreach (var (tabla, error) in new[] { ("Secciones", "Error"), ("Tipos", "Error publicando") })
            {
                // Renaming the table makes the server's queries on it fail. Finally restores the
                // name even if the post throws, so later tests see the full schema.
                Bd.Ejecutar("ALTER TABLE " + tabla + " RENAME TO Apartada");
                try
                {
                    Pulsar(navegador, "2", "BGuardar");
                }
                finally
                {
                    Bd.Ejecutar("ALTER TABLE Apartada RENAME TO " + tabla);
                }
                // Asserted only after the restore, so a failed assertion cannot leave the table
                // renamed. A missing Secciones must yield a message starting "Error", and a
                // missing Tipos one starting "Error publicando".
                Assert.StartsWith(error, navegador.Texto("lblinfo2"));
            }
        }
    }
}
