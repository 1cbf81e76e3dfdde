/*
 * Sets the site up once at start: the spread path provider first, then one {controller}/{action}
 * route, so the bare root opens Home's Index.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using FarPoint.Mvc.Spread;

namespace MvcSpreadSite
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            // Serves the page the spreads render through.
            MvcSpreadVirtualPathProvider.AppInitialize();
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}", new { controller = "Home", action = "Index" });
        }
    }
}
