<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        TALTELIO.Framework.SpManager.Init(TALTELIO.Framework.Config.ConfigHelper.GetDbProvider("BelraroDbConn"));
    }
</script>
