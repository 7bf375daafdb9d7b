namespace GCAplicacionWeb
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    internal static class AuthConfig
    {
        /// <summary>
        /// Registers no external login providers; the body is empty, so calling it changes nothing.
        /// </summary>
        public static void RegisterOpenAuth()
        {
            // To let users of this site log in using their accounts from other sites such as Microsoft, Facebook, and Twitter,
            // you must update this site. For more information visit http://go.microsoft.com/fwlink/?LinkID=252166
        }
    }
}
