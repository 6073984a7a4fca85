<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.zykfsz" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="Chkyxqy" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
