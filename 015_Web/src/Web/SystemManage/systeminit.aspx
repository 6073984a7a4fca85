<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.systeminit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ImageButton1" runat="server" />
<asp:ImageButton ID="ImageButton2" runat="server" />
<asp:Label ID="lblnd" runat="server" />
</form>
</body>
</html>
