namespace FarPoint.Mvc.Spread
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    /// <summary>
    /// Extensions methods for FpSpread
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static class FpSpreadExtensions
    {
        /// <summary>
        /// Renders a Spread component with the specified id.
        /// </summary>
        /// <param name="html">The HTML helper.</param>
        /// <param name="id">The id of the spread to render.</param>
        /// <param name="action">The optional Action delegate that configures the FpSpread.</param>
        /// <returns>
        /// An HTML encoded <see cref="MvcHtmlString" /> the Spread component.
        /// </returns>
        public static MvcHtmlString FpSpread(this HtmlHelper html, string id, Action<FpSpread> action = null)
        {
            // Public callers always get a single sheet; other sheet counts come only through the
            // internal overload.
            return FpSpread(html, id, 1, action);
        }

        internal static MvcHtmlString FpSpread(this HtmlHelper html, string id, int sheetCount, Action<FpSpread> action = null)
        {
            // A grid already registered in the view data for this id is reused, so only the
            // current view context is attached to it before rendering.
            FpSpread fps = html.ViewData.SpreadViewData().GetSpread(id);
            if (fps == null)
            {
                fps = new FpSpread(id, sheetCount, null, html.ViewContext, false);
                SpreadViewData spreadViewData = html.ViewContext.ViewData.SpreadViewData();
                if (!spreadViewData.IsDeclared(id))
                {
                    fps.EventBroker = new SpreadEventBroker(fps);
                }
                else
                {
                    // A declared id takes its event group name from the view data before the
                    // broker is created, so the broker sees the grid's group.
                    fps.GroupName = spreadViewData.GetEventGroupName(id);
                    fps.EventBroker = new SpreadEventBroker(fps);
                }
            }
            else
            {
                fps.SetViewContext(html.ViewContext);
            }
            // The optional action, which may be null, is handed to Render.
            return fps.Render(action);
        }
    }

}
