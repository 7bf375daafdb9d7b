namespace GCAplicacionWeb
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel PanelLogin;
        protected global::System.Web.UI.WebControls.TextBox TBAccesoNombre;
        protected global::System.Web.UI.WebControls.TextBox TBAccesoPassword;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.Button BIniciarSesion;
        protected global::System.Web.UI.WebControls.Label lblError;
    }
}
