/*
 * Hosts the Web Forms spreadsheet control inside ASP.NET MVC views. A view calls the internal
 * Render overload, which runs the control through a generated Web Forms page into an in-memory
 * response and then rebuilds the captured HTML into one fragment for the view. Head scripts,
 * styles and links, hidden fields, script includes and startup scripts are collected in the view's
 * SpreadViewData, so several spreads on one view emit shared pieces only once. On postback the
 * controller is brought back either from a type name stored in view state or from a controller
 * instance kept in session.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Security.Permissions;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Compilation;
using System.Web.Mvc;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using FarPoint.Web.Spread;
using FarPoint.Excel;
using System.Xml.Serialization;

namespace FarPoint.Mvc.Spread
{
    /// <summary>
    /// Sealed MVC variant of the spreadsheet control. Most members either adapt Web Forms page
    /// services to an MVC view, or carry the owning controller across requests.
    /// </summary>
    public sealed class FpSpread : FarPoint.Web.Spread.FpSpread
    {
        /// <summary>
        /// Set only while a view renders the control. Script registration, CSS output and
        /// Render(Action) depend on it, and most of those paths return early when it is null.
        /// </summary>
        private ViewContext _viewContext;
        private ControllerContext _controllerContext;
        /// <summary>
        /// One-shot configuration callback passed to Render(Action). OnInit runs it and then clears
        /// it.
        /// </summary>
        private Action<FpSpread> initSettings;
        /// <summary>
        /// Raised from BeforeCallLoadViewStateOfBase once a controller has been restored, before
        /// FireInitInternal runs.
        /// </summary>
        internal event EventHandler LoadControllerCompleted;
        /// <summary>
        /// Controller restored either from session by BeforeLoadFromSession or created by
        /// LoadController from the stored type. The Controller property and AfterSaveToSession use
        /// it as a fallback.
        /// </summary>
        private IController loadedController;
        /// <summary>
        /// Unlike isCreatedFromModelBinder, this flag can be changed later through
        /// IsCallingFromModelBinder. Both start equal to the constructor argument.
        /// </summary>
        private bool isCallingFromModelBinder;
        private bool isCreatedFromModelBinder;
        private SpreadEventBroker eventBroker;
        private Type _controllerType;
        /// <summary>
        /// True only during viewPage.ProcessRequest in Render(Action). It makes
        /// Render(HtmlTextWriter) surround the control's markup with MVC_SIGNATURE markers, so the
        /// control's markup can be cut out of the full page.
        /// </summary>
        private bool write_MVC_SIGNATURE;

        /// <summary>
        /// Kept in ViewState so it round-trips. BeforeCallLoadViewStateOfBase also reads it
        /// straight from the raw saved state, before the base state is loaded.
        /// </summary>
        internal string GroupName
        {
            get { return (string)ViewState["GroupName"]; }
            set { ViewState["GroupName"] = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public FpSpread()
        {
            // Outside runtime usage, the parameterless constructor succeeds, so the control can
            // still be created in design mode. At runtime the control must be created with an id
            // and a controller context.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                throw new NotSupportedException("Empty constructor is not supported.");
            }
        }

        public FpSpread(string id, ControllerContext controllerContext)
            : this(id, controllerContext, false)
        {
        }

        internal FpSpread(string id, ControllerContext controllerContext, bool isCreatedFromModelBinder)
            : this(id, 1, controllerContext, null, isCreatedFromModelBinder)
        {
        }

        /// <summary>
        /// Sets a default size of 400 by 300 and marks the control as living in an MVC page.
        /// Tracking view state from the start means properties set after construction are saved
        /// with the control's state.
        /// </summary>
        internal FpSpread(string id, int sheetCount, ControllerContext controllerContext,
            ViewContext viewContext = null, bool createdFromModelBinder = false)
            : base(sheetCount)
        {
            ID = id;
            Width = 400;
            Height = 300;
            SetViewContext(viewContext);
            _controllerContext = controllerContext;
            isCreatedFromModelBinder = createdFromModelBinder;
            isCallingFromModelBinder = createdFromModelBinder;

            InMvcPage = true;
            EnableTrackingViewState();
        }

        #region Public properties

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override ClientIDMode ClientIDMode
        {
            get
            {
                return base.ClientIDMode;
            }

            set
            {
                base.ClientIDMode = value;
            }
        }

        /// <summary>
        /// SelectMethod, DeleteMethod, UpdateMethod and ItemType drop any assignment, so their
        /// getters keep returning the base value. InsertMethod and ClientIDMode do pass their
        /// values through.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string SelectMethod
        {
            get
            {
                return base.SelectMethod;
            }

            set
            {
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string DeleteMethod
        {
            get
            {
                return base.DeleteMethod;
            }

            set
            {
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string UpdateMethod
        {
            get
            {
                return base.UpdateMethod;
            }

            set
            {
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ItemType
        {
            get
            {
                return base.ItemType;
            }

            set
            {
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string InsertMethod
        {
            get
            {
                return base.InsertMethod;
            }

            set
            {
                base.InsertMethod = value;
            }
        }

        #endregion

        internal EventHandler Page_PreRenderComplete
        {
            get { return base.GetPage_PreRenderCompleteEventHandler(); }
        }

        /// <summary>
        /// Exposes the base flag within this assembly. When it is false, the control is treated as
        /// nested, and script registration is forwarded to the top spread.
        /// </summary>
        internal bool InMvcPage
        {
            get { return base.InMvcPage; }
            set { base.InMvcPage = value; }
        }

        internal void ResetRequiresPostBack()
        {
            base.ResetRequiresPostBack();
        }

        internal void RegisterRequiresPostBack()
        {
            base.RegisterRequiresPostBack();
        }

        /// <summary>
        /// The guard avoids calling TrackViewState twice. The constructor and OnInit both depend on
        /// tracking being on before any settings are applied.
        /// </summary>
        private void EnableTrackingViewState()
        {
            if (!IsTrackingViewState)
            {
                TrackViewState();
            }
        }

        internal void SetViewContext(ViewContext viewContext)
        {
            _viewContext = viewContext;
        }

        /// <summary>
        /// Resolution order is the controller context, then the view context, then the restored
        /// loadedController. During a postback neither context exists, so only the restored
        /// instance can answer.
        /// </summary>
        internal IController Controller
        {
            get
            {
                if (_controllerContext != null)
                {
                    return _controllerContext.Controller;
                }

                if (_viewContext != null)
                {
                    return _viewContext.Controller;
                }

                return loadedController;
            }
        }

        internal bool IsCallingFromModelBinder
        {
            get { return isCallingFromModelBinder; }
            set { isCallingFromModelBinder = value; }
        }

        internal bool IsCreatedFromModelBinder
        {
            get { return isCreatedFromModelBinder; }
        }

        internal SpreadEventBroker EventBroker
        {
            get { return eventBroker; }
            set { eventBroker = value; }
        }

        /// <summary>
        /// With no view context, this reports true, so callers treat the script as already present
        /// and skip it. A nested spread asks the top spread instead; if GetTopSpread gives no
        /// FpSpread, the answer is again true.
        /// </summary>
        private bool IsStartupScriptRegistered(Type type, string key)
        {
            if (_viewContext == null)
            {
                return true;
            }

            if (!InMvcPage)
            {
                FpSpread parentFpSpread = GetTopSpread() as FpSpread;
                return (parentFpSpread == null ? true : parentFpSpread.IsStartupScriptRegistered(type, key));
            }

            // Linear search of the view-wide list. A script counts as registered when both its
            // Type and its Key match.
            List<ScriptBlockItem> items = _viewContext.ViewData.SpreadViewData().StartupScripts;
            foreach (ScriptBlockItem item in items)
            {
                if (item.Type == type && item.Key == key)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Stores startup scripts in the view data instead of on a page. The first registration of
        /// a (type, key) pair wins, and later duplicates are ignored. Nothing is stored when there
        /// is no view context. Nested spreads hand the call to the top spread.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void RegisterStartupScript(Type type, string key, string script, bool addScriptTags)
        {
            if (_viewContext == null)
            {
                return;
            }

            if (!InMvcPage)
            {
                FpSpread parentFpSpread = GetTopSpread() as FpSpread;
                if (parentFpSpread != null)
                {
                    parentFpSpread.RegisterStartupScript(type, key, script, addScriptTags);
                }
                return;
            }

            // Every spread rendered in the same view shares this list, which gives the
            // once-per-view behaviour for a given key.
            if (!IsStartupScriptRegistered(type, key))
            {
                _viewContext.ViewData.SpreadViewData().StartupScripts.Add(
                    new ScriptBlockItem(type, key, script, addScriptTags));
            }
        }

        /// <summary>
        /// Cuts the whole script element holding the Web Forms __doPostBack function out of html.
        /// It expects a "&lt;script " tag before the function and a closing tag after it. Because
        /// the search uses LastIndexOf, only the nearest enclosing element is removed. The
        /// replacement stub is registered later by RegisterStartupScripts.
        /// </summary>
        private void RemoveDoPostBackScript(ref string html)
        {
            string result = html;

            int index = result.IndexOf("function __doPostBack(", StringComparison.OrdinalIgnoreCase);
            if (index != -1)
            {
                // Case-insensitive search backwards from the function text, so attributes on the
                // script tag do not matter.
                int startIdx = result.LastIndexOf("<script ", index, StringComparison.OrdinalIgnoreCase);
                int endIdx = result.IndexOf("</script>", index, StringComparison.OrdinalIgnoreCase);

                html = result.Substring(0, startIdx) + result.Substring(endIdx + "</script>".Length);
            }
        }

        /// <summary>
        /// Moves every tagName element out of html and returns them one per line, followed by a
        /// trailing newline. An element ends at its closing tag when that tag comes before the next
        /// opening match; otherwise it ends at the next "/&gt;". Example with tagName "link" on
        /// "a&lt;link x/&gt;b": the match is at 1, "/&gt;" is at 8, endIdx becomes 9 and the length
        /// is 9. The method returns "&lt;link x/&gt;", and html becomes "ab".
        /// </summary>
        private string ExtractContents(ref string html, string tagName)
        {
            StringBuilder extracted = new StringBuilder();
            StringBuilder keep = new StringBuilder();
            // The opening pattern requires whitespace after the tag name, so a bare "<script>"
            // with no attributes is not matched.
            string open = "<" + tagName + "\\s";
            string close = "</" + tagName + ">";
            Regex regex = new Regex(open, RegexOptions.IgnoreCase);

            string content = html;
            int startIdx = 0;
            MatchCollection matches = regex.Matches(content);
            if (matches.Count > 0)
            {
                for (int i = 0, count = matches.Count - 1; i <= count; i++)
                {
                    Match match = matches[i];
                    Match nextMatch = i < count ? matches[i + 1] : null;

                    int matchIdx = match.Index;

                    // The search begins one past the match. When the closing tag lies beyond the
                    // next opening match, it belongs to a later element, so this element is
                    // retried as self-closing.
                    int endIdx = content.IndexOf(close, matchIdx + 1, StringComparison.InvariantCultureIgnoreCase);
                    if (endIdx != -1)
                    {
                        if (nextMatch == null || endIdx < nextMatch.Index)
                        {
                            // endIdx is made inclusive: it points at the '>' of the closing tag.
                            endIdx += close.Length - 1;
                        }
                        else
                        {
                            endIdx = -1;
                        }
                    }

                    // This is the self-closing fallback; incrementing moves endIdx from '/' to
                    // '>'. A match that has neither ending is left in the kept text.
                    if (endIdx == -1)
                    {
                        endIdx = content.IndexOf("/>", matchIdx + 1);
                        if (endIdx != -1)
                        {
                            endIdx++;
                        }
                    }

                    if (endIdx != -1)
                    {
                        // Both ends are inclusive, hence the +1. keepLength covers the text
                        // between the previous extracted element and this one.
                        int length = endIdx - matchIdx + 1;
                        int keepLength = matchIdx - startIdx;
                        if (keepLength > 0)
                        {
                            keep.Append(content.Substring(startIdx, keepLength));
                        }
                        extracted.AppendLine(content.Substring(matchIdx, length));

                        startIdx = endIdx + 1;
                    }
                }
                // The tail after the last extracted element is kept. When there are no matches at
                // all, html is left untouched.
                keep.Append(content.Substring(startIdx));
                html = keep.ToString();
            }
            return extracted.ToString() + Environment.NewLine;
        }

        private string ExtractHiddenFields(ref string html)
        {
            StringBuilder extracted = new StringBuilder();
            StringBuilder keep = new StringBuilder();
            Regex regex = new Regex("<INPUT\\s", RegexOptions.IgnoreCase);

            string content = html;
            int startIdx = 0;
            MatchCollection matches = regex.Matches(content);
            if (matches.Count > 0)
            {
                for (int i = 0, count = matches.Count - 1; i <= count; i++)
                {
                    Match match = matches[i];
                    Match nextMatch = i < count ? matches[i + 1] : null;

                    int matchIdx = match.Index;

                    int endIdx = content.IndexOf("</INPUT>", matchIdx + 1, StringComparison.InvariantCultureIgnoreCase);
                    if (endIdx != -1)
                    {
                        if (nextMatch == null || endIdx < nextMatch.Index)
                        {
                            endIdx += "</INPUT>".Length - 1;
                        }
                        else
                        {
                            endIdx = -1;
                        }
                    }

                    if (endIdx == -1)
                    {
                        endIdx = content.IndexOf("/>", matchIdx + 1);
                        if (endIdx != -1)
                        {
                            endIdx++;
                        }
                    }

                    if (endIdx != -1)
                    {
                        int length = endIdx - matchIdx + 1;
                        int keepLength = matchIdx - startIdx;
                        if (keepLength > 0)
                        {
                            keep.Append(content.Substring(startIdx, keepLength));
                        }
                        extracted.AppendLine(content.Substring(matchIdx, length));

                        startIdx = endIdx + 1;
                    }
                }
                keep.Append(content.Substring(startIdx));
            }
            html = keep.ToString();
            return extracted.ToString();
        }

        /// <summary>
        /// Registers a __doPostBack stub that forwards to the client-side mvcSpread object,
        /// replacing the Web Forms function removed from the captured body. Keyed by Page and
        /// "__doPostBack", so it appears once per view.
        /// </summary>
        private void RegisterStartupScripts()
        {
            RegisterStartupScript(typeof(Page), "__doPostBack", @"
function __doPostBack(eventTarget, eventArgument) {
  mvcSpread.__doPostBack(eventTarget, eventArgument);
}
", true);
        }

        private void RegisterHiddenFields()
        {
        }

        /// <summary>
        /// The getter resolves the assembly-qualified name stored in ViewState once and caches the
        /// result. A name that cannot be resolved gives null, because throwOnError is false. The
        /// setter writes only ViewState, not the cache, and it needs a non-null value.
        /// </summary>
        internal Type ControllerType
        {
            get
            {
                if (_controllerType == null)
                {
                    string controllerTypeString = (string)ViewState["ControllerType"];
                    if (!string.IsNullOrEmpty(controllerTypeString))
                    {
                        _controllerType = Type.GetType(controllerTypeString, false);
                    }
                }
                return _controllerType;
            }
            set
            {
                ViewState["ControllerType"] = value.AssemblyQualifiedName;
            }
        }

        /// <summary>
        /// Undoes the wrapping done in AfterSaveToSession. When the session entry is an
        /// ObjectState, the plain state is put back under the same key for the base loader, and the
        /// saved controller becomes loadedController. Other entries pass through untouched.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void BeforeLoadFromSession(HttpSessionState session, string sessionKey)
        {
            if (session == null)
            {
                return;
            }

            ObjectState state = session[sessionKey] as ObjectState;
            if (state != null)
            {
                session[sessionKey] = state.CurrentState;
                loadedController = state.Controller;
            }
        }

        /// <summary>
        /// After the base state is loaded, a controller instance is created from the stored type if
        /// none was restored yet.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            LoadController();
        }

        /// <summary>
        /// It does nothing once a controller exists, for example one taken from session. It creates
        /// an instance only when the stored type resolves. A type that does not implement
        /// IController gives null through the as cast.
        /// </summary>
        private void LoadController()
        {
            if (loadedController == null)
            {
                Type controllerType = ControllerType;
                if (controllerType != null)
                {
                    // This relies on SaveViewState, which records only types with a public
                    // parameterless constructor.
                    loadedController = Activator.CreateInstance(controllerType) as IController;
                }
            }
        }

        /// <summary>
        /// Runs only for a postback that has no view context and does not come from the model
        /// binder. It reads GroupName and ControllerType from the raw saved state before the base
        /// loads it. That lets the controller be restored, LoadControllerCompleted raised and
        /// FireInitInternal called ahead of the normal state loading.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void BeforeCallLoadViewStateOfBase(object savedState)
        {
            if (_viewContext == null && !isCallingFromModelBinder && !isCreatedFromModelBinder)
            {
                bool found = false;
                // If the key is the last item of the scanned sequence, found stays true with a
                // null value, and GroupName becomes null.
                string groupName = FindFpSpreadViewState(savedState, "GroupName", out found);
                if (found)
                {
                    GroupName = groupName;
                }

                string fullName = FindFpSpreadViewState(savedState, "ControllerType", out found);
                if (found && !string.IsNullOrEmpty(fullName))
                {
                    // This fills the cache directly, because the ViewState backing ControllerType
                    // is not loaded yet at this point.
                    _controllerType = Type.GetType(fullName, false);
                    LoadController();
                }

                if (loadedController != null)
                {
                    if (LoadControllerCompleted != null)
                    {
                        LoadControllerCompleted(this, EventArgs.Empty);
                    }

                    FireInitInternal();
                }
            }
        }

        /// <summary>
        /// Stores the current controller's type so that a later request can recreate it with
        /// Activator.CreateInstance. It prefers the controller context over the view context.
        /// </summary>
        protected override object SaveViewState()
        {
            IController controller = null;

            if (_controllerContext != null)
            {
                controller = _controllerContext.Controller;
            }
            else if (_viewContext != null)
            {
                controller = _viewContext.Controller;
            }

            if (controller != null)
            {
                Type controllerType = controller.GetType();
                // Only save the controller type whose default constructor is accessible.
                if (controllerType.GetConstructor(Type.EmptyTypes) != null)
                {
                    ControllerType = controllerType;
                }
            }

            return base.SaveViewState();
        }

        /// <summary>
        /// Used only when no controller type was recorded, meaning the controller cannot be rebuilt
        /// by type. The session value is wrapped in an ObjectState that also holds the controller
        /// instance. BeforeLoadFromSession unwraps it on the next request.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void AfterSaveToSession(HttpSessionState session, string sessionKey)
        {
            if (session == null || ControllerType != null)
            {
                return;
            }

            // The controller is chosen in this order: the restored instance, then the controller
            // context, then the view context. When none exists, the session entry stays unwrapped.
            IController finalController = loadedController;
            if (finalController == null && _controllerContext != null)
            {
                finalController = _controllerContext.Controller;
            }

            if (finalController == null && _viewContext != null)
            {
                finalController = _viewContext.Controller;
            }

            if (finalController != null)
            {
                object value = session[sessionKey];
                ObjectState state = new ObjectState(value);
                state.Controller = finalController;
                session[sessionKey] = state;
            }
        }

        /// <summary>
        /// The Render(Action) callback is applied after the base Init, with tracking on, so its
        /// settings persist in view state. Clearing it means a second Init does not reapply it.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (initSettings != null)
            {
                if (!IsTrackingViewState)
                {
                    TrackViewState();
                }

                initSettings(this);
                initSettings = null;
            }
        }

        /// <summary>
        /// Only a positive version below 7 adds the attribute. RenderEndTag rewrites its CSS
        /// selector for the same condition.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            float ieVersion = GetIEVersion();
            if (ieVersion > 0 && ieVersion < 7.0f)
            {
                Attributes.Add("DefaultCssClass", "FpSpread");
            }
        }

        /// <summary>
        /// After the closing tag, the embedded fpspreadmvc.css resource is written inline. The
        /// IsRenderedCssDefault flag in the view data limits this to the first spread rendered in
        /// the view.
        /// </summary>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            base.RenderEndTag(writer);

            if (_viewContext != null)
            {
                SpreadViewData data = _viewContext.ViewData.SpreadViewData();
                if (!data.IsRenderedCssDefault)
                {
                    string cssStyle = null;
                    using (StreamReader streamReader = new StreamReader(typeof(FpSpread).Assembly.GetManifestResourceStream("FarPoint.Mvc.Spread.resources.css.fpspreadmvc.css")))
                    {
                        cssStyle = streamReader.ReadToEnd();
                    }
                    {
                        StringBuilder cssStyleString = new StringBuilder();
                        cssStyleString.AppendLine("\r\n<style type=\"text/css\">");
                        cssStyleString.AppendLine(cssStyle);
                        cssStyleString.AppendLine("</style>\r\n");

                        float ieVersion = GetIEVersion();
                        if (ieVersion > 0 && ieVersion < 7.0f)
                        {
                            // For IE versions below 7, the attribute selector
                            // DIV[FpSpread="Spread"] is rewritten to the class selector .FpSpread.
                            cssStyleString.Replace("DIV[FpSpread=\"Spread\"]", ".FpSpread");
                        }
                        writer.Write(cssStyleString.ToString());
                        data.IsRenderedCssDefault = true;
                    }
                }
            }
        }

        /// <summary>
        /// During Render(Action) the markup is written between two MVC_SIGNATURE markers.
        /// Render(Action) takes the text between the first pair of markers as this control's own
        /// markup.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            if (write_MVC_SIGNATURE)
            {
                output.Write(MVC_SIGNATURE);
            }

            // Register the relative path from html root to 'approot'.
            if (_viewContext != null)
            {
                SpreadViewData data = _viewContext.ViewData.SpreadViewData();
                if (!data.IsRenderRootPath)
                {
                    // The application virtual path is stripped of one leading and one trailing
                    // slash. For example, "/shop/" becomes "shop". A root path of "/" becomes
                    // empty, and then no AppRootPath attribute is set.
                    string pathToSupportDir = HttpRuntime.AppDomainAppVirtualPath;

                    // Trim 
                    if (pathToSupportDir.StartsWith("/"))
                        pathToSupportDir = pathToSupportDir.Substring(1);
                    if (pathToSupportDir.EndsWith("/"))
                        pathToSupportDir = pathToSupportDir.Substring(0, pathToSupportDir.Length - 1);

                    if (pathToSupportDir.Length > 0)
                        Attributes["AppRootPath"] = pathToSupportDir;
                }
            }

            base.Render(output);

            if (write_MVC_SIGNATURE)
            {
                output.Write(MVC_SIGNATURE);
            }
        }

        /// <summary>
        /// The license CSS is added as a startup script without script tags, once per view. The key
        /// is FpSpread with "FpSpreadLicenseCss".
        /// </summary>
        private void RegisterLicenseCssStyles(string cssStyle)
        {
            if (_viewContext == null || IsStartupScriptRegistered(typeof(FpSpread), "FpSpreadLicenseCss"))
                return;
            else
            {
                RegisterStartupScript(typeof(FpSpread), "FpSpreadLicenseCss", cssStyle, false);
            }
        }

        /// <summary>
        /// Takes out the text between each pair of CSS, HTML and script signature markers. Each
        /// value is assigned only when both its markers are found, so the caller's empty defaults
        /// survive otherwise.
        /// </summary>
        private static void GetLicenseDialogStrings(string s, 
            ref string licenseCssString, ref string licenseHtmlString, ref string licenseScriptString)
        {
            int cssStartIndex = s.IndexOf(MVC_CSS_SIGNATURE, StringComparison.Ordinal) + MVC_CSS_SIGNATURE.Length;
            int cssStopIndex = s.IndexOf(MVC_CSS_SIGNATURE, cssStartIndex, StringComparison.Ordinal);
            int htmlStartIndex = s.IndexOf(MVC_HTML_SIGNATURE, StringComparison.Ordinal) + MVC_HTML_SIGNATURE.Length;
            int htmlStopIndex = s.IndexOf(MVC_HTML_SIGNATURE, htmlStartIndex, StringComparison.Ordinal);
            int scriptStartIndex = s.IndexOf(MVC_SCRIPT_SIGNATURE, StringComparison.Ordinal) + MVC_SCRIPT_SIGNATURE.Length;
            int scriptStopIndex = s.IndexOf(MVC_SCRIPT_SIGNATURE, scriptStartIndex, StringComparison.Ordinal);

            if (cssStartIndex != MVC_SIGNATURE.Length - 1 && cssStopIndex != -1)
            {
                licenseCssString = s.Substring(cssStartIndex, cssStopIndex - cssStartIndex);
            }

            // When a marker is absent, IndexOf returns -1, and the start becomes the marker length
            // minus one. The HTML and script checks compare against exactly that value to detect a
            // missing opening marker.
            if (htmlStartIndex != MVC_HTML_SIGNATURE.Length - 1 && htmlStopIndex != -1)
            {
                licenseHtmlString = s.Substring(htmlStartIndex, htmlStopIndex - htmlStartIndex);
            }

            if (scriptStartIndex != MVC_SCRIPT_SIGNATURE.Length - 1 && scriptStopIndex != -1)
            {
                licenseScriptString = s.Substring(scriptStartIndex, scriptStopIndex - scriptStartIndex);
            }
        }

        /// <summary>
        /// Builds the view fragment for the control. It runs a generated Web Forms page in memory,
        /// cuts out the control's markup and license pieces, and then reassembles the head
        /// resources, hidden fields, includes and startup scripts around it. Final order: head
        /// scripts, styles, links, script blocks, script includes, hidden fields, markup, license
        /// HTML and script, view state, event validation, startup scripts, then the remaining form
        /// body.
        /// </summary>
        internal MvcHtmlString Render(Action<FpSpread> initSettings = null)
        {
            this.initSettings = initSettings;

            // The page is compiled from its virtual path. InitializeSpread then places this
            // control in the page before the request runs.
            _MvcSpreadPage_Default viewPage = (_MvcSpreadPage_Default)BuildManager.CreateInstanceFromVirtualPath(
                _MvcSpreadPage_Default.AbsoluteVirtualPath, typeof(_MvcSpreadPage_Default));

            viewPage.InitializeSpread(this);

            StringBuilder sb = new StringBuilder();
            TextWriter tw = new StringWriter(sb);
            // The new HttpContext shares the current request but writes to a StringWriter over sb.
            // The session is passed through Items under "AspSession", so session state still
            // reaches the page.
            HttpResponse response = new HttpResponse(tw);
            HttpContext current = HttpContext.Current;
            HttpContext context = new HttpContext(current.Request, response);
            context.Items["AspSession"] = current.Session;

            // The flag is reset right after processing, so later renders through other paths carry
            // no markers.
            write_MVC_SIGNATURE = true;
            viewPage.ProcessRequest(context);
            write_MVC_SIGNATURE = false;

            string result = sb.ToString();

            // These bounds mark the first MVC_SIGNATURE pair. Marker text is excluded, since the
            // start is shifted by the marker length.
            int firstStartIndex = result.IndexOf(MVC_SIGNATURE, StringComparison.Ordinal) + MVC_SIGNATURE.Length;
            int firstStopIndex = result.IndexOf(MVC_SIGNATURE, firstStartIndex, StringComparison.Ordinal);

            string licenseCssString = string.Empty;
            string licenseHtmlString = string.Empty;
            string licenseScriptString = string.Empty;

            GetLicenseDialogStrings(result, ref licenseCssString, ref licenseHtmlString, ref licenseScriptString);

            if (licenseCssString != string.Empty)
            {
                RegisterLicenseCssStyles(licenseCssString); 
            }

            StringBuilder output = new StringBuilder();
            output.Append(result.Substring(firstStartIndex, firstStopIndex - firstStartIndex));
            output.Append(licenseHtmlString);
            output.Append(licenseScriptString);

            // The control's markup and both markers are removed from the page text, so the head
            // and form extraction below does not pick up the control's own markup again.
            result = result.Substring(0, firstStartIndex - MVC_SIGNATURE.Length) + result.Substring(firstStopIndex + MVC_SIGNATURE.Length);

            // extract head contents
            Regex headRegex = new Regex(@"<HEAD.*?>(.*?)</HEAD>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // A single-line, lazy match takes the inner text of the first HEAD element. If there
            // is none, the group is empty.
            string head = headRegex.Match(result).Groups[1].Value;

            // Scripts, styles and links are each pulled into separate strings. They are later
            // inserted at the very front of the output in that order.
            string scripts = ExtractContents(ref head, "script");
            string styles = ExtractContents(ref head, "style");
            string links = ExtractContents(ref head, "link");

            // extract body contents
            Regex formRegex = new Regex(@"<FORM.*?>(.*?)</FORM>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Only the inner contents of the first FORM are kept; the form tag itself is dropped,
            // because the MVC view supplies its own markup.
            string body = formRegex.Match(result).Groups[1].Value;

            RemoveDoPostBackScript(ref body);
            // These four hidden Web Forms fields are removed from the body. Only the view state
            // and event validation tags are put back, near the end of the output, renamed with the
            // control ID.
            string eventTarget = ExtractHiddenField(ref body, "EVENTTARGET");
            string eventArgument = ExtractHiddenField(ref body, "EVENTARGUMENT");
            string viewState = ExtractHiddenField(ref body, "VIEWSTATE");
            string eventValidation = ExtractHiddenField(ref body, "EVENTVALIDATION");

            // The callback initialisation call is removed from the body text wherever it appears.
            body = body.Replace("WebForm_InitCallback();", string.Empty);

            StringBuilder bodyBuilder = new StringBuilder();
            // Each <div class="aspNetHidden"> wrapper (26 characters) is unwrapped, and its inner
            // text is kept only if it is not whitespace. Example: "A<div
            // class=\"aspNetHidden\">X</div>B" becomes "AXB"; after "X" the rest of the body
            // starts past the 6-character "</div>".
            int idx = -1;
            while (true)
            {
                idx = body.IndexOf("<div class=\"aspNetHidden\">");
                if (idx < 0)
                {
                    break;
                }

                int startIdx = idx + 26;
                int endIdx = body.IndexOf("</div>", startIdx);
                if (idx > 0)
                {
                    bodyBuilder.Append(body, 0, idx);
                }
                if (endIdx > startIdx)
                {
                    string aspNetHidden = body.Substring(startIdx, endIdx - startIdx);
                    if (!string.IsNullOrWhiteSpace(aspNetHidden))
                    {
                        bodyBuilder.Append(aspNetHidden);
                    }
                }
                // When "</div>" ends the body, the remainder is empty, and the loop stops instead
                // of taking a substring at the end.
                if (endIdx + 6 >= body.Length)
                {
                    body = string.Empty;
                    break;
                }
                else
                {
                    body = body.Substring(endIdx + 6);
                }
            }
            bodyBuilder.Append(body);
            body = bodyBuilder.ToString();

            // This must run before startup scripts are read below, so the __doPostBack stub is
            // emitted the first time a spread renders in the view.
            RegisterStartupScripts();
            RegisterHiddenFields();

            SpreadViewData data = _viewContext.ViewData.SpreadViewData();

            // Hidden fields are shared through the view data. Each is written only the first time,
            // and a null Value becomes an empty attribute.
            List<HiddenFieldItem> items = data.RegisteredHiddenFields;
            if (items.Count > 0)
            {
                sb.Clear();
                string tag = "<input type='hidden' name='{0}' id='{0}' value='{1}'/>";
                foreach (HiddenFieldItem item in items)
                {
                    if (!item.Registered)
                    {
                        item.Registered = true;
                        sb.AppendLine(string.Format(tag, item.ID, item.Value ?? string.Empty));
                    }
                }
                if (sb.Length > 0)
                {
                    output.Insert(0, sb.ToString());
                }
            } 

            // Script includes and script blocks share one dictionary in the view data. A key
            // emitted by either list, or by an earlier spread in the same view, is skipped.
            if (ScriptIncludes.Count > 0)
            {
                sb.Clear();
                Dictionary<string, string> registeredScriptIncludes = data.RegisteredScriptIncludes;
                foreach (KeyValuePair<string, string> scriptInclude in ScriptIncludes)
                {
                    if (!registeredScriptIncludes.ContainsKey(scriptInclude.Key))
                    {
                        registeredScriptIncludes.Add(scriptInclude.Key, scriptInclude.Value);
                        sb.Append("<script type=\"text/javascript\" src=\"");
                        sb.Append(scriptInclude.Value);
                        sb.AppendLine("\"></script>");
                    }
                }
                if (sb.Length > 0)
                {
                    output.Insert(0, sb.ToString());
                }
            }

            // Inline script blocks are prepended after the includes, which places them ahead of
            // the includes in the output.
            if (ScriptBlockIncludes.Count > 0)
            {
                sb.Clear();
                Dictionary<string, string> registeredScriptIncludes = data.RegisteredScriptIncludes;
                foreach (KeyValuePair<string, string> scriptBlockInclude in ScriptBlockIncludes)
                {
                    if (!registeredScriptIncludes.ContainsKey(scriptBlockInclude.Key))
                    {
                        registeredScriptIncludes.Add(scriptBlockInclude.Key, scriptBlockInclude.Value);
                        sb.Append("<script type=\"text/javascript\" >");
                        sb.Append(scriptBlockInclude.Value);
                        sb.AppendLine("</script>");
                    }
                }
                if (sb.Length > 0)
                {
                    output.Insert(0, sb.ToString());
                }
            }

            // A missing view state or event validation field gives null here, and AppendLine then
            // adds only a line break.
            output.AppendLine(viewState);
            output.AppendLine(eventValidation);

            // append startup scripts
            List<ScriptBlockItem> startupScripts = data.StartupScripts;
            if (startupScripts.Count > 0)
            {
                sb.Clear();

                // Each startup script is emitted once per view: the Registered flag stops a later
                // spread from writing it again. Tags are added only for items registered with
                // addScriptTags.
                foreach (ScriptBlockItem item in startupScripts)
                {
                    if (!item.Registered)
                    {
                        item.Registered = true;
                        if (item.AddScriptTags)
                        {
                            sb.Append("<script language='javascript' type='text/javascript'>");
                        }
                        sb.Append(item.Script);
                        if (item.AddScriptTags)
                        {
                            sb.Append("</script>");
                        }
                    }
                }

                if (sb.Length > 0)
                {
                    output.AppendLine(sb.ToString());
                }
            }

            // Inserting at index 0 in reverse order leaves scripts first, then styles, then links.
            output.Insert(0, links);
            output.Insert(0, styles);
            output.Insert(0, scripts);
            output.AppendLine();

            // change the 'theForm' references to document.getElementById
            idx = body.IndexOf("theForm.elements[", StringComparison.Ordinal);
            // Every form element reference of the form theForm.elements[...] is rewritten as a
            // document.getElementById(...) call. For example, theForm.elements['x'].value becomes
            // document.getElementById('x').value. start tracks the end of the previous
            // replacement.
            if (idx >= 0)
            {
                int start = -1;
                sb.Clear();

                while (idx >= 0)
                {
                    // The search for the closing bracket starts past the prefix. If no bracket
                    // follows, the rest of the body, from the end of the last replacement, is
                    // copied as it is.
                    int endIdx = body.IndexOf("]", idx + 19);
                    if (endIdx >= 0)
                    {
                        if (start == -1)
                        {
                            sb.Append(body, 0, idx);
                        }
                        else
                        {
                            sb.Append(body, start, idx - start);
                        }
                        sb.Append("document.getElementById(");
                        sb.Append(body, idx + ("theForm.elements[").Length, endIdx - (idx + "theForm.elements[".Length));
                        sb.Append(")");

                        start = endIdx + 1;
                    }
                    else
                    {
                        sb.Append(body, Math.Max(start, 0), body.Length - Math.Max(start, 0));
                        break;
                    }

                    idx = body.IndexOf("theForm.elements[", start, StringComparison.Ordinal);
                }
                // When the loop ends because no further prefix exists, the tail after the last
                // replacement is appended. The break path has already copied the tail itself.
                if (idx == -1)
                {
                    sb.Append(body, start, body.Length - start);
                }

                output.Append(sb.ToString());
            }
            else
            {
                output.Append(body);
            }

            // The fragment is returned as an MvcHtmlString, so a view writes it without HTML
            // encoding.
            return new MvcHtmlString(output.ToString());
        }

        /// <summary>
        /// Only a control created with a controller context saves itself into that controller's
        /// spread view data.
        /// </summary>
        internal void ApplyChangesToView()
        {
            if (_controllerContext != null)
            {
                _controllerContext.Controller.ViewData.SpreadViewData().
                    SaveSpread(this);
            }
        }

        /// <summary>
        /// Removes the Web Forms hidden input named "__" + name from s and returns its tag. It
        /// returns null when the tag is absent. When the control has an ID, every "__" + name
        /// occurrence in the tag gets the ID as a prefix. For example, with ID "grid",
        /// name="__VIEWSTATE" becomes name="grid__VIEWSTATE".
        /// </summary>
        private string ExtractHiddenField(ref string s, string name)
        {
            int idx = s.IndexOf("<input type=\"hidden\" name=\"__" + name + "\" id=\"__" + name + "\"",
                StringComparison.OrdinalIgnoreCase);
            if (idx < 0)
            {
                return null;
            }

            // The search for "/>" starts past the 20-character "<input type=\"hidden\"" prefix,
            // and the removed text runs through that "/>".
            int endIdx = s.IndexOf("/>", idx + 20);

            string source = s.Substring(idx, endIdx + 2 - idx);
            s = s.Substring(0, idx) + s.Substring(endIdx + 2);

            if (!string.IsNullOrEmpty(ID))
            {
                // Replace the id for VIEWSTATE and EVENTVALIDATION.
                StringBuilder sb = new StringBuilder(source.Length + (ID.Length * 2));
                idx = 0;
                int nameIdx;
                string fieldName = "__" + name;

                while (true)
                {
                    nameIdx = source.IndexOf(fieldName, idx);
                    if (nameIdx < 0)
                    {
                        break;
                    }

                    sb.Append(source, idx, nameIdx - idx);
                    sb.Append(ID);
                    sb.Append(fieldName);

                    idx = nameIdx + fieldName.Length;
                }

                sb.Append(source, idx, source.Length - idx);
                source = sb.ToString();
            }

            return source;
        }

        /// <summary>
        /// Scans a flat state sequence for an IndexedString equal to key and returns the string
        /// that immediately follows it. If a non-string follows, found is reset and the scan
        /// continues. Example: [IndexedString "GroupName", "g1"] returns "g1" with found true.
        /// </summary>
        private string FindFpSpreadViewState(IEnumerable items, string key, out bool found)
        {
            found = false;

            foreach (object item in items)
            {
                IndexedString indexedString = item as IndexedString;
                if (indexedString != null && indexedString.Value == key)
                {
                    found = true;
                    continue;
                }

                if (found)
                {
                    if (item is string)
                    {
                        return (string)item;
                    }

                    found = false;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the state tree stored as Pair objects: First, then Second, recursing into nested
        /// Pairs and scanning sequences. It stops at the first hit. Anything that is not a Pair
        /// gives null with found false.
        /// </summary>
        private string FindFpSpreadViewState(object savedState, string key, out bool found)
        {
            Pair pair = savedState as Pair;
            found = false;

            if (pair != null)
            {
                object obj = pair.First;
                if (obj is IEnumerable)
                {
                    string s = FindFpSpreadViewState((IEnumerable)obj, key, out found);
                    if (found)
                    {
                        return s;
                    }
                }
                else if (obj is Pair)
                {
                    string s = FindFpSpreadViewState(obj, key, out found);
                    if (found)
                    {
                        return s;
                    }
                }

                obj = pair.Second;
                if (obj is IEnumerable)
                {
                    string s = FindFpSpreadViewState((IEnumerable)obj, key, out found);
                    if (found)
                    {
                        return s;
                    }
                }
                else if (obj is Pair)
                {
                    string s = FindFpSpreadViewState(obj, key, out found);
                    if (found)
                    {
                        return s;
                    }
                }
            }
            return null;
        }

        public FileContentResult SaveExcelToResponse()
        {
            return SaveExcelToResponse(null, ExcelSaveFlags.NoFlagsSet);
        }

        public FileContentResult SaveExcelToResponse(string fileName)
        {
            return SaveExcelToResponse(fileName, String.Empty);
        }

        public FileContentResult SaveExcelToResponse(string fileName, string password)
        {
            return SaveExcelToResponse(fileName, ExcelSaveFlags.NoFlagsSet, password);
        }

        public FileContentResult SaveExcelToResponse(string fileName, ExcelSaveFlags flag)
        {
            return SaveExcelToResponse(fileName, flag, string.Empty);
        }

        /// <summary>
        /// Every Excel overload ends here; the others default to a null file name, no flags and an
        /// empty password. A null content gives a null result, and a download name is set only when
        /// the content has a non-empty file name.
        /// </summary>
        public FileContentResult SaveExcelToResponse(string fileName, ExcelSaveFlags flag, string password)
        {
            ResponseFileContent content = GetExcelFileContent(fileName, flag, password);
            if (content == null)
            {
                return null;
            }

            FileContentResult result = new FileContentResult(content.FileContents, content.ContentType);
            if (!string.IsNullOrEmpty(content.FileName))
            {
                result.FileDownloadName = content.FileName;
            }
            return result;
        }

        /// <summary>
        /// Save PDF file to respnse.
        /// </summary>
        public new FileContentResult SavePdfToResponse()
        {
            return SavePdfToResponse(null);
        }

        /// <summary>
        ///  Save PDF file to respnse.
        /// </summary>
        /// <param name="fileName">File name.</param>
        public FileContentResult SavePdfToResponse(string fileName)
        {
            // Sheet -1 is passed. Example: SavePdfToResponse(null) shows the file in the browser,
            // while "report.pdf" leaves showInBrowser false.
            return SavePdfToResponse(-1, fileName, (fileName == null || fileName.Length <= 0));
        }

        /// <summary>
        /// Save PDF file to respnse.
        /// </summary>
        /// <param name="sheet">the index number of the sheet which is to be saved (base 0). '-1' is to save all sheets.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="showInBrowser">the flag identifying whether or not the file is opened with browser</param>
        public FileContentResult SavePdfToResponse(int sheet, string fileName, bool showInBrowser)
        {
            // Wraps the PDF content the same way as the Excel path: a null content gives null, and
            // an empty file name means no download name.
            ResponseFileContent content = GetPdfFileResult(sheet, fileName, showInBrowser);
            if (content == null)
            {
                return null;
            }

            FileContentResult result = new FileContentResult(content.FileContents, content.ContentType);
            if (!string.IsNullOrEmpty(content.FileName))
            {
                result.FileDownloadName = content.FileName;
            }
            return result;
        }

        /// <summary>
        /// Save PDF file to respnse.
        /// </summary>
        /// <param name="sheet">The index number of the sheet which is to be saved (base 0).
        /// The collection of integer will determines which sheets are to be saved.</param>
        /// <param name="fileName">File name.</param>
        internal FileContentResult SavePdfToResponse(List<int> sheet, string fileName)
        {
            // This overload takes a list of sheet indexes and wraps the result exactly like the
            // public PDF overload.
            ResponseFileContent content = GetPdfFileResult(sheet, fileName);
            if (content == null)
            {
                return null;
            }

            FileContentResult result = new FileContentResult(content.FileContents, content.ContentType);
            if (!string.IsNullOrEmpty(content.FileName))
            {
                result.FileDownloadName = content.FileName;
            }
            return result;
        }
    }
}
