/*
 * Works out whether the request is in the mobile or desktop view and builds a link to the
 * FriendlyUrls switch-view route for the other view. The link carries the current raw URL as
 * ReturnUrl, so switching brings the visitor back to the same page.
 */
using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace GCAplicacionWeb
{
    public partial class ViewSwitcher : UserControl
    {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            var isMobile = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));

            CurrentView = isMobile ? "Mobile" : "Desktop";
            AlternateView = isMobile ? "Desktop" : "Mobile";

            const string switchViewRouteName = "AspNet.FriendlyUrls.SwitchView";
            var switchViewRoute = RouteTable.Routes[switchViewRouteName];
            // Without this route GetRouteUrl cannot build the link, and SwitchUrl stays null once
            // the control is hidden.
            if (switchViewRoute == null)
            {
                // Hide the view switcher if friendly URLs isn't correctly configured
                Visible = false;
                return;
            }

            var switchUrl = GetRouteUrl(switchViewRouteName, new { newView = AlternateView });
            // For example, from the desktop view of /Login.aspx the link asks for newView Mobile
            // and appends ReturnUrl=%2fLogin.aspx.
            switchUrl = switchUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl); ;
            SwitchUrl = switchUrl;
        }
    }
}
