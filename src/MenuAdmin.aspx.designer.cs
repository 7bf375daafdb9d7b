namespace GCAplicacionWeb
{
    public partial class MenuAdmin
    {
        protected global::System.Web.UI.WebControls.Panel PanelMenu;
        protected global::System.Web.UI.WebControls.ImageButton ImageUsuarios;
        protected global::System.Web.UI.WebControls.ImageButton ImageDiseño;
        protected global::System.Web.UI.WebControls.ImageButton ImageContenido;
    }
}
