<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.systeminit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="初始化" />
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="返回" />
<asp:Label ID="lblnd" runat="server" />
</form>
</body>
</html>
