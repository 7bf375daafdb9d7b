/*
 * Lets an administrator view and store the SMTP server name, sender email and email password held
 * in the Configuracion table. Page_Load sends anyone whose session permission is not ADMINISTRADOR
 * back to the login page, and on the first request fills the text boxes from the table. The save
 * button updates the row whose servidor matches the typed server or inserts a new one. The update
 * button first checks the email format and then updates only matching rows. Each handler opens its
 * own connections and closes them in finally, reporting SQL errors in lblError and success in
 * lblOK.
 */
using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace GCAplicacionWeb
{
    public partial class Configuracion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The cast gives null when nobody has logged in through Default, which is where this
            // key is written.
            String permiso = (String)Session["Permiso"];
            // Any value other than exactly "ADMINISTRADOR" redirects, and Response.Redirect ends
            // the request, so CargarServidor is never reached for such users.
            if (permiso == null || permiso != "ADMINISTRADOR")
                Response.Redirect("Default.aspx");
            // Loading only on the first request keeps the values the user typed from being
            // overwritten on the postback before the click handlers read them.
            if (!IsPostBack)
                CargarServidor();
        }

        protected void BSalir_Click(object sender, EventArgs e)
        {
            Response.Redirect("MenuAdmin.aspx");
        }

        protected void BGuardar_Click(object sender, EventArgs e)
        {
            SqlConnection conexionbd = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            // A second connection is needed because the reader on conexionbd stays open while the
            // UPDATE or INSERT runs. Only one of these two is opened, and closing one that was
            // never opened does nothing.
            SqlConnection conexionbdInsert = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            SqlConnection conexionbdUpdate = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            String Smtp = this.TBSmtp.Text;
            String Mail = this.TBMail.Text;
            String Password = this.TBPassword.Text;
            // Clears any earlier message so only this attempt's outcome is shown.
            lblError.Text = "";

            String guardarDatos = "INSERT INTO Configuracion (servidor, email, contrasenya_email) VALUES (@servidor, @email, @contrasenya)";
            // Looks the row up by server name only. For example, saving with the stored server
            // updates that row, while typing a different server adds a second row.
            String consultaServidor = "SELECT servidor FROM Configuracion WHERE servidor=@servidor";
            String actualizarDatos = "UPDATE Configuracion SET email=@email, contrasenya_email=@contrasenya " +
                                    "WHERE servidor=@servidor";

            try
            {
                conexionbd.Open();

                SqlCommand consultar = new SqlCommand(consultaServidor, conexionbd);
                consultar.Parameters.AddWithValue("@servidor", Smtp);
                SqlDataReader lectorContrasenyas = consultar.ExecuteReader();

                // If a row with this server exists, its email and password are overwritten.
                // Otherwise a new row is inserted. The email is stored as typed here.
                if(lectorContrasenyas.Read()){
                    conexionbdUpdate.Open();
                    SqlCommand consulta = new SqlCommand(actualizarDatos, conexionbdUpdate);
                    consulta.Parameters.AddWithValue("@email", Mail);
                    consulta.Parameters.AddWithValue("@contrasenya", Password);
                    consulta.Parameters.AddWithValue("@servidor", Smtp);
                    consulta.ExecuteNonQuery();
                    this.lblOK.Text = "Datos actualizados";
                    conexionbdUpdate.Close();
                }
                else
                {
                    conexionbdInsert.Open();
                    SqlCommand consulta = new SqlCommand(guardarDatos, conexionbdInsert);
                    consulta.Parameters.AddWithValue("@servidor", Smtp);
                    consulta.Parameters.AddWithValue("@email", Mail);
                    consulta.Parameters.AddWithValue("@contrasenya", Password);
                    consulta.ExecuteNonQuery();
                    this.lblOK.Text = "Datos guardados";
                    conexionbdInsert.Close();
                }            
   
            }
            catch (SqlException ex)
            {
                // The SqlException text is appended directly after the fixed message.
                lblError.Text = "No se ha podido guardar la configuración." + ex.Message;
            }
            finally
            {
                // Runs on success and on error, so every connection created above is released.
                conexionbd.Close();
                conexionbdUpdate.Close();
                conexionbdInsert.Close();
            }
        }

        protected void BActualizar_Click(object sender, EventArgs e)
        {
            SqlConnection conexionbd = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            String Smtp = this.TBSmtp.Text;
            String Mail = this.TBMail.Text;
            String Password = this.TBPassword.Text;
            lblError.Text = "";

            // No database call is made unless the email passes the format check.
            if (IsValidEmail(Mail))
            {
                String actualizarDatos = "UPDATE Configuracion SET email=@email, contrasenya_email=@contrasenya " +
                                    "WHERE servidor=@servidor";

                try
                {
                    conexionbd.Open();
                    SqlCommand consulta = new SqlCommand(actualizarDatos, conexionbd);
                    consulta.Parameters.AddWithValue("@email", Mail);
                    consulta.Parameters.AddWithValue("@contrasenya", Password);
                    consulta.Parameters.AddWithValue("@servidor", Smtp);
                    // Only rows whose servidor equals the typed server are changed.
                    consulta.ExecuteNonQuery();
                    this.lblOK.Text = "Datos actualizados";
                }
                catch (SqlException ex)
                {
                    lblError.Text = "No se ha podido actualizar la configuracion." + ex.Message;
                }
                finally
                {
                    conexionbd.Close();
                }
            }
            else
            {
                lblError.Text = "Formato de email incorrecto";
            }
        }

        //Valida que el string pasado es un email valido
        public static bool IsValidEmail(string strMailAddress)
        {
            return Regex.IsMatch(strMailAddress, @"^(?(\"")(\"".+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");
        }

        /// <summary>
        /// Reads whichever row the query returns first. The query has no ORDER BY, so when several
        /// rows exist, which one is shown is not fixed.
        /// </summary>
        protected void CargarServidor()
        {
            SqlConnection conexionbd = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            lblError.Text = "";

            String consultarDatos= "SELECT servidor, email, contrasenya_email FROM Configuracion";

            try
            {
                conexionbd.Open();
                SqlCommand consulta = new SqlCommand(consultarDatos, conexionbd);
                SqlDataReader lectorDatos = consulta.ExecuteReader();

                // An empty table leaves the text boxes as they are, with no message.
                if (lectorDatos.Read())
                {
                    // "as String" turns a NULL column into null instead of throwing.
                    TBSmtp.Text = lectorDatos["servidor"] as String;
                    TBMail.Text = lectorDatos["email"] as String;
                    TBPassword.Text = lectorDatos["contrasenya_email"] as String;
                }
            }
            catch (SqlException ex)
            {
                lblError.Text = "No se ha podido cargar la configuracion." + ex.Message;
            }
            finally
            {
                conexionbd.Close();
            }
        }




    }
}
