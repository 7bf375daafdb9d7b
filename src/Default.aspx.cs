/*
 * Login page for the application. Login requires both fields, finds the permission name of the
 * user whose name and password match, and stores it with the user name in session. It then
 * redirects to the menu page for that role; other pages such as Configuracion read "Permiso" to
 * decide access. The recovery link checks that the typed user name exists before sending the user
 * to the password recovery page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace GCAplicacionWeb
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void BIniciarSesion_Click(object sender, EventArgs e)
        {
            String permiso=null;
            SqlConnection conexionbd = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");

            String nombre = this.TBAccesoNombre.Text;
            String contrasenya = this.TBAccesoPassword.Text;
            lblError.Text = "";
            
            String permisoUsuario = "SELECT Permisos.nombre_permiso FROM Usuarios , Permisos WHERE Usuarios.id_permiso = Permisos.id_permiso AND Usuarios.nombre = @nombre AND Usuarios.contrasenya = @contrasenya";

            // If either box is empty, the database is never queried.
            if (this.TBAccesoNombre.Text != "" && this.TBAccesoPassword.Text != "")
            {
                try
                {
                    conexionbd.Open();
                    SqlCommand consulta = new SqlCommand(permisoUsuario, conexionbd);
                    consulta.Parameters.AddWithValue("@nombre", nombre);
                    consulta.Parameters.AddWithValue("@contrasenya", contrasenya);
                    SqlDataReader lectorPermisos = consulta.ExecuteReader();

                    if (lectorPermisos.Read())
                    { 
                        // Trailing spaces are removed so that a padded value such as "REDACTOR   "
                        // matches the case labels below.
                        permiso = (lectorPermisos["nombre_permiso"] as String).TrimEnd(' ');
                        // Session values are set before the redirect so the menu page can read
                        // them.
                        Session.Add("Permiso", permiso);
                        Session.Add("Usuario", nombre);
                        // A permission that matches none of the cases leaves the user on this
                        // page, logged in but with no message.
                        switch (permiso)
                        {
                            case "ADMINISTRADOR":
                                // Response.Redirect ends the request by throwing an exception that
                                // the SqlException catch does not handle, but the finally block
                                // still closes the connection.
                                Response.Redirect("MenuAdmin.aspx");
                                break;
                            case "DISEÑADOR":
                                Response.Redirect("MenuDiseñador.aspx");
                                break;
                            case "REDACTOR":
                                Response.Redirect("MenuRedactor.aspx");
                                break;
                        }

                    }else
                    {
                        // The same message covers both an unknown user and a wrong password.
                        lblError.Text = "El usuario no existe o contraseña incorrecta.";
                    }

                }
                catch (SqlException ex)
                {
                    lblError.Text = "No se ha podido registrar el usuario." + ex.Message;
                }
                finally
                {
                    conexionbd.Close();
                }
            }
            else
            {
                lblError.Text = "Debe ingresar nombre de usuario y contraseña.";
            }
        }


        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            SqlConnection conexionbd = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            String nombre = this.TBAccesoNombre.Text;
            String buscarUsuario = "SELECT nombre FROM Usuarios WHERE nombre = @nombre";
            SqlCommand consulta;
            SqlDataReader lectorNombre;
            // An empty name skips the query and falls through to the message below.
            if (nombre != "")
            {
                try
                {
                    conexionbd.Open();
                    consulta = new SqlCommand(buscarUsuario, conexionbd);
                    consulta.Parameters.AddWithValue("@nombre", nombre);
                    lectorNombre = consulta.ExecuteReader();
                   
                    if (lectorNombre.Read())
                    {
                        // The user name is not passed to the recovery page.
                        Response.Redirect("RecuperarContrasenya.aspx");      
                    }
                }
                catch (SqlException ex)
                {
                    lblError.Text = "No se ha podido buscar el usuario." + ex.Message;
                    // Returning here keeps the database error from being replaced by the generic
                    // message below.
                    return;
                }
                finally
                {
                    conexionbd.Close();
                }
            }
            // Reached when the name is empty or not found, because a successful redirect ends the
            // request first.
            lblError.Text = "Ingerese un nombre de usuario correcto para recuperar la contraseña.";

        }
    }
}
