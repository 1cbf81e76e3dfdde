<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>MVC Spread example</title></head>
<body>
    <h1>Fruits</h1>
    <form method="post" action="<%= Url.Action("Index") %>">
        <%= Html.FpSpread("grid1", s => {
            s.Sheets[0].Cells[0, 0].Text = "apple"; s.Sheets[0].Cells[0, 1].Text = "3";
            s.Sheets[0].Cells[1, 0].Text = "pear"; s.Sheets[0].Cells[1, 1].Text = "5";
        }) %>
        <input type="submit" value="Save" />
        <input type="submit" value="Excel" formaction="<%= Url.Action("Excel") %>" />
        <input type="submit" value="PDF" formaction="<%= Url.Action("Pdf") %>" />
    </form>
    <h1>Sums</h1>
    <form method="post" action="<%= Url.Action("Sums") %>">
        <%= Html.FpSpread("grid2", s => { s.SaveDataToSession = true; s.Sheets[0].RowCount = 2; s.Sheets[0].Cells[0, 0].Text = "total"; }) %>
        <input type="submit" value="Save" />
    </form>
</body>
</html>
