<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>MVC Spread example: posted</title></head>
<body>
    <p id="values"><%: ViewData["values"] %></p>
    <form method="post"><%= Html.FpSpread((string)ViewData["id"]) %></form>
    <ul id="log"><% foreach (string line in (IEnumerable<string>)ViewData["log"]) { %><li><%: line %></li><% } %></ul>
    <p><a href="<%= Url.Action("Index") %>">back</a></p>
</body>
</html>
