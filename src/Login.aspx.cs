/*
 * Manages rows of the Usuarios table from a page with a grid, name and email text boxes, a
 * permission drop-down and add, delete and modify buttons. Selecting a grid row copies its values
 * into the edit controls. Each button then reads those controls and runs a SELECT to learn whether
 * the name exists. It then runs its INSERT, DELETE or UPDATE on a second connection and writes any
 * result or error text to lblError. Every button handler rebinds GridView1 at the end so the grid
 * shows the table as it now is, and the add and modify paths share IsValidEmail for email checks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Web.Configuration;

namespace GCAplicacionWeb
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Does no work on load; the page acts only in the selection and button handlers below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void SqlDataSource1_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
        {

        }

        /// <summary>
        /// Copies the selected row into the edit fields so that a following delete or modify acts
        /// on that user. Cells 1 to 3 are read as name, email and permission text and are
        /// HTML-decoded first, so &amp;amp; in the grid comes back as &amp;.
        /// </summary>
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {

            GridViewRow selectedRow = GridView1.SelectedRow;
            TBNombre.Text = HttpUtility.HtmlDecode(selectedRow.Cells[1].Text);
            TBMail.Text = HttpUtility.HtmlDecode(selectedRow.Cells[2].Text);
            string permiso = HttpUtility.HtmlDecode(selectedRow.Cells[3].Text);
            // Checks exactly the first three drop-down items, so the list needs at least three. A
            // matching item becomes selected, and with no match the earlier selection stays.
            for (int i = 0; i <= 2; i++)
            {
                if (DropDownListPermiso.Items[i].Text == permiso)
                {
                    DropDownListPermiso.SelectedIndex = i;
                }
            }
            
        }

        /// <summary>
        /// Creates a user with the typed name and email, the chosen permission and the initial
        /// password from the ContrasenyaInicial app setting. The insert runs only when the name is
        /// not yet in the table, the name is not empty and the email passes IsValidEmail.
        /// </summary>
        protected void BAñadir_Click(object sender, EventArgs e)
        {

            string nombre2 = null;
            // Two connections are needed because the reader from the name check stays open on the
            // first one while the write runs on the second. A single connection without multiple
            // active result sets rejects a second command while a reader is open.
            SqlConnection conn = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            SqlConnection conn1 = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");


            string nombre = TBNombre.Text;
            string password = WebConfigurationManager.AppSettings["ContrasenyaInicial"];
            string email = TBMail.Text;
            // The drop-down index is zero-based while id_permiso starts at one, so the third item
            // (index 2) is stored as 3; the item order must follow the permission ids.
            int permiso = DropDownListPermiso.SelectedIndex;
            permiso++;

            //aseguramos que el mensaje de error esta vacio al comprobar que inserta los datos
            lblError.Text = "";



            //Seleccionamos el nombre
            string query = "SELECT nombre FROM Usuarios WHERE nombre = @nombre";

           
            string query2 = "INSERT INTO Usuarios (nombre, contrasenya, email, id_permiso) VALUES (@nombre, @contrasenya, @email, @id_permiso)";

            // The finally block after this try always closes both connections, which also ends the
            // open reader, and rebinds GridView1 even when a step throws.
            try
            {
                conn.Open();
                conn1.Open();

                SqlCommand comm = new SqlCommand(query, conn);
                comm.Parameters.AddWithValue("@nombre", nombre);

                SqlDataReader reader = comm.ExecuteReader();
                SqlCommand comm2 = new SqlCommand(query2, conn1);
                comm2.Parameters.AddWithValue("@nombre", nombre);
                comm2.Parameters.AddWithValue("@contrasenya", password);
                comm2.Parameters.AddWithValue("@email", email);
                comm2.Parameters.AddWithValue("@id_permiso", permiso);


                //comprobamos que el nombre no exista ya
                if (reader.Read())
                {
                    nombre2 = reader["nombre"] as string;
                    // The ordinal C# comparison must also succeed; if the returned text differs
                    // from the typed name, no message is set and nothing is inserted.
                    if (nombre2 == TBNombre.Text)
                    {
                        lblError.Text = "Nombre de usuario ya existente: " + HttpUtility.HtmlEncode(nombre2);
                    }
                }
                else
                {
                    //comprobamos que el nombre no este vacio
                    if (nombre != "") {
                        //comprobamos que el mail que nos pasan tenga un formato correcto
                        if (IsValidEmail(email))
                        {
                            //si todo ha ido bien insertamos los datos
                            try
                            {
                                // Reached only for a new, non-empty name with a valid email; an
                                // empty name ends the handler with no message at all.
                                comm2.ExecuteNonQuery();
                            }
                            catch (System.Data.SqlClient.SqlException error)
                            {
                                // Insert failures get their own message here, so the outer catch
                                // reports only errors from opening the connections or running the
                                // name check.
                                lblError.Text = "Error al instertar. " + error.Message;
                            }
                        }
                        else
                        {
                            lblError.Text = "Mail con formato incorrecto.";
                        }
                        
                    }
                }

            }
            catch (System.Data.SqlClient.SqlException error)
            {
                lblError.Text = "No se ha podido registrar el usuario." + error.Message;
            }
            finally { conn.Close(); conn1.Close(); GridView1.DataBind(); }
            

        }

        /// <summary>
        /// Deletes the user named in TBNombre after a SELECT confirms the row exists. The delete
        /// runs on conn1 because the reader keeps conn busy.
        /// </summary>
        protected void BBorrar_Click(object sender, EventArgs e)
        {
            string nombre2 = null;

            SqlConnection conn = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            SqlConnection conn1 = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            string nombre = TBNombre.Text;

            //asegura que el mennsaje de error esta vacio al comprobar que borra los datos
            lblError.Text = "";


            string query = "SELECT nombre FROM Usuarios WHERE nombre = @nombre";

            string query2 = "DELETE FROM Usuarios WHERE nombre = @nombre";
            try
            {
                conn.Open();
                conn1.Open();

                SqlCommand comm = new SqlCommand(query, conn);
                comm.Parameters.AddWithValue("@nombre", nombre);

                SqlDataReader reader = comm.ExecuteReader();
                SqlCommand comm2 = new SqlCommand(query2, conn1);
                comm2.Parameters.AddWithValue("@nombre", nombre);


                //comprobamos que existe un usuario con nombre que estamos mirando
                if (reader.Read())
                {
                    nombre2 = reader["nombre"] as string;
                    // If the returned row's text differs from TBNombre, neither the delete nor any
                    // message happens.
                    if (nombre2 == TBNombre.Text)
                    {
                        //si el usuario existe lo borramos
                        try
                        {
                            lblError.Text = "";
                            comm2.ExecuteNonQuery();
                        }
                        catch (System.Data.SqlClient.SqlException error)
                        {
                            lblError.Text = "Error al borrar los datos. " + error.Message;
                        }

                    }
                }
                else
                {
                    //si el usuario no existe mostramos el error
                    lblError.Text = "El usuario no existe";
                }

            }
            catch (System.Data.SqlClient.SqlException error)
            {
                lblError.Text = "No se ha podido borrar el usuario. " + error.Message;
            }

            finally { conn.Close(); conn1.Close(); GridView1.DataBind(); }
        }

        /// <summary>
        /// Changes the email and id_permiso of an existing user found by name, leaving the name and
        /// stored password as they are. The email must pass IsValidEmail, and the permission index
        /// is shifted by one as in BAñadir.
        /// </summary>
        protected void BModificar_Click(object sender, EventArgs e)
        {
            string nombre2 = null;

            SqlConnection conn = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            SqlConnection conn1 = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            string nombre = TBNombre.Text;
            string email = TBMail.Text;
            int permiso = DropDownListPermiso.SelectedIndex;
            permiso++;

            //asegura que el mennsaje de error esta vacio al comprobar que modifica los datos
            lblError.Text = "";


            string query = "SELECT nombre FROM Usuarios WHERE nombre = @nombre";

            string query2 = "UPDATE Usuarios SET email = @email, id_permiso = @id_permiso WHERE nombre = @nombre";
            try
            {
                conn.Open();
                conn1.Open();

                SqlCommand comm = new SqlCommand(query, conn);
                comm.Parameters.AddWithValue("@nombre", nombre);

                SqlDataReader reader = comm.ExecuteReader();
                SqlCommand comm2 = new SqlCommand(query2, conn1);
                comm2.Parameters.AddWithValue("@email", email);
                comm2.Parameters.AddWithValue("@id_permiso", permiso);
                // SqlClient binds parameters by name, so adding @nombre last still fills the WHERE
                // clause.
                comm2.Parameters.AddWithValue("@nombre", nombre);


                //comprobamos que existe un usuario con nombre que estamos mirando
                if (reader.Read())
                {
                    nombre2 = reader["nombre"] as string;
                    if (nombre2 == TBNombre.Text)
                    {
                        //comprobamos que el mail esta bien escrito
                        if (IsValidEmail(email))
                        {
                            //si el usuario existe lo modificamos
                            try
                            {
                                lblError.Text = "";
                                comm2.ExecuteNonQuery();
                            }
                            catch (System.Data.SqlClient.SqlException error)
                            {
                                lblError.Text = "Error al modificar los datos. " + error.Message;
                            }
                        }
                        else
                        {
                            lblError.Text = "Mail con formato incorrecto.";
                        }

                    }
                }
                else
                {
                    //si el usuario no existe mostramos el error
                    lblError.Text = "El usuario no existe";
                }

            }
            catch (System.Data.SqlClient.SqlException error)
            {
                lblError.Text = "No se ha podido modificar el usuario. " + error.Message;
            }

            finally { conn.Close(); conn1.Close(); GridView1.DataBind(); }
        }

        /// <summary>
        /// Matches the whole string with two choices on each side of @. The part before @ is either
        /// quoted, or made of letters, digits and listed symbols with single dots that starts and
        /// ends with a letter or digit. The part after @ is either a bracketed numeric address, or
        /// dotted labels ending in 2 to 6 letters.
        /// </summary>
        public static bool IsValidEmail(string strMailAddress)
        {
            string mailRegExpression = @"^(?("")("".+?""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$";
            if (Regex.IsMatch(strMailAddress, mailRegExpression))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only writes a notice to lblError; the click starts no other work.
        /// </summary>
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            lblError.Text = "Se realizará el envio";
        }
    }
}
