namespace GCAplicacionWeb
{
    
    
    public partial class Site1
    {
        
        /// <summary>
        /// form1 control.
        /// </summary>
        /// <remarks>
        /// Campo generado automáticamente.
        /// Para modificarlo, mueva la declaración de campo del archivo del diseñador a un archivo de código subyacente.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// Inicio control.
        /// </summary>
        /// <remarks>
        /// Campo generado automáticamente.
        /// Para modificarlo, mueva la declaración de campo del archivo del diseñador a un archivo de código subyacente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton Inicio;
        
        /// <summary>
        /// CerrarSesion control.
        /// </summary>
        /// <remarks>
        /// Campo generado automáticamente.
        /// Para modificarlo, mueva la declaración de campo del archivo del diseñador a un archivo de código subyacente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton CerrarSesion;
        
        /// <summary>
        /// Sesion_usuario control.
        /// </summary>
        /// <remarks>
        /// Campo generado automáticamente.
        /// Para modificarlo, mueva la declaración de campo del archivo del diseñador a un archivo de código subyacente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal Sesion_usuario;
        
        /// <summary>
        /// LinkBConfig control.
        /// </summary>
        /// <remarks>
        /// Campo generado automáticamente.
        /// Para modificarlo, mueva la declaración de campo del archivo del diseñador a un archivo de código subyacente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.LinkButton LinkBConfig;
        
        /// <summary>
        /// MainContent control.
        /// </summary>
        /// <remarks>
        /// Campo generado automáticamente.
        /// Para modificarlo, mueva la declaración de campo del archivo del diseñador a un archivo de código subyacente.
        /// </remarks>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
