namespace GCAplicacionWeb
{
    public partial class MenuDiseñador
    {
        protected global::System.Web.UI.WebControls.Panel PanelMenu;
        protected global::System.Web.UI.WebControls.ImageButton ImageDiseño;
        protected global::System.Web.UI.WebControls.ImageButton ImageContenido;
    }
}
