/*
 * Code-behind for a menu page whose only server action sends the user to Configuracion.aspx; the
 * load and BIUsuario_Click handlers are empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GCAplicacionWeb
{
    public partial class MenuAdmin : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void BIUsuario_Click(object sender, EventArgs e)
        {
        }

        protected void LinkBConfig_Click(object sender, EventArgs e)
        {
            Response.Redirect("Configuracion.aspx");
        }
    }
}
