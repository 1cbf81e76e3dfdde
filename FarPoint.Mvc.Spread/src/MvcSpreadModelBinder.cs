/*
 * Binds action parameters of FpSpread type, using the parameter name as the spread ID, and hands
 * every other type to the default MVC binder. When the posted form carries that spread's prefixed
 * view state, the spread is rebuilt by running a WebForms page over a temporarily rewritten form.
 * Otherwise, if create was requested, a fresh spread is made and the controller's handlers are
 * attached. The group given through the constructor is stored on the spread and recorded as its
 * declared group in the request's SpreadViewData.
 */
using System;
using System.Collections.Generic;

using System.Text;
using FarPoint.Web.Spread;
using System.Web.Mvc;
using System.Reflection;
using System.Web.UI;
using System.IO;
using System.Web;
using System.Web.Compilation;

namespace FarPoint.Mvc.Spread
{
    public class MvcSpreadModelBinder : DefaultModelBinder
    {
        private bool create;//default: false
        private string group;

        public MvcSpreadModelBinder()
            : base()
        {
        }

        public MvcSpreadModelBinder(bool create)
        {
            this.create = create;
        }

        internal MvcSpreadModelBinder(string group, bool create)
        {
            this.create = create;
            this.group = group;
        }

        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            if (bindingContext == null)
            {
                throw new ArgumentNullException("bindingContext");
            }

            if (typeof(FpSpread).IsAssignableFrom(bindingContext.ModelType))
            {
                string internalSpreadId = bindingContext.ModelName; //the internal Spread ID

                // The declaration is recorded even when no spread is returned, so later code can
                // tell the ID was bound.
                controllerContext.Controller.ViewData.SpreadViewData().NotifyDeclaration(internalSpreadId, group);

                // Example: a parameter named "spread1" reads the form field "spread1__VIEWSTATE".
                var viewState = controllerContext.HttpContext.Request.Form[internalSpreadId + "__VIEWSTATE"];

                if (viewState != null)
                {
                    FpSpread fpSpread = new FpSpread(internalSpreadId, controllerContext, true);
                    fpSpread.GroupName = group;
                    fpSpread.EventBroker = new SpreadEventBroker(fpSpread);

                    _MvcSpreadPage_Default realPage = (_MvcSpreadPage_Default)BuildManager.CreateInstanceFromVirtualPath(_MvcSpreadPage_Default.AbsoluteVirtualPath, typeof(_MvcSpreadPage_Default));
                    realPage.InitializeSpread(fpSpread);

                    StringBuilder sb = new StringBuilder();
                    StringWriter writer = new StringWriter(sb);
                    HttpResponse response = new HttpResponse(writer);

                    var context = HttpContext.Current;
                    {
                        var form = context.Request.Form;
                        // The form collection is read-only; setting its non-public IsReadOnly flag
                        // by reflection lets the spread's prefixed fields be copied under the
                        // standard WebForms names the page reads.
                        form.GetType().GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, false, null);
                        try
                        {
                            context.Request.Form["__VIEWSTATE"] = viewState;
                            context.Request.Form["__EVENTVALIDATION"] = context.Request.Form[internalSpreadId + "__EVENTVALIDATION"];

                            // The page writes into a StringWriter-backed response, so its output
                            // stays out of the real response.
                            HttpContext processRequestContext = new HttpContext(context.Request, response);
                            // The new context shares the current request, and the current session
                            // is placed in its Items under "AspSession".
                            processRequestContext.Items["AspSession"] = context.Session;

                            realPage.ProcessRequest(processRequestContext);
                            fpSpread.IsCallingFromModelBinder = false;
                            fpSpread.ResetRequiresPostBack();
                        }
                        finally
                        {
                            // The borrowed fields are removed and the collection is locked again,
                            // even when the page throws, so other binders see the original form.
                            context.Request.Form.Remove("__VIEWSTATE");
                            context.Request.Form.Remove("__EVENTVALIDATION");
                            form.GetType().GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true, null);
                        }
                    }
                    fpSpread.ApplyChangesToView();
                    return fpSpread;
                }
                else if (create)
                {
                    FpSpread fpSpread = new FpSpread(internalSpreadId, 1, controllerContext, null);
                    fpSpread.GroupName = group;

                    var broker = new SpreadEventBroker(fpSpread);
                    // Only this branch maps the controller's handlers; the posted-state branch
                    // only attaches a new broker to the spread.
                    broker.DoMappingEventHandlers(controllerContext.Controller);

                    fpSpread.ApplyChangesToView();

                    return fpSpread;
                }
                // With no posted state and create not set, the parameter binds to null.
                return null;
            }

            return base.BindModel(controllerContext, bindingContext);
        }

    }

}
