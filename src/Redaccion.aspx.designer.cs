namespace GCAplicacionWeb
{
    public partial class Redaccion
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartManager WebPartManager1;
        protected global::System.Web.UI.WebControls.Table Table1;
        protected global::System.Web.UI.WebControls.DropDownList ListaPlantillas;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label DescripcionPlantilla;
        protected global::System.Web.UI.WebControls.Label PDescripcion;
        protected global::System.Web.UI.WebControls.Button BCargar;
        protected global::System.Web.UI.WebControls.Button BGuardar;
        protected global::System.Web.UI.UpdateProgress UpdateProgress1;
        protected global::System.Web.UI.WebControls.TableCell h;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone Cabecera;
        protected global::System.Web.UI.WebControls.Table Table3;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone MedioIzqda;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone Medio;
        protected global::System.Web.UI.WebControls.Label lbl1;
        protected global::System.Web.UI.WebControls.Label lbl2;
        protected global::System.Web.UI.WebControls.Label lbl3;
        protected global::System.Web.UI.WebControls.Label lbl4;
        protected global::System.Web.UI.WebControls.Label lbl5;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone MedioDcha;
        protected global::System.Web.UI.WebControls.Table Table4;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone Pie;
        protected global::System.Web.UI.WebControls.Label lblinfo2;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox RichTextBox;
        protected global::System.Web.UI.WebControls.Button BRT;
        protected global::System.Web.UI.WebControls.Label info;
        protected global::System.Web.UI.WebControls.DropDownList ListaPartes;
        protected global::System.Web.UI.WebControls.Label lblinfo;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
