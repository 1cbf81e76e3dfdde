/*
 * Hosts one spread control on a generated WebForms page. The spread is either handed in through
 * InitializeSpread before the page runs or, on a postback, rebuilt in OnInit from the posted event
 * source. OnInit adds it to the form and OnLoad registers it for postback data. OnLoadComplete
 * either hooks its PreRenderComplete handler or, when the model binder drives the page, unmaps
 * every event but PreRender and empties the page. All these stages share the fpSpread field.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

namespace FarPoint.Mvc.Spread
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [CLSCompliant(false)]
    public class _MvcSpreadPage_Default : Page
    {
        private FpSpread fpSpread;

        // WebForms_Mvc integration codes
        internal void InitializeSpread(FpSpread fpSpread)
        {
            // Stored before OnInit runs so that BuildControlFpSpread keeps this spread instead of
            // building one; its controller is already known here, so events are mapped at once.
            this.fpSpread = fpSpread;

            // WebForms_Mvc integration codes
            if (fpSpread.EventBroker != null)
            {
                fpSpread.EventBroker.DoMappingEventHandlers(fpSpread.Controller);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            var spread = BuildControlFpSpread();
            this.Form.Controls.Add(spread);
        }

        /// <summary>
        /// Returns the supplied spread unchanged, and returns null when none was supplied and the
        /// request is not a postback.
        /// </summary>
        private FpSpread BuildControlFpSpread()
        {
            var request = Request;
            // On a normal postback to the generated page, no spread was supplied, so one is
            // rebuilt from the posted event source ID; __FPSPREAD is checked first.
            if (this.fpSpread == null && this.IsPostBack)
            {
                string postEventSourceID = request.Form["__FPSPREAD"];
                if (string.IsNullOrEmpty(postEventSourceID))
                {
                    postEventSourceID = request.Form[Page.postEventSourceID];
                }
                if (!string.IsNullOrEmpty(postEventSourceID))
                {
                    // The posted ID becomes the new control's ID; its handlers are mapped only
                    // after its controller loads, in FpSpread_LoadControllerCompleted.
                    this.fpSpread = new FpSpread(postEventSourceID, 1, null, null);
                    this.fpSpread.EventBroker = new SpreadEventBroker(this.fpSpread);
                    this.fpSpread.LoadControllerCompleted += FpSpread_LoadControllerCompleted;
                }
            }
            return this.fpSpread;
        }

        private void FpSpread_LoadControllerCompleted(object sender, EventArgs e)
        {
            FpSpread fpSpread = (FpSpread)sender;
            if (fpSpread.EventBroker != null)
            {
                fpSpread.EventBroker.DoMappingEventHandlers(fpSpread.Controller);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // During model binding the binder manages postback registration itself.
            if (!this.fpSpread.IsCallingFromModelBinder)
            {
                this.fpSpread.RegisterRequiresPostBack();
            }
        }

        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);

            var events = this.fpSpread.EventBroker;

            //Keep PreRender event handlers
            //remove all event handlers other then PreRender
            if (this.fpSpread.IsCallingFromModelBinder && events != null)
            {
                var eventsToBeRemoved = events.GetMappedEventList(x => x != SpreadBindingEvent.PreRender);

                events.UnmapEvents(eventsToBeRemoved);
                events = null;

                // The PreRenderComplete hook is detached and the field cleared, so the spread is
                // dropped from this page together with the controls added in OnInit.
                this.PreRenderComplete -= this.fpSpread.Page_PreRenderComplete;
                this.fpSpread = null;
                this.Controls.Clear();
            }
            else if (!this.fpSpread.IsCallingFromModelBinder)
            {
                // Removing before adding keeps the handler from being attached twice.
                this.PreRenderComplete -= this.fpSpread.Page_PreRenderComplete;
                this.PreRenderComplete += this.fpSpread.Page_PreRenderComplete;
            }
        }


        /// <summary>
        /// Resolved from the application root because of the "~/" prefix.
        /// </summary>
        internal static string AbsoluteVirtualPath
        {
            get
            {
                return "~/" + MvcSpreadVirtualFile.MVC_SPREAD_VIRTUAL_FILENAME;
            }
        }

    }
}
