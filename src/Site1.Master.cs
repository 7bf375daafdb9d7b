/*
 * Gates every page that uses this master on a role kept in session: without Session["Permiso"] the
 * request is sent to Default.aspx. Otherwise it greets Session["Usuario"] and shows the
 * configuration link only to ADMINISTRADOR. Its links send each role to its own menu page, clear
 * the session, or open Configuracion.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GCAplicacionWeb
{
    public partial class Site1 : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            String permiso1 = (String)Session["Permiso"];
            String usuario1 = (String)Session["Usuario"];

            // Response.Redirect ends the response here, so pages using this master do not render
            // for a visitor without a role.
            if (permiso1 == null)
                Response.Redirect("Default.aspx");



            // The user name is HTML-encoded before it enters the Literal, so markup in a name
            // shows as plain text.
            Sesion_usuario.Text = "Hola " + HttpUtility.HtmlEncode(usuario1);


            if (permiso1 == "ADMINISTRADOR")
            {
                LinkBConfig.Visible = true;
            }
            else
            {
                LinkBConfig.Visible = false;
            }




        }

        protected void Inicio_Click(object sender, EventArgs e)
        {
            String permiso1 = (String)Session["Permiso"];

            if (permiso1 != null)
            {
                // A role other than the three listed redirects nowhere, leaving the user on the
                // current page.
                switch (permiso1)
                {
                    case "ADMINISTRADOR":
                        LinkBConfig.Visible = true;
                        Response.Redirect("MenuAdmin.aspx");
                        break;
                    case "DISEÑADOR":
                        LinkBConfig.Visible = false;
                        Response.Redirect("MenuDiseñador.aspx");
                        break;
                    case "REDACTOR":
                        LinkBConfig.Visible = false;
                        Response.Redirect("MenuRedactor.aspx");
                        break;
                }
            }
            
        }

        protected void CerrarSesion_Click(object sender, EventArgs e)
        {
            // Clear removes the stored role and name, so any later page built on this master
            // redirects to Default.aspx until a role is stored again.
            Session.Clear();
            Response.Redirect("Default.aspx");
        }

        protected void LinkBConfig_Click(object sender, EventArgs e)
        {
            Response.Redirect("Configuracion.aspx");
        }
    }
}
