/*
 * Resets a user's password, then sends them to a menu page matching their permission. Both
 * password boxes must match; an UPDATE writes the new password for the given name, then a second
 * connection reads the user's permission name and Response.Redirect picks the page. Status and
 * errors go to lblError.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;



namespace GCAplicacionWeb
{
    public partial class RecuperarContrasenya : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

           
        }
        protected void BIniciarSesion_Click(object sender, EventArgs e)
        {
            string permiso = null;
            SqlConnection conUser = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            SqlConnection conUp = new SqlConnection("Data Source=localhost\\SQLExpress;Initial Catalog=DatosGC;Integrated Security=SSPI;Pooling=False");
            string Nombre = TBAccesoNombre.Text;
            string Password = TBAccesoPassword.Text;

            // Nothing reaches the database unless both entries are equal under an exact,
            // case-sensitive comparison.
            if (Password == TBAccesoPassword2.Text)
            {

                string sqlRegistrarUsuario = "UPDATE Usuarios SET contrasenya=@contrasenya WHERE nombre=@nombre";
                
                try
                {
                    conUp.Open();
                    SqlCommand cmd = new SqlCommand(sqlRegistrarUsuario, conUp);
                    cmd.Parameters.AddWithValue("@contrasenya", Password);
                    cmd.Parameters.AddWithValue("@nombre", Nombre);
                    // An unknown name updates no rows without raising an error; the permission
                    // lookup below is what reports that the user does not exist.
                    cmd.ExecuteNonQuery();
                    lblError.Text = "";


                    string sqlSeleccionarPermiso = "SELECT Permisos.nombre_permiso FROM Usuarios , Permisos WHERE Usuarios.id_permiso = Permisos.id_permiso AND Usuarios.nombre = @nombre";
                    try
                    {
                        conUser.Open();
                        SqlCommand cmdPermiso = new SqlCommand(sqlSeleccionarPermiso, conUser);
                        cmdPermiso.Parameters.AddWithValue("@nombre", Nombre);
                        SqlDataReader sqlrd = cmdPermiso.ExecuteReader();
                        // The permission comes from joining Usuarios to Permisos on id_permiso;
                        // only the first row is read.
                        if (sqlrd.Read())
                        {
                            permiso = sqlrd["nombre_permiso"] as string;
                            // Trailing spaces are removed so padded names still match the cases
                            // below.
                            permiso = permiso.TrimEnd(' ');
                            switch (permiso)
                            {
                                case "ADMINISTRADOR":
                                    // Response.Redirect ends the request by throwing a
                                    // ThreadAbortException, which the SqlException handlers do not
                                    // catch; the finally blocks still close both connections.
                                    Response.Redirect("MenuAdmin.aspx"); break;

                                case "DISEÑADOR":
                                    Response.Redirect("MenuDiseñador.aspx");
                                    break;

                                case "REDACTOR":
                                    Response.Redirect("MenuRedactor.aspx");
                                    break;

                                // Any other permission name leaves the user on this page with
                                // lblError already cleared, so no message appears.
                                default:
                                    break;



                            }

                        }
                        else
                        {
                            lblError.Text = "El usuario no existe.";
                        }



                    }
                    catch (SqlException ex)
                    {
                        // Reaching here means the password was already changed by the UPDATE
                        // above.
                        lblError.Text = "No se ha podido registrar el usuario."+ex.Message;
                    }
                    finally
                    {
                        conUser.Close();
                    }
                }
                catch (SqlException ex)
                {
                    lblError.Text = "No se ha podido cambiar la contraseña."+ex.Message;
                }
                finally
                {
                    conUp.Close();
                }
            }
            else
            {
                lblError.Text = "No coinciden las contraseñas.";
            }

            
        }
    }
}
