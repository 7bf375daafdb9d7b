namespace GCAplicacionWeb
{
    public partial class Diseño
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartManager WebPartManager1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected global::System.Web.UI.WebControls.Table Table1;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone Elementos;
        protected global::System.Web.UI.WebControls.Label lbl1;
        protected global::System.Web.UI.WebControls.Label lbl2;
        protected global::System.Web.UI.WebControls.Label lbl3;
        protected global::System.Web.UI.WebControls.Label lbl4;
        protected global::System.Web.UI.WebControls.Label lbl5;
        protected global::System.Web.UI.WebControls.DropDownList ListaPlantillas;
        protected global::System.Web.UI.WebControls.TextBox DescripcionPlantilla;
        protected global::System.Web.UI.WebControls.Button BGuardar;
        protected global::System.Web.UI.WebControls.Button BEliminar;
        protected global::System.Web.UI.WebControls.Button BPublicar;
        protected global::System.Web.UI.UpdateProgress UpdateProgress1;
        protected global::System.Web.UI.WebControls.TableCell h;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone Cabecera;
        protected global::System.Web.UI.WebControls.Table Table2;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone MedioIzqda;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone Medio;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone MedioDcha;
        protected global::System.Web.UI.WebControls.Table Table3;
        protected global::Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone Pie;
        protected global::System.Web.UI.WebControls.Label lblinfo2;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox RichTextBox;
        protected global::System.Web.UI.WebControls.Button BRT;
        protected global::System.Web.UI.WebControls.Label info;
        protected global::System.Web.UI.WebControls.DropDownList ListaPartes;
        protected global::System.Web.UI.WebControls.Label lblinfo;
    }
}
