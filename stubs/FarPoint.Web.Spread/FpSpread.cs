// Stand-in for the FarPoint.Web.Spread.FpSpread web control, written from the calls and overrides of the MVC
// wrapper FarPoint.Mvc.Spread (the real product can't be had here). The sheets' cell texts travel in view
// state (in session when SaveDataToSession is set) and render as plain tables of text boxes named
// <UniqueID>$<sheet>_<row>_<column>. A post carries the edited cells, and from mvcSpread.__doPostBack the
// grid's id in __FPSPREAD and the event argument "CellClick,<sheet>,<row>,<column>" in __FPSPREADARG:
// changed cells raise UpdateCommand, then the argument raises CellClick. It is always unlicensed: at
// PreRenderComplete its notice goes out between the MVC signature markers, after the page's html.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using FarPoint.Excel;

namespace FarPoint.Web.Spread
{
    public class FpSpread : WebControl, IPostBackDataHandler
    {
        protected const string MVC_SIGNATURE = "<!--FpSpread:MVC-->";
        protected const string MVC_CSS_SIGNATURE = "<!--FpSpread:CSS-->";
        protected const string MVC_HTML_SIGNATURE = "<!--FpSpread:HTM-->";
        protected const string MVC_SCRIPT_SIGNATURE = "<!--FpSpread:SCR-->";

        private const string LicenseNotice =
            MVC_CSS_SIGNATURE + "<style type=\"text/css\">.FpSpreadLicense{color:#a00;font:11px sans-serif}</style>" + MVC_CSS_SIGNATURE
            + MVC_HTML_SIGNATURE + "<div class=\"FpSpreadLicense\">FarPoint Spread stand-in: unlicensed copy</div>" + MVC_HTML_SIGNATURE
            + MVC_SCRIPT_SIGNATURE + "<script type=\"text/javascript\">window.console && console.log('FarPoint Spread stand-in: unlicensed copy');</script>" + MVC_SCRIPT_SIGNATURE;

        // Posts the grid's form with the grid's id and the event argument.
        private const string ClientScript =
            "var mvcSpread = { __doPostBack: function (target, argument) {\n"
            + "  var form = document.getElementById(target);\n"
            + "  while (form && form.tagName != 'FORM') form = form.parentNode;\n"
            + "  var put = function (name, value) { var input = form.elements[name];\n"
            + "    if (!input) { input = document.createElement('input'); input.type = 'hidden'; input.name = name; form.appendChild(input); }\n"
            + "    input.value = value; };\n"
            + "  put('__FPSPREAD', target); put('__FPSPREADARG', argument); form.submit(); } };\n";

        private readonly List<SheetView> sheets = new List<SheetView>();
        private readonly Dictionary<string, string> scriptIncludes = new Dictionary<string, string>();
        private readonly Dictionary<string, string> scriptBlockIncludes = new Dictionary<string, string>();
        private readonly List<SpreadCellEventArgs> changedCells = new List<SpreadCellEventArgs>();
        private string postedArgument;
        private bool requiresPostBack;
        private EventHandler preRenderComplete;

        public FpSpread()
            : this(1)
        {
        }

        public FpSpread(int sheetCount)
        {
            for (int i = 0; i < sheetCount; i++)
            {
                sheets.Add(new SheetView());
            }
            scriptBlockIncludes["mvcSpread"] = ClientScript;
        }

        public event EventHandler<SpreadCellEventArgs> CellClick;

        public event EventHandler<SpreadCellEventArgs> UpdateCommand;

        public List<SheetView> Sheets { get { return sheets; } }

        public bool SaveDataToSession
        {
            get { return ViewState["SaveDataToSession"] as bool? == true; }
            set { ViewState["SaveDataToSession"] = value; }
        }

        public virtual string SelectMethod { get; set; }

        public virtual string DeleteMethod { get; set; }

        public virtual string UpdateMethod { get; set; }

        public virtual string InsertMethod { get; set; }

        public virtual string ItemType { get; set; }

        protected bool InMvcPage { get; set; }

        protected Dictionary<string, string> ScriptIncludes { get { return scriptIncludes; } }

        protected Dictionary<string, string> ScriptBlockIncludes { get { return scriptBlockIncludes; } }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        private string SessionKey { get { return "FpSpread:" + UniqueID; } }

        protected void RegisterRequiresPostBack()
        {
            if (!requiresPostBack)
            {
                Page.RegisterRequiresPostBack(this);
                requiresPostBack = true;
            }
        }

        protected void ResetRequiresPostBack()
        {
            requiresPostBack = false;
        }

        /// <summary>The outermost spread this one is nested in, or null.</summary>
        protected FpSpread GetTopSpread()
        {
            FpSpread top = null;
            for (Control parent = Parent; parent != null; parent = parent.Parent)
            {
                top = parent as FpSpread ?? top;
            }
            return top;
        }

        protected virtual void RegisterStartupScript(Type type, string key, string script, bool addScriptTags)
        {
            Page.ClientScript.RegisterStartupScript(type, key, script, addScriptTags);
        }

        protected virtual void BeforeLoadFromSession(HttpSessionState session, string sessionKey)
        {
        }

        protected virtual void AfterSaveToSession(HttpSessionState session, string sessionKey)
        {
        }

        protected virtual void BeforeCallLoadViewStateOfBase(object savedState)
        {
        }

        /// <summary>Raises Init again, for handlers attached after the control's init.</summary>
        protected void FireInitInternal()
        {
            base.OnInit(EventArgs.Empty);
        }

        /// <summary>The MSIE version of the requesting browser, 0 for other browsers.</summary>
        protected float GetIEVersion()
        {
            Match match = Regex.Match(HttpContext.Current.Request.UserAgent ?? string.Empty, @"MSIE (\d+(\.\d+)?)");
            return match.Success ? float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>At the page's PreRenderComplete: the grid's column width into the head, the notice after the html.</summary>
        protected EventHandler GetPage_PreRenderCompleteEventHandler()
        {
            return preRenderComplete ?? (preRenderComplete = delegate
            {
                int columns = sheets.Count == 0 ? 1 : sheets.Max(s => s.ColumnCount) + 1;
                Page.Header.Controls.Add(new LiteralControl("<style type=\"text/css\">#" + ClientID + " td, #" + ClientID
                    + " th { width: " + (int)(Width.Value / columns) + "px; }</style>"));
                Page.Controls.Add(new LiteralControl(LicenseNotice));
            });
        }

        protected override object SaveViewState()
        {
            object cells = sheets.Select(s => new object[] { s.RowCount, s.ColumnCount,
                Enumerable.Range(0, s.RowCount * s.ColumnCount).Select(i => s.Cells[i / s.ColumnCount, i % s.ColumnCount].Text).ToArray() }).ToArray();
            if (SaveDataToSession)
            {
                HttpContext.Current.Session[SessionKey] = cells;
                AfterSaveToSession(HttpContext.Current.Session, SessionKey);
                cells = null;
            }
            return new Pair(base.SaveViewState(), cells);
        }

        protected override void LoadViewState(object savedState)
        {
            BeforeCallLoadViewStateOfBase(savedState);
            Pair state = (Pair)savedState;
            base.LoadViewState(state.First);
            object cells = state.Second;
            if (SaveDataToSession)
            {
                BeforeLoadFromSession(HttpContext.Current.Session, SessionKey);
                cells = HttpContext.Current.Session[SessionKey];
            }
            object[] saved = (object[])cells;
            sheets.Clear();
            foreach (object[] s in saved)
            {
                SheetView sheet = new SheetView { RowCount = (int)s[0], ColumnCount = (int)s[1] };
                string[] texts = (string[])s[2];
                for (int i = 0; i < texts.Length; i++)
                {
                    sheet.Cells[i / sheet.ColumnCount, i % sheet.ColumnCount].Text = texts[i];
                }
                sheets.Add(sheet);
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute("FpSpread", "Spread");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int s = 0; s < sheets.Count; s++)
            {
                SheetView sheet = sheets[s];
                writer.Write("<table><tr><th></th>");
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    writer.Write("<th>" + SpreadFiles.ColumnName(c) + "</th>");
                }
                writer.Write("</tr>");
                for (int r = 0; r < sheet.RowCount; r++)
                {
                    writer.Write("<tr><th>" + (r + 1) + "</th>");
                    for (int c = 0; c < sheet.ColumnCount; c++)
                    {
                        string cell = s + "_" + r + "_" + c;
                        writer.Write("<td><input type=\"text\" name=\"" + UniqueID + "$" + cell + "\" value=\""
                            + HttpUtility.HtmlAttributeEncode(sheet.Cells[r, c].Text) + "\" ondblclick=\"__doPostBack('"
                            + UniqueID + "','CellClick," + cell.Replace('_', ',') + "')\" /></td>");
                    }
                    writer.Write("</tr>");
                }
                writer.Write("</table>");
            }
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            changedCells.Clear();
            for (int s = 0; s < sheets.Count; s++)
            {
                for (int r = 0; r < sheets[s].RowCount; r++)
                {
                    for (int c = 0; c < sheets[s].ColumnCount; c++)
                    {
                        string text = postCollection[UniqueID + "$" + s + "_" + r + "_" + c];
                        if (text != null && text != sheets[s].Cells[r, c].Text)
                        {
                            sheets[s].Cells[r, c].Text = text;
                            changedCells.Add(new SpreadCellEventArgs(s, r, c));
                        }
                    }
                }
            }
            postedArgument = postCollection["__FPSPREAD"] == UniqueID ? postCollection["__FPSPREADARG"] : null;
            return changedCells.Count > 0 || postedArgument != null;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            foreach (SpreadCellEventArgs cell in changedCells)
            {
                if (UpdateCommand != null)
                {
                    UpdateCommand(this, cell);
                }
            }
            string[] argument = (postedArgument ?? string.Empty).Split(',');
            if (argument.Length == 4 && argument[0] == "CellClick" && CellClick != null)
            {
                CellClick(this, new SpreadCellEventArgs(int.Parse(argument[1]), int.Parse(argument[2]), int.Parse(argument[3])));
            }
        }

        protected ResponseFileContent GetExcelFileContent(string fileName, ExcelSaveFlags flag, string password)
        {
            // The flag and password arguments are ignored here and the output is always xlsx,
            // whereas Spread's own Excel export takes the file format from ExcelSaveFlags and
            // applies the password.
            return new ResponseFileContent(SpreadFiles.Xlsx(sheets), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName);
        }

        /// <summary>sheet -1 takes every sheet; a file shown in the browser has no download name.</summary>
        protected ResponseFileContent GetPdfFileResult(int sheet, string fileName, bool showInBrowser)
        {
            return GetPdfFileResult(sheet < 0 ? Enumerable.Range(0, sheets.Count).ToList() : new List<int> { sheet }, showInBrowser ? null : fileName);
        }

        protected ResponseFileContent GetPdfFileResult(List<int> sheet, string fileName)
        {
            return new ResponseFileContent(SpreadFiles.Pdf(sheet.Select(i => sheets[i]).ToList()), "application/pdf", fileName);
        }
    }
}
