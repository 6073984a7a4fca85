<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.SystemAdministrate.RightModify" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdSystemOperate" runat="server" />
<asp:CheckBox ID="chkSelectAll" runat="server" />
<asp:TextBox ID="txtsPageCode" runat="server" />
</form>
</body>
</html>
