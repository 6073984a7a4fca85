<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.result" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblmsg1" runat="server" />
密码 <asp:Label ID="lblpwd" runat="server" />
<asp:Button ID="btnView" runat="server" Text="查看" />
考生编号 <asp:Label ID="lblbmh" runat="server" />
</form>
</body>
</html>
