<%@ Page Language="C#" AutoEventWireup="true" Inherits="Image" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form runat="server">
<asp:Image ID="img" runat="server" />
<a href="/img.ashx?s=1&url=<%= Server.UrlEncode(Request.QueryString["u"]) %>">下载</a>
</form>
</body>
</html>
