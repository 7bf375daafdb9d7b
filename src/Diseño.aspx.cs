/*
 * Lets a user arrange five text labels across web-part zones in design mode, edit their text, and
 * then save, delete or publish a page template kept in the DatosGC database. Saving walks the web
 * parts, derives each part's zone type (1 to 5) and its position within that zone, and has
 * crearSQL pick an UPDATE or INSERT on Secciones, built by crearComando. Publishing rebuilds
 * WebPublicitaria\Default.html under the application root: agregarContenidoInicial overwrites it
 * with the page head, then recuperarContenido appends each section type's saved content through
 * agregarContenido. The selected template id is always the dropdown's SelectedIndex plus one, and
 * the handlers report status through lblinfo2 or lblinfo.
 */
using Microsoft.Web.Preview.UI.Controls.WebParts;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Permissions;
using System.Security.Policy;
using System.Threading;
using System.Web;
using System.Web.Services.Description;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GCAplicacionWeb
{
    public partial class Diseño : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Design mode is set only on the first request; when the manager's lookup for "Design"
            // yields null, the current display mode is kept.
            if (!Page.IsPostBack)
            {
                System.Web.UI.WebControls.WebParts.WebPartDisplayMode modo = WebPartManager1.SupportedDisplayModes["Design"];
                if (modo != null)
                    WebPartManager1.DisplayMode = modo;
            }

            // Handlers are attached on every request, postbacks included, because subscriptions
            // made in code belong only to the current page instance and must exist before postback
            // events are raised.
            BGuardar.Click += BGuardar_Click;
            BEliminar.Click += BEliminar_Click;
            BPublicar.Click += BPublicar_Click;
            ListaPlantillas.SelectedIndexChanged += DropDownList1_SelectedIndexChanged;

        }
        /// <summary>
        /// Saves the layout of the selected template: each web part in one of the five layout zones
        /// becomes one Secciones row keyed by label name, template and zone type, with its running
        /// count within that zone as orden. Counting follows the order the manager's WebParts
        /// collection yields the parts, one counter per zone, so lbl4 then lbl1 met in Medio get
        /// orden 1 and 2, both with tipo 3.
        /// </summary>
        protected void BGuardar_Click(object sender, EventArgs e)
        {
            // Cleared first so the success message below appears only if neither crearSQL nor the
            // catch wrote an error during this save.
            lblinfo2.Text = "";
            Thread.Sleep(3000);
            String nombre_objeto = "";
            SqlCommand accion_sql = null;
            // One running position counter per zone; tipo is the number stored as id_tipo
            // (Cabecera 1, MedioIzqda 2, Medio 3, MedioDcha 4, Pie 5).
            int n_cabecera = 0, n_MedioIzqda = 0, n_Medio = 0, n_MedioDcha = 0, n_Pie =0, tipo=0 ;
            
            using (SqlConnection con = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False"))
            {
                try
                {
                    // This connection only executes the returned commands; crearSQL opens its own
                    // connection for its existence check.
                    con.Open();
                    //RECORRO LOS ELEMENTOS
                    foreach (WebPart lbl in WebPartManager1.WebParts)
                    {
                        // A part in any other zone, such as Elementos, matches no case, so
                        // accion_sql stays null and nothing is written for it.
                        switch (lbl.Zone.ID)
                        {
                            case "Cabecera":
                                // Drops the first three characters of the part ID to recover the
                                // label name, e.g. an ID of gwplbl2 yields lbl2, which is what
                                // crearSQL switches on.
                                nombre_objeto = lbl.ID.Substring(3);
                                // Incremented before use, so the first part met in a zone gets
                                // orden 1.
                                n_cabecera += 1;
                                tipo = 1;
                                accion_sql = crearSQL(n_cabecera, nombre_objeto, tipo);
                                nombre_objeto = "";
                                break;


                            case "MedioIzqda":
                                nombre_objeto = lbl.ID.Substring(3);
                                n_MedioIzqda += 1;
                                tipo = 2;
                                accion_sql = crearSQL(n_MedioIzqda, nombre_objeto, tipo);
                                nombre_objeto = "";
                                break;


                            case "Medio":
                                nombre_objeto = lbl.ID.Substring(3);
                                n_Medio += 1;
                                tipo = 3;
                                accion_sql = crearSQL(n_Medio, nombre_objeto, tipo);
                                nombre_objeto = "";
                                break;

                            case "MedioDcha":
                                nombre_objeto = lbl.ID.Substring(3);
                                n_MedioDcha += 1;
                                tipo = 4;
                                accion_sql = crearSQL(n_MedioDcha, nombre_objeto, tipo);
                                nombre_objeto = "";
                                break;


                            case "Pie":
                                nombre_objeto = lbl.ID.Substring(3);
                                n_Pie += 1;
                                tipo = 5;
                                accion_sql = crearSQL(n_Pie, nombre_objeto, tipo);
                                nombre_objeto = "";
                                break;


                        }
                        //COMPRUEBO SI EXISTE LABEL PARA CREAR SQL O MODIFICAR
                        if (accion_sql != null)
                        {
                            // crearSQL returns the command without a connection, so it is bound
                            // here to the open one.
                            accion_sql.Connection = con;
                            accion_sql.ExecuteNonQuery();
                            // Resetting to null stops the next pass from re-running this same
                            // command when that part's zone matches no case.
                            accion_sql = null;
                        }
                    }
                    // An empty label means no error was reported during the loop, including errors
                    // crearSQL writes while checking for existing rows.
                    if (lblinfo2.Text == "")
                        lblinfo2.Text = "Guardado con exito" ;
                }
               
                catch (SqlException ex)
                {
                    // A database failure ends the loop; rows already written in this save stay
                    // written and later parts are not saved.
                    lblinfo2.Text = "Error: No se han guardado los datos - " + ex;
                }
                finally
                {
                    con.Close();
                }
            }
        }
        /// <summary>
        /// Returns an unexecuted, connectionless UPDATE when a row for this label, template and
        /// zone type exists, otherwise an INSERT, or null. Example: lbl3 as the second part in
        /// MedioIzqda with the first template selected gives nombre lbl3, id_plantilla 1, id_tipo
        /// 2, orden 2; an existing lbl3/1/2 row means UPDATE. Because id_tipo is part of the key, a
        /// label moved to another zone finds no row and is inserted.
        /// </summary>
        private SqlCommand crearSQL(int orden, string nomobjeto, int tipo)
        {
            string sql = "", sql2 = "", contenido = "";
            // Template ids are taken as list position plus one, so the first entry maps to
            // id_plantilla 1; the list order has to match the ids.
            int plantillaseleccionada = ListaPlantillas.SelectedIndex + 1;
            SqlConnection conn = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            string sqlSeleect = "SELECT nombre FROM Secciones WHERE nombre=@nombre AND id_plantilla=@id_plantilla AND id_tipo=@id_tipo";


            // Only lbl1 to lbl5 get statements and content; any other name leaves sql and sql2
            // empty, so crearComando returns null, though the existence query below still runs.
            if (nomobjeto != "")
            {
                switch (nomobjeto)
                {
                    case "lbl1":
                        sql = "INSERT INTO Secciones (nombre, contenido, id_plantilla, id_tipo, orden) VALUES (@nombre, @contenido, @id_plantilla, @id_tipo, @orden)";
                        sql2 = "UPDATE Secciones SET contenido=@contenido, id_plantilla=@id_plantilla, id_tipo=@id_tipo, orden=@orden WHERE nombre=@nombre AND id_plantilla=@id_plantilla AND id_tipo=@id_tipo";
                        // The saved content is the label's current text, which BRT_Click sets from
                        // the editor and view state carries across postbacks.
                        contenido = lbl1.Text;
                        break;
                    case "lbl2":
                        sql = "INSERT INTO Secciones (nombre, contenido, id_plantilla, id_tipo, orden) VALUES (@nombre, @contenido, @id_plantilla, @id_tipo, @orden)";
                        sql2 = "UPDATE Secciones SET contenido=@contenido, id_plantilla=@id_plantilla, id_tipo=@id_tipo, orden=@orden WHERE nombre=@nombre AND id_plantilla=@id_plantilla AND id_tipo=@id_tipo";
                        contenido = lbl2.Text;

                        break;
                    case "lbl3":
                        sql = "INSERT INTO Secciones (nombre, contenido, id_plantilla, id_tipo, orden) VALUES (@nombre, @contenido, @id_plantilla, @id_tipo, @orden)";
                        sql2 = "UPDATE Secciones SET contenido=@contenido, id_plantilla=@id_plantilla, id_tipo=@id_tipo, orden=@orden WHERE nombre=@nombre AND id_plantilla=@id_plantilla AND id_tipo=@id_tipo";
                        contenido = lbl3.Text;

                        break;
                    case "lbl4":
                        sql = "INSERT INTO Secciones (nombre, contenido, id_plantilla, id_tipo, orden) VALUES (@nombre, @contenido, @id_plantilla, @id_tipo, @orden)";
                        sql2 = "UPDATE Secciones SET contenido=@contenido, id_plantilla=@id_plantilla, id_tipo=@id_tipo, orden=@orden WHERE nombre=@nombre AND id_plantilla=@id_plantilla AND id_tipo=@id_tipo";
                        contenido = lbl4.Text;

                        break;
                    case "lbl5":
                        sql = "INSERT INTO Secciones (nombre, contenido, id_plantilla, id_tipo, orden) VALUES (@nombre, @contenido, @id_plantilla, @id_tipo, @orden)";
                        sql2 = "UPDATE Secciones SET contenido=@contenido, id_plantilla=@id_plantilla, id_tipo=@id_tipo, orden=@orden WHERE nombre=@nombre AND id_plantilla=@id_plantilla AND id_tipo=@id_tipo";
                        contenido = lbl5.Text;

                        break;

                }

            }
            try
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sqlSeleect, conn);
                cmd.Parameters.AddWithValue("@nombre", nomobjeto);
                cmd.Parameters.AddWithValue("@id_plantilla", plantillaseleccionada.ToString());
                cmd.Parameters.AddWithValue("@id_tipo", tipo.ToString());
                SqlDataReader sqlrd = cmd.ExecuteReader();
                // Any returned row means this label already has a row for this template and zone
                // type.
                if (sqlrd.Read())
                {
                    // The finally block still closes conn after this return; the command is
                    // unaffected because it carries no connection.
                    return crearComando(sql2, nomobjeto, contenido, plantillaseleccionada, tipo, orden);
                }
                else
                {
                    return crearComando(sql, nomobjeto, contenido, plantillaseleccionada, tipo, orden);
                }
            }
            catch (SqlException ex)
            {
                // After reporting, control falls through to return null, so the caller skips this
                // part and BGuardar_Click shows no success message.
                lblinfo2.Text = "Error guardando de los datos : " + ex;

            }
            finally
            {
                conn.Close();
            }
            return null;
        }
        /// <summary>
        /// Wraps a statement with the five parameters both INSERT and UPDATE use, passing the
        /// numbers as strings; an empty statement, produced by crearSQL for unknown label names,
        /// yields null so the caller writes nothing.
        /// </summary>
        private SqlCommand crearComando(string sql, string nomobjeto, string contenido, int plantilla, int tipo, int orden)
        {
            if (sql == "")
                return null;
            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.AddWithValue("@nombre", nomobjeto);
            cmd.Parameters.AddWithValue("@contenido", contenido);
            cmd.Parameters.AddWithValue("@id_plantilla", plantilla.ToString());
            cmd.Parameters.AddWithValue("@id_tipo", tipo.ToString());
            cmd.Parameters.AddWithValue("@orden", orden.ToString());
            return cmd;
        }
        /// <summary>
        /// Copies the editor text into the label chosen in ListaPartes, values 1 to 5 mapping to
        /// lbl1 to lbl5; this changes only the page, and BGuardar_Click has to run afterwards to
        /// store it. Value 0 gets an error message; any other unmatched value changes nothing and
        /// clears the message.
        /// </summary>
        protected void BRT_Click(object sender, EventArgs e)
        {
            string Select_Element = ListaPartes.SelectedValue;

            if (Select_Element != "0")
            {
                //ASGINAR LABEL A SELECCIONADO
                switch (ListaPartes.SelectedValue)
                {
                    case "1":
                        lbl1.Text = RichTextBox.Text;
                        break;

                    case "2": 
                        lbl2.Text = RichTextBox.Text; 
                        break;

                    case "3": 
                        lbl3.Text = RichTextBox.Text; 
                        break;

                    case "4": 
                        lbl4.Text = RichTextBox.Text;
                        break;

                    case "5": 
                        lbl5.Text = RichTextBox.Text;
                        break;

                }
                lblinfo.Text = "";
            }
            else
                lblinfo.Text = "Error: No ha seleccionado un elemento";
        }
        /// <summary>
        /// Rebuilds the published page for the selected template: overwrite the file with the head,
        /// append each section type's content in the order the Tipos rows are read, then append the
        /// closing tags unless a footer section already wrote them. If the head cannot be written,
        /// nothing more is done.
        /// </summary>
        protected void BPublicar_Click(object sender, EventArgs e)
        {
            lblinfo2.Text = "";
            Thread.Sleep(3000);

            SqlConnection con = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            string Select_Html = "SELECT nombre FROM Tipos";
            string datos;
            string cierre_html = "</body>\n" + "</html>";
            string raiz = Server.MapPath("~"); //declaro ruta para storage
            bool confirmacion;
            bool page_final = false;
            string InicioPaginaWeb = "<!DOCTYPE html>\n" +
                        "<html>\n" +
                        "<head>\n" +
                        "<title>WEB PUBLICITARIA</title>\n" +
                        "<link href=\"StilosWP.css\" rel=\"stylesheet\" type=\"text/css\" />\n" +
                        "</head>\n" +
                        "<body>\n";

            int plantilla_seleccionada = ListaPlantillas.SelectedIndex + 1;

            // The writer does not create folders, so a missing WebPublicitaria folder raises an
            // IOException that agregarContenidoInicial reports, and publishing stops.
            string fichero = raiz + "\\WebPublicitaria\\Default.html";

            // Overwrites any earlier published page, so each publish starts from a fresh file.
            confirmacion = agregarContenidoInicial(fichero, InicioPaginaWeb);

            if (confirmacion)
            {
                try
                {
                    con.Open();
                    SqlCommand SQLComm = new SqlCommand(Select_Html, con);
                    // This reader keeps con busy until closed, which is why recuperarContenido
                    // opens its own connection for each section query.
                    SqlDataReader SQLrd = SQLComm.ExecuteReader();

                    while (SQLrd.Read())
                    {
                        datos = SQLrd["nombre"] as string;
                        // Trailing spaces are trimmed so padded names still equal the type names
                        // recuperarContenido switches on.
                        datos = datos.TrimEnd(' ');
                        // True means a footer section was written, and it already included the
                        // closing body and html tags.
                        confirmacion = recuperarContenido(plantilla_seleccionada, datos, fichero);
                        if (confirmacion)
                            page_final = true;
                    }
                    SQLrd.Close();
                    if (lblinfo2.Text == "")
                        lblinfo2.Text = "Publicado con exito";


                }
                catch (SqlException ex)
                {
                    lblinfo2.Text = "Error publicando : " + ex;
                }
                finally
                {
                    con.Close();

                }
                // When no footer was written, the page still needs closing tags; a footer type
                // with no rows for this template also returns false and is closed here.
                if (!page_final)
                {
                    confirmacion = agregarContenido(fichero, cierre_html);
                    if (!confirmacion)
                        lblinfo2.Text = "Error: Fallo al crear/publicar final de fichero.";
                }
                

            }
        }
        /// <summary>
        /// Appends every saved section of one type for the template, ordered by Secciones.orden,
        /// wrapping each row by type and opening a container before the first row and closing it
        /// after the last. For Cabecera rows A and B it writes
        /// "&lt;header&gt;\n&lt;hgroup&gt;\n&lt;h1&gt;A&lt;/h1&gt;\n", then
        /// "&lt;h2&gt;B&lt;/h2&gt;\n", then "&lt;/hgroup&gt;\n&lt;/header&gt;\n". Returns true only
        /// when the type is PIE and at least one row was read.
        /// </summary>
        private bool recuperarContenido(int plantilla, string tipo_seccion, string fichero)
        {
            String _HTML=null, mientras=null;
            bool confirmacion = true, footer = false;
            // i counts rows handled so far; zero marks the first row, which receives the
            // container's opening tag.
            int i =0;

            SqlConnection con = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            string Select_Html = "SELECT Secciones.contenido FROM Secciones, Plantilla, Tipos WHERE Plantilla.id_plantilla=@plantilla "+
                "AND Tipos.nombre=@tipo_seccion "+
                "AND Tipos.id_tipo=Secciones.id_tipo AND Secciones.id_plantilla=Plantilla.id_plantilla ORDER BY Secciones.orden";
            try
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(Select_Html, con);
                cmd.Parameters.AddWithValue("@plantilla", plantilla.ToString());
                cmd.Parameters.AddWithValue("@tipo_seccion", tipo_seccion);
                SqlDataReader sqlrd = cmd.ExecuteReader();
                // With no rows nothing is written, not even container tags, and false is returned.
                if (sqlrd.HasRows)
                {
                    while (sqlrd.Read())
                    {
                        _HTML = sqlrd["contenido"] as string;
                        _HTML = _HTML.TrimEnd(' ');

                        // A type name outside these five cases leaves the row's content unwrapped.
                        switch (tipo_seccion)
                        {
                            case "Cabecera":
                                // Heading level follows row position, so the first row is h1, the
                                // second h2, and so on.
                                _HTML = "<h" + (i + 1) + ">" +_HTML + "</h" + (i + 1) + ">\n";
                                if(i==0)
                                    mientras = "<header>\n<hgroup>\n";
                                else
                                    mientras = "";
                                _HTML = mientras + _HTML;
                                i++;
                                break;

                            case "CentroIzqda":
                                _HTML = "<section>" + _HTML + "</section>\n";
                                if (i== 0)
                                    mientras = "<aside>\n";
                                else
                                    mientras = "";
                                _HTML = mientras + _HTML;
                                i++;
                                break;

                            case "Centro":
                                _HTML = "<article>" + _HTML + "</article>\n";
                                if (i == 0)
                                    mientras = "<section>\n";
                                else
                                    mientras = "";
                                _HTML = mientras + _HTML;
                                i++;
                                break;

                            case "Centrodrcha":
                                _HTML = "<section>" + _HTML + "</section>\n";
                                if (i == 0)
                                    mientras = "<aside>\n";
                                else
                                    mientras = "";
                                _HTML = mientras + _HTML;
                                i++;
                                break;

                            case "PIE":
                                // Footer rows get no wrapper; the flag tells BPublicar_Click that
                                // the closing tags come from here.
                                footer = true;
                                if (i == 0)
                                    mientras = "<footer>\n";
                                else
                                    mientras = "";
                                _HTML = mientras + _HTML ;
                                i++;
                                break;
                        }
                        // A failed write sets the message but the loop goes on with the next row.
                        confirmacion = agregarContenido(fichero, _HTML);
                        if (!confirmacion)
                            lblinfo2.Text = "Error: Fallo al crear/publicar sección " + tipo_seccion +" en la plantilla.\n";
                    }
                    sqlrd.Close();

                    // Closes the container opened before the first row; the PIE case also ends the
                    // document.
                    switch (tipo_seccion)
                    {
                        case "Cabecera":
                            mientras = "</hgroup>\n</header>\n";
                            break;

                        case "CentroIzqda":
                            mientras = "</aside>\n";
                            break;

                        case "Centro":
                            mientras = "</section>\n";
                            break;

                        case "Centrodrcha":
                            mientras = "</aside>\n";
                            break;
                        case "PIE":
                            mientras = "</footer>\n</body>\n</html>\n";
                            
                            break;

                        // For any other type name mientras was never set and stays null, so only a
                        // line break is written.
                        default:

                            break;
                    }
                    confirmacion = agregarContenido(fichero, mientras);
                    if (!confirmacion)
                        lblinfo2.Text = "Error: Fallo al crear/publicar sección " + tipo_seccion + " en la plantilla.\n";

                }
               
               
               
            }
            catch (SqlException ex)
            {
                // A failure after footer rows were read still returns true.
                lblinfo2.Text = "Error: Fallo al crear/publicar plantilla.\n"+ex.Message;
            }
            finally
            {
                con.Close();
            }

            return footer;
        }
        /// <summary>
        /// Appends the text and a line break, creating the file if absent; an IOException is shown
        /// on lblinfo2 and becomes false.
        /// </summary>
        private bool agregarContenido(String fichero,String contenido)
        {
            try
            {
                StreamWriter sw = new StreamWriter(fichero, true);
                sw.WriteLine(contenido);
                sw.Close();
            }
            catch (IOException ex)
            {
                lblinfo2.Text = "Error: Fallo al crear/publicar plantilla.\n" + ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same as agregarContenido but truncates the file first, so a publish uses it only for the
        /// first write.
        /// </summary>
        private bool agregarContenidoInicial(String fichero, String contenido)
        {
            try
            {
                StreamWriter sw = new StreamWriter(fichero);
                sw.WriteLine(contenido);
                sw.Close();
            }
            catch (IOException ex)
            {
                lblinfo2.Text = "Error: Fallo al crear/publicar plantilla.\n" + ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Shows the stored description of the newly selected template in DescripcionPlantilla,
        /// trimming trailing spaces; when no row exists, the previous description stays and an
        /// error is shown.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Thread.Sleep(1500);
            SqlConnection con = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            int plantillaseleccionada = ListaPlantillas.SelectedIndex + 1;
            string descripcion = null;
            // Cleared so an earlier editor message does not remain after a template change.
            lblinfo.Text = "";
            string sql = "SELECT descripcion FROM Plantilla WHERE id_plantilla = @id_plantilla";
            try
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.AddWithValue("@id_plantilla", plantillaseleccionada.ToString());
                SqlDataReader sqlrd = cmd.ExecuteReader();
                if (sqlrd.Read())
                {
                    descripcion = sqlrd["descripcion"] as string;
                    descripcion = descripcion.TrimEnd(' ');
                    DescripcionPlantilla.Text = descripcion;
                    sqlrd.Close();
                }
                else
                {
                    lblinfo2.Text = "Error: Fallo en descripción plantilla";
                }

                sqlrd.Close();
            }
            catch (SqlException ex)
            {
                lblinfo2.Text = "No se pudo cargar descripción de plantilla" + ex.Message;
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// Removes every saved section row of the selected template in one statement; the labels
        /// keep their text, so saving again recreates rows from them. The success message also
        /// appears when the template had no rows.
        /// </summary>
        protected void BEliminar_Click(object sender, EventArgs e)
        {
            lblinfo2.Text = "";
            Thread.Sleep(3000);
            SqlConnection con = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            int plantillaseleccionada = ListaPlantillas.SelectedIndex + 1;
            string sql = "DELETE FROM Secciones WHERE id_plantilla = @id_plantilla";
            try
            {
                con.Open();
                SqlCommand cmddel = new SqlCommand(sql, con);
                cmddel.Parameters.AddWithValue("@id_plantilla", plantillaseleccionada.ToString());
                cmddel.ExecuteNonQuery();
                lblinfo2.Text = "Eliminacion terminada con exito";
            }
            catch (SqlException ex)
            {
                lblinfo2.Text = "No se pudo eliminar los elementos de la plantilla" + ex.Message;

            }
            finally
            {
                con.Close();
            }


        }
    }

}
