<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmztcx" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblsqbh" runat="server" />
<asp:Label ID="lblxxywps" runat="server" />
<asp:Label ID="lblstatus" runat="server" />
<asp:Label ID="lblxm" runat="server" />
</form>
</body>
</html>
