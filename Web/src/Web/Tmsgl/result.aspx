<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.result" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="Button1" runat="server" Text="查看" />
<asp:Label ID="lblmsg1" runat="server" />
申请编号 <asp:Label ID="lblsqbh" runat="server" />
密码 <asp:Label ID="lblpwd" runat="server" />
</form>
</body>
</html>
