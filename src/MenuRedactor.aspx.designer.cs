namespace GCAplicacionWeb
{
    public partial class MenuRedactor
    {
        protected global::System.Web.UI.WebControls.Panel PanelMenu;
        protected global::System.Web.UI.WebControls.ImageButton ImageContenido;
    }
}
