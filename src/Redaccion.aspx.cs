/*
 * Code-behind for an editing page where five labels hold section text. The user picks a template
 * in ListaPlantillas, copies editor text into a chosen label, then saves the labels to, or reloads
 * them from, the Secciones table of a local SQL Server database. Saving walks the web parts in the
 * Medio zone, turns each one into an INSERT or UPDATE through crearSQL and crearComando, and runs
 * them on one shared connection. If no step wrote an error into lblinfo2, it then calls publicar,
 * which rewrites WebPublicitaria/Default.html and appends one HTML block per section type read
 * from Tipos. lblinfo2 serves as the error flag across these methods: success checks pass only
 * while it is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Threading;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.IO;

namespace GCAplicacionWeb
{
    public partial class Redaccion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Initialize WebPartManager display mode to Design
            if (!Page.IsPostBack)
            {
                // This runs only on the first request. Design mode lets web parts be moved between
                // zones, which sets the zone and order that BGuardar_Click reads later. The mode
                // is looked up by name and left unchanged when the manager doesn't support it.
                WebPartDisplayMode modo =
                    WebPartManager1.SupportedDisplayModes["Design"];
                if (modo != null)
                {
                    WebPartManager1.DisplayMode = modo;
                }    
            }
            // Handlers are attached on every request, postbacks included, because delegates added
            // in code are not kept between requests. Page_Load runs before postback events are
            // raised, so the click still reaches them.
            BGuardar.Click += new System.EventHandler(this.BGuardar_Click);
            BCargar.Click += new System.EventHandler(this.BCargar_Click);
        }

        /// <summary>
        /// Saves the Medio zone's web parts as sections of type 3 for the selected template, in
        /// their current order on the page.
        /// </summary>
        protected void BGuardar_Click(object sender, EventArgs e)
        {
            lblinfo2.Text = "";
            Thread.Sleep(3000);
            string nombreobjeto = "";
            SqlCommand cm = null;
            int i = 0;
    
            // Pooling=False means every Open in this class sets up a new physical connection. This
            // one is shared by all commands run in the loop below.
            SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            
            try
            {
                conn.Open();

                // i counts only parts found in Medio, so the first Medio part gets orden 1 and the
                // second gets 2. Parts in other zones are skipped without using up a number.
                foreach (WebPart currentWebPart in WebPartManager1.WebParts)
                {
                    switch (currentWebPart.Zone.ID)
                    {
                        case ("Medio"):
                            // The name is the web part ID without its first three characters, so
                            // an ID such as xyzlbl2 becomes lbl2, which crearSQL maps to a label.
                            // The ID must have at least three characters for Substring to succeed.
                            nombreobjeto = currentWebPart.ID.Substring(3);
                            i++;
                            cm = crearSQL(i, nombreobjeto, 3);
                            nombreobjeto = "";
                        break;
                        default:
                        break;
                    }
                    // crearSQL returns null when the name isn't lbl1 to lbl5 or when its own
                    // lookup failed. Commands come back without a connection, so the shared one is
                    // set here before running.
                    if (cm != null)
                    {
                        cm.Connection = conn;
                        cm.ExecuteNonQuery();
                        cm = null;
                    }
                }
                // An empty lblinfo2 means crearSQL caught no SqlException during the loop, and
                // only then is the page published. publicar clears the label again and sets its
                // own message.
                if (lblinfo2.Text == "")
                {
                    lblinfo2.Text = "Guardado con exito";
                    publicar();
                }
            }
            catch (SqlException ex)
            {
               lblinfo2.Text = "Error: No se han guardado los datos - " + ex;
            }

            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Builds, but doesn't run, the write for one section. It checks on a separate connection
        /// whether a row with this name, template and type exists, and picks UPDATE if so or INSERT
        /// if not.
        /// </summary>
        private SqlCommand crearSQL(int orden, string nomobjeto, int tipo)
        {
            string sqladd = "";
            string sqlupdate = "";
            string contenido = null;
            // Template ids are the dropdown's SelectedIndex plus one, so the first item maps to id
            // 1.
            int plantilla = ListaPlantillas.SelectedIndex+1;
    
            string sqlcom = "SELECT nombre FROM Secciones WHERE nombre=@nombre AND id_plantilla=@plantilla AND id_tipo=@tipo";
            
            SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            // contenido stays null for any name other than lbl1 to lbl5. That leaves both SQL
            // strings empty, so crearComando returns null, although the existence query below
            // still runs.
            if (nomobjeto != "")
            {
                switch (nomobjeto)
                {
                    case ("lbl1"):
                        contenido = lbl1.Text;
                        break;

                    case ("lbl2"):
                        contenido = lbl2.Text;
                        break;

                    case ("lbl3"):
                        contenido = lbl3.Text;
                        break;

                    case ("lbl4"):
                        contenido = lbl4.Text;
                        break;

                    case ("lbl5"):
                        contenido = lbl5.Text;
                        break;
                }
                if (contenido != null)
                {
                    sqladd = "INSERT INTO Secciones (nombre, contenido, id_plantilla, id_tipo, orden) VALUES (@nombre, @contenido, @plantilla, @tipo, @orden)";
                    // A row is keyed by nombre, id_plantilla and id_tipo. The UPDATE rewrites
                    // contenido and orden and sets the two key columns to the values they already
                    // match.
                    sqlupdate = "UPDATE Secciones SET contenido=@contenido, id_plantilla=@plantilla, id_tipo=@tipo, orden=@orden WHERE nombre=@nombre AND id_plantilla=@plantilla AND id_tipo=@tipo";
                }
            }

            try
            {
                conn.Open();
                SqlCommand cm = new SqlCommand(sqlcom, conn);
                cm.Parameters.AddWithValue("@nombre", nomobjeto);
                cm.Parameters.AddWithValue("@plantilla", plantilla);
                cm.Parameters.AddWithValue("@tipo", tipo);
                SqlDataReader dr = cm.ExecuteReader();
                // Returning from inside try still runs finally, so the connection is closed before
                // the caller gets the command. Only whether a row exists matters here, not its
                // values.
                if  (dr.Read())
                {    
                    return crearComando(sqlupdate, nomobjeto, contenido, plantilla, tipo, orden);
                }
                else
                {
                    return crearComando(sqladd, nomobjeto, contenido, plantilla, tipo, orden);
                }
            }
            catch (SqlException e)
            {
                // Writing here also stops BGuardar_Click from publishing. null is then returned,
                // and that web part is skipped.
                lblinfo2.Text = "Error guardando de los datos : " + e;
            }
            finally
            {
                conn.Close();
            }
             return null;
        }

        /// <summary>
        /// Returns null for an empty statement. Otherwise the command carries all five parameters
        /// whichever statement it is, with a null content sent as DBNull. No connection is
        /// attached, so the caller must set one.
        /// </summary>
        private SqlCommand crearComando(string sql, string nomobjeto, string contenido, int plantilla, int tipo, int orden)
        {
            if (sql == "")
                return null;

            SqlCommand cm = new SqlCommand(sql);
            cm.Parameters.AddWithValue("@nombre", nomobjeto);
            cm.Parameters.AddWithValue("@contenido", (object)contenido ?? DBNull.Value);
            cm.Parameters.AddWithValue("@plantilla", plantilla);
            cm.Parameters.AddWithValue("@tipo", tipo);
            cm.Parameters.AddWithValue("@orden", orden);
            return cm;
        }

        /// <summary>
        /// Copies the editor text into the label picked in ListaPartes, values 1 to 5, while value
        /// 0 is reported as no choice. Any other value changes no label but still clears lblinfo.
        /// The labels reach the database only when BGuardar is pressed.
        /// </summary>
        protected void BRT_Click(object sender, EventArgs e)
        {
            string valorlista = ListaPartes.SelectedValue;
            if(valorlista != "0"){
                switch(ListaPartes.SelectedValue)  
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
        /// Shows the selected template's description from the Plantilla table, with trailing spaces
        /// removed before display.
        /// </summary>
        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            int plantilla = ListaPlantillas.SelectedIndex+1;
            string textotitulo = null;

            lblinfo.Text = "";
            string sql = "SELECT descripcion FROM Plantilla WHERE id_plantilla = @plantilla";
            try
            {
                conn.Open();
                
                SqlCommand cm = new SqlCommand(sql, conn);
                cm.Parameters.AddWithValue("@plantilla", plantilla);
                SqlDataReader dr = cm.ExecuteReader();

                if (dr.Read())
                {
                    textotitulo = dr["descripcion"] as string;
                    textotitulo = textotitulo.TrimEnd(' ');

                    DescripcionPlantilla.Text = textotitulo;
                }
                else
                {
                    // When no Plantilla row exists for that id, the old description stays on
                    // screen and the problem is reported in lblinfo.
                    lblinfo.Text = "Error: Fallo en descripción plantilla";
                }

                dr.Close();
            }
            catch (SqlException ex)
            {
               lblinfo.Text = "No se pudo cargar descripción de plantilla" + ex.Message;
            }
            finally
            {
                conn.Close();
            }    
        }

        /// <summary>
        /// Fills the labels from the sections of one template whose type has the given name in
        /// Tipos, in orden order. Rows whose nombre isn't lbl1 to lbl5 are ignored, and if two rows
        /// share a nombre the later one overwrites the label. A label with no row keeps its current
        /// text; all five are cleared only when the query returns nothing at all.
        /// </summary>
        protected void cargarcontenidos(int plantilla, string tipo_seccion)
        {
            SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            
            string sql = "SELECT Secciones.nombre, Secciones.contenido FROM Secciones, Plantilla, Tipos WHERE Plantilla.id_plantilla=@plantilla " + "AND Tipos.nombre=@tipo_seccion " + "AND Tipos.id_tipo=Secciones.id_tipo AND Secciones.id_plantilla=Plantilla.id_plantilla ORDER BY Secciones.orden";
            string nombre;

            try
            {
                conn.Open();
                
                SqlCommand cm = new SqlCommand(sql, conn);
                cm.Parameters.AddWithValue("@plantilla", plantilla);
                // A null type name is sent as DBNull, and comparing with NULL matches no Tipos
                // row, so the labels end up cleared.
                cm.Parameters.AddWithValue("@tipo_seccion", (object)tipo_seccion ?? DBNull.Value);
                SqlDataReader dr = cm.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        nombre = dr["nombre"] as string;
                        switch (nombre)
                        {
                            case ("lbl1"):
                                lbl1.Text = dr["contenido"] as string;
                            break;

                            case ("lbl2"):
                                lbl2.Text = dr["contenido"] as string;
                            break;

                            case ("lbl3"):
                                lbl3.Text = dr["contenido"] as string;
                            break;

                            case ("lbl4"):
                                lbl4.Text = dr["contenido"] as string;
                            break;

                            case ("lbl5"):
                                lbl5.Text = dr["contenido"] as string;
                            break;
                        }
                    }
                }
                else
                {
                    lbl1.Text = "";
                    lbl2.Text = "";
                    lbl3.Text = "";
                    lbl4.Text = "";
                    lbl5.Text = "";
                }

                dr.Close();
            }
            catch (SqlException ex)
            {
               lblinfo.Text = "No se pudo cargar la plantilla" + ex.Message;
            }
            finally
            {
                    conn.Close();
            }      
        }

        /// <summary>
        /// Reloads the Centro sections of the selected template into the labels, after the same
        /// three-second pause that saving uses.
        /// </summary>
        protected void BCargar_Click(object sender, EventArgs e)
        {
            Thread.Sleep(3000);
            int plantilla = ListaPlantillas.SelectedIndex+1;

            cargarcontenidos(plantilla,"Centro");
        }

        protected void publicar()
        {
            // Clearing first means only errors raised while publishing decide the final message.
            lblinfo2.Text = "";

            SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            string sqltipo = "SELECT nombre FROM Tipos";
            string tiposeccion;
            string finplantilla = "</body>\n</html>";

            // MapPath("~") gives the application root. The WebPublicitaria folder must already
            // exist, because StreamWriter doesn't create folders; a missing folder raises a
            // DirectoryNotFoundException, which is an IOException.
            string carpeta = Server.MapPath("~");

            bool creacion;
            bool existe = false;

            string iniplantilla = "<!DOCTYPE html>\n<html>\n<head>\n<title>WEB PUBLICITARIA</title>\n<link href=\"StilosWP.css\" rel=\"stylesheet\" type=\"text/css\" />\n</head>\n<body>\n";
            
            int plantilla = ListaPlantillas.SelectedIndex+1;
            string ficheroplantilla = carpeta + "\\WebPublicitaria\\Default.html";

            // This truncates the file and starts it with the head and the opening body tag. If
            // that fails, nothing else is written.
            creacion = agregarContenidoInicial(ficheroplantilla,iniplantilla);
            if (creacion)
            {
                try
                {
                    conn.Open();
                    // The type query has no ORDER BY, so sections go into the file in whatever
                    // order the server returns Tipos rows. recuperarContenido uses its own
                    // connection, since this one is busy with the open reader.
                    SqlCommand cm = new SqlCommand(sqltipo, conn);
                    SqlDataReader dr = cm.ExecuteReader();

                    while (dr.Read())
                    {
                        tiposeccion = dr["nombre"] as string;
                        tiposeccion = tiposeccion.TrimEnd(' ');

                        // recuperarContenido returns true only for PIE with at least one row, a
                        // case that already wrote the closing body and html tags.
                        creacion = recuperarContenido(plantilla,tiposeccion, ficheroplantilla);
                        if (creacion)
                            existe = true;
                    }
                    
                    dr.Close();
                    // lblinfo2 is still empty here only if no append or section query failed.
                    if (lblinfo2.Text == "")
                        lblinfo2.Text = "Guardado con exito";
                }
                catch (SqlException er)
                {
                    lblinfo2.Text = "Error publicando : " + er;
                }
                finally
                {
                    conn.Close();
                }

                // When no PIE block closed the document, the closing tags are appended here
                // instead, so they come from one place or the other.
                if (!existe)
                {
                    creacion = agregarContenido(ficheroplantilla,finplantilla);
                    if (!creacion)
                        lblinfo2.Text = "Error: Fallo al crear/publicar final de fichero.";
                }
            }
        }
        
        /// <summary>
        /// Appends one section type's content for a template to the file, one line per row in
        /// orden, wrapped in tags chosen by the type name. It then appends the matching closing
        /// tags once after the last row. Nothing is written when the type has no rows.
        /// </summary>
        private bool recuperarContenido(int plantilla, string tipo_seccion, string fichero)
        {
            string contenido = null;
            string extra = null;
            bool creacion = true;
            bool comprobacion = false;

            // i counts rows written so far. It decides which row gets the opening wrapper and, for
            // Cabecera, the heading level.
            int i = 0;

            SqlConnection conn = new SqlConnection(@"Data Source=localhost\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            
            string sql = "SELECT Secciones.contenido FROM Secciones, Plantilla, Tipos WHERE Plantilla.id_plantilla=@plantilla " + "AND Tipos.nombre=@tipo_seccion " + "AND Tipos.id_tipo=Secciones.id_tipo AND Secciones.id_plantilla=Plantilla.id_plantilla ORDER BY Secciones.orden";
            
            try
            {
                conn.Open();
                
                SqlCommand cm = new SqlCommand(sql, conn);
                cm.Parameters.AddWithValue("@plantilla", plantilla);
                cm.Parameters.AddWithValue("@tipo_seccion", (object)tipo_seccion ?? DBNull.Value);
                SqlDataReader dr = cm.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        contenido = dr["contenido"] as string;
                        //Limpiar espacios en blanco a la derecha
                        contenido = contenido.TrimEnd(' ');

                        // For a type name not in this switch, rows are written as stored. Since
                        // extra stays null, the closing step then writes only an empty line.
                        switch (tipo_seccion)
                        {
                            case ("Cabecera"):
                                // Example with two Cabecera rows A and B: the first is written as
                                // header, hgroup and h1 A, the second as h2 B. After the loop,
                                // hgroup and header are closed.
                                contenido = "<h" + (i + 1) + ">" + contenido + "</h" + (i + 1) + ">" + "\n";
                                if (i == 0)
                                    extra = "<header>" + "\n" + "<hgroup>" + "\n";
                                else
                                    extra = "";
                                contenido = extra + contenido ;
                                i++;
                            break;

                            case ("CentroIzqda"):
                                contenido = "<section>" + contenido + "</section>" + "\n";
                                if (i == 0)
                                    extra = "<aside>" + "\n";
                                else
                                    extra = "";
                                contenido = extra + contenido ;
                                i++;
                            break;

                            case ("Centro"):
                                contenido = "<article>" + contenido + "</article>" + "\n";
                                if (i == 0)
                                    extra = "<section>" + "\n";
                                else
                                    extra = "";
                                contenido = extra + contenido ;
                                i++;
                            break;

                            case ("Centrodrcha"):
                                // Same wrapping as CentroIzqda: each row is a section, and all
                                // rows sit inside one aside.
                                contenido = "<section>" + contenido + "</section>" + "\n";
                                if (i == 0)
                                    extra = "<aside>" + "\n";
                                else
                                    extra = "";
                                contenido = extra + contenido ;
                                i++;
                            break;

                            case ("PIE"):
                                // PIE rows get no wrapper of their own. This flag tells publicar
                                // that the closing body and html tags are written below.
                                comprobacion = true;  
                                if (i == 0)
                                    extra = "<footer>"  + "\n";
                                else
                                    extra = "";
                                contenido = extra + contenido ;
                                i++;
                            break;
                        }
                        //Se guarda en la plantilla el contenido recuperado de la bd
                        
                        creacion = agregarContenido(fichero, contenido);
                        // A failed append is recorded in lblinfo2, but the loop goes on with the
                        // next row.
                        if (!creacion)
                            lblinfo2.Text = "Error: Fallo al crear/publicar sección " + tipo_seccion + " en la plantilla.\n";
                    }

                    // Closing tags are appended only inside the HasRows branch, so a type without
                    // rows leaves no unmatched tags.
                    dr.Close();
                    switch (tipo_seccion)
                    {
                        case ("Cabecera"):
                            extra = "</hgroup>" + "\n" + "</header>" + "\n";
                        break;

                        case ("CentroIzqda"):
                            extra = "</aside>" + "\n";
                        break;
                        
                        case ("Centro"):
                            extra = "</section>" + "\n";
                        break;
                        
                        case ("Centrodrcha"):
                            extra = "</aside>" + "\n";
                        break;
                        
                        case ("PIE"):
                            // PIE also closes body and html, which is why publicar skips its own
                            // closing text when this ran.
                            extra = "</footer>" + "\n" + "</body>" + "\n" + "</html>" + "\n";
                        break;

                    }
                    creacion = agregarContenido(fichero, extra);
                    if (!creacion)
                        lblinfo2.Text = "Error: Fallo al crear/publicar sección " + tipo_seccion + " en la plantilla.\n";
                }
            }
            catch (SqlException ex)
            {
                lblinfo2.Text = "Error: Fallo al crear/publicar plantilla.\n" + ex.Message;
            }
            finally
            {
                conn.Close();
            }
            
            return comprobacion;
        }

        /// <summary>
        /// Opens the file in append mode on each call, writes the text plus a line break, and
        /// closes it. An IOException is reported in lblinfo2 and makes the method return false.
        /// </summary>
        private bool agregarContenido(string fichero, string contenido)
        {
            try
            {
                StreamWriter file = new StreamWriter(fichero,true);
                file.WriteLine(contenido);
                file.Close();
            }
            catch (IOException ex)
            {
                lblinfo2.Text = "Error: Fallo al crear/publicar plantilla.\n" + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like agregarContenido but without append, so an existing file is overwritten.
        /// publicar calls it first to start the page afresh.
        /// </summary>
        private bool agregarContenidoInicial(string fichero, string contenido)
        {
            try
            {
                StreamWriter file = new StreamWriter(fichero);
                file.WriteLine(contenido);
                file.Close();
            }
            catch (IOException ex)
            {
                lblinfo2.Text = "Error: Fallo al crear/publicar plantilla.\n" + ex.Message;
                return false;
            }
            return true;
        }

    }
}
