// Stand-in for Microsoft.AspNet.FriendlyUrls, which no package registry here serves: only the members
// the site calls. EnableFriendlyUrls adds a route that serves an extensionless URL with the .aspx page
// of that name, when that file exists; IsMobileView asks the browser capabilities.
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;

namespace Microsoft.AspNet.FriendlyUrls
{
    public static class RouteCollectionExtensions
    {
        public static void EnableFriendlyUrls(this RouteCollection routes)
        {
            routes.Add(new FriendlyUrlRoute());
        }
    }

    class FriendlyUrlRoute : RouteBase
    {
        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            string ruta = httpContext.Request.AppRelativeCurrentExecutionFilePath;
            if (ruta == null || ruta == "~/" || VirtualPathUtility.GetExtension(ruta) != "")
                return null;
            string pagina = ruta.TrimEnd('/') + ".aspx";
            if (!HostingEnvironment.VirtualPathProvider.FileExists(pagina))
                return null;
            return new RouteData(this, new PageRouteHandler(pagina, false));
        }

        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
        {
            return null;
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public static class WebFormsFriendlyUrlResolver
    {
        public static bool IsMobileView(HttpContextBase httpContext)
        {
            return httpContext.Request.Browser.IsMobileDevice;
        }
    }
}
