using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using FarPoint.Mvc.Spread;
using FarPoint.Web.Spread;
using FpSpread = FarPoint.Mvc.Spread.FpSpread;

namespace MvcSpreadSite.Controllers
{
    /// <summary>
    /// Index renders grid1 (no group) and grid2; a post binds the grid with [MvcSpread], and the handlers
    /// below run on its events while it is bound, each writing a line to the log the Posted view shows.
    /// Request validation is off: under Mono it wraps Request.Form in a collection the spread binder can't unlock.
    /// </summary>
    [ValidateInput(false)]
    public class HomeController : Controller
    {
        private readonly List<string> log = new List<string>();

        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Index([MvcSpread] FpSpread grid1)
        {
            return Posted(grid1);
        }

        /// <summary>grid2 bound in the event group "sums".</summary>
        [HttpPost]
        public ActionResult Sums([MvcSpread("sums")] FpSpread grid2)
        {
            return Posted(grid2);
        }

        [HttpPost]
        public ActionResult Excel([MvcSpread] FpSpread grid1)
        {
            return grid1.SaveExcelToResponse("grid1.xlsx");
        }

        [HttpPost]
        public ActionResult Pdf([MvcSpread] FpSpread grid1)
        {
            return grid1.SavePdfToResponse("grid1.pdf");
        }

        private ActionResult Posted(FpSpread spread)
        {
            SheetView sheet = spread.Sheets[0];
            ViewData["id"] = spread.ID;
            ViewData["log"] = log;
            ViewData["values"] = string.Join("|", Enumerable.Range(0, sheet.RowCount * sheet.ColumnCount)
                .Select(i => sheet.Cells[i / sheet.ColumnCount, i % sheet.ColumnCount].Text));
            return View("Posted");
        }

        // Matched by name: <id>_<Event>.
        private void grid1_UpdateCommand(object sender, SpreadCellEventArgs e)
        {
            log.Add("grid1_UpdateCommand " + e.Row + "," + e.Column);
        }

        // Matched by name: runs each time the bound grid renders.
        private void grid1_PreRender(object sender, System.EventArgs e)
        {
            log.Add("grid1_PreRender");
        }

        // Matched by name, but NoMvcSpreadEvent keeps it off.
        [NoMvcSpreadEvent]
        private void grid1_CellClick(object sender, SpreadCellEventArgs e)
        {
            log.Add("grid1_CellClick");
        }

        // Matched by attribute, for grid1 in any group.
        [MvcSpreadEvent("CellClick", "grid1")]
        private void ClickOnGrid1(object sender, SpreadCellEventArgs e)
        {
            log.Add("ClickOnGrid1 " + e.Row + "," + e.Column);
        }

        // Matched by attribute, for grid2 in the group "sums" only.
        [MvcSpreadEvent("CellClick", "sums", "grid2")]
        private void ClickOnSums(object sender, SpreadCellEventArgs e)
        {
            log.Add("ClickOnSums " + e.Row + "," + e.Column);
        }

        // Matched by name, but excluded from the group "sums".
        [MvcSpreadEventExclude("sums")]
        private void grid2_CellClick(object sender, SpreadCellEventArgs e)
        {
            log.Add("grid2_CellClick");
        }

        private void grid2_UpdateCommand(object sender, SpreadCellEventArgs e)
        {
            log.Add("grid2_UpdateCommand " + e.Row + "," + e.Column);
        }
    }
}
