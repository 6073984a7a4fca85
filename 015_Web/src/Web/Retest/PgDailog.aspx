<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.PgDailog" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtpgyy" runat="server" />
<asp:ImageButton ID="btnSave" runat="server" />
<asp:ImageButton ID="btnClose" runat="server" />
<asp:TextBox ID="txtbz" runat="server" />
</form>
</body>
</html>
