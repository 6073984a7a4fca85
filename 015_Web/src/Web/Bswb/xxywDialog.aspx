<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.xxywDialog" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="noteBox" runat="server" />
<asp:Button ID="btnSave" runat="server" />
<asp:Button ID="btnClose" runat="server" />
</form>
</body>
</html>
