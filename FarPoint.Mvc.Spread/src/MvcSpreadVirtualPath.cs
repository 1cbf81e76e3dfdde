/*
 * Serves a fixed in-memory .aspx page through ASP.NET's virtual path system. AppInitialize
 * registers the provider once. FileExists, GetFile and GetCacheDependency answer for any path
 * naming that page and pass every other path to the previous provider in the chain. The page text
 * declares a server form and inherits _MvcSpreadPage_Default, the page type the model binder
 * compiles and runs to restore a spread.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

namespace FarPoint.Mvc.Spread
{
    public class MvcSpreadVirtualPathProvider : VirtualPathProvider
    {
        private static bool isInitialized = false;

        /// <summary>
        /// Prefers the non-public RegisterVirtualPathProviderInternal on the current
        /// HostingEnvironment, found by reflection; if the environment or the method is missing, or
        /// the reflective call throws, it falls back to the public RegisterVirtualPathProvider.
        /// </summary>
        public static void AppInitialize()
        {
            if (isInitialized) return;

            var provider = new MvcSpreadVirtualPathProvider();

            try
            //no duplicate registration 
            {
                HostingEnvironment env = typeof(HostingEnvironment).InvokeMember("_theHostingEnvironment",
                          BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField,
                          null, null, null) as HostingEnvironment;
                if (env != null)
                {
                    MethodInfo mi = typeof(HostingEnvironment).GetMethod(
                                     "RegisterVirtualPathProviderInternal",
                                     BindingFlags.Static | BindingFlags.NonPublic);
                    if (mi != null)
                    {
                        mi.Invoke(env, new object[] { provider });
                        isInitialized = true;
                        return;
                    }
                }
            }
            catch
            {
            }
            HostingEnvironment.RegisterVirtualPathProvider(provider);
            isInitialized = true;
        }

        public override bool FileExists(string virtualPath)
        {
            if (IsVirtualPath(virtualPath))
            {
                return true;
            }
            return base.Previous.FileExists(virtualPath);
        }

        private bool IsVirtualPath(string virtualPath)
        {
            // Matches the bare file name or any path ending in "/" followed by it, ignoring case;
            // for example, "~/any/folder/" plus the file name matches.
            return (virtualPath.Equals(MvcSpreadVirtualFile.MVC_SPREAD_VIRTUAL_FILENAME, StringComparison.OrdinalIgnoreCase)
                    || virtualPath.EndsWith("/" + MvcSpreadVirtualFile.MVC_SPREAD_VIRTUAL_FILENAME, StringComparison.OrdinalIgnoreCase));
        }

        public override VirtualFile GetFile(string virtualPath)
        {
            if (IsVirtualPath(virtualPath))
            {
                return new MvcSpreadVirtualFile(virtualPath, this);
            }
            return base.Previous.GetFile(virtualPath);
        }

        public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
        {
            if (IsVirtualPath(virtualPath))
            {
                // A dependency with no files or keys, so no change on disk invalidates the
                // compiled page.
                return new NoCacheDependency();
            }
            return base.Previous.GetCacheDependency(virtualPath, virtualPathDependencies, utcStart);
        }

        private sealed class NoCacheDependency : CacheDependency
        {
        }
    }

    internal class MvcSpreadVirtualFile : VirtualFile
    {
        internal const string MVC_SPREAD_VIRTUAL_FILENAME = "__GrapeCityMvcSpreadPage__.aspx";

        /// <summary>
        /// The form's action points back at the same file name.
        /// </summary>
        private const string MVC_SPREAD_PAGE_CONTENT =
@"<%@ Page Language=""C#"" AutoEventWireup=""true"" LinePragmas=""false"" Inherits=""FarPoint.Mvc.Spread._MvcSpreadPage_Default"" %>
<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"">
<head runat=""server"">
</head>
<body>
    <form id=""form1"" runat=""server"" action=""" + MVC_SPREAD_VIRTUAL_FILENAME + @""">
    </form>
</body>
</html>
";

        private MvcSpreadVirtualPathProvider _provider;

        public MvcSpreadVirtualFile(string virtualPath, MvcSpreadVirtualPathProvider provider)
            : base(virtualPath)
        {
            _provider = provider;
        }

        public override Stream Open()
        {
            // Only a path with a folder segment before the name gets content; a path equal to the
            // bare file name passes IsVirtualPath, but Open returns null for it.
            if (this.VirtualPath.EndsWith("/" + MVC_SPREAD_VIRTUAL_FILENAME, StringComparison.OrdinalIgnoreCase))
            {
                return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(MVC_SPREAD_PAGE_CONTENT));
            }

            return null;
        }

    }
}
