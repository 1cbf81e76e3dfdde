<%@ Application Language="C#" Inherits="MvcSpreadSite.MvcApplication" %>
