<%@ WebService Language="C#" Class="TALTELIO.Belraro.WebService.WSService" %>
