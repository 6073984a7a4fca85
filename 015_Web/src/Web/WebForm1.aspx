<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtyw" runat="server" />
<asp:TextBox ID="txtzw" runat="server" />
<asp:TextBox ID="txtsz" runat="server" />
<asp:TextBox ID="txtje" runat="server" />
<asp:TextBox ID="txtsl" runat="server" />
<asp:Button ID="btnsubmint" runat="server" />
</form>
</body>
</html>
