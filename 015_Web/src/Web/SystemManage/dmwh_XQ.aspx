<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.CampusCodePage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
