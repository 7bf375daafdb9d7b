namespace GCAplicacionWeb
{
    public partial class Configuracion
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel PanelLogin;
        protected global::System.Web.UI.WebControls.TextBox TBSmtp;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVNombre;
        protected global::System.Web.UI.WebControls.TextBox TBMail;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox TBPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVPassword;
        protected global::System.Web.UI.WebControls.Label lblOK;
        protected global::System.Web.UI.WebControls.Button BGuardar;
        protected global::System.Web.UI.WebControls.Button BSalir;
        protected global::System.Web.UI.WebControls.Label lblError;
    }
}
