<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.TjPgDailog" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="ReasonBox" runat="server" />
<asp:ImageButton ID="btnSave" runat="server" />
<asp:ImageButton ID="btnClose" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
</form>
</body>
</html>
