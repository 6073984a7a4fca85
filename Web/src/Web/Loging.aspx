<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Loging" %>
<html>
<head><title>招生管理系统登录</title></head>
<body>
<form runat="server">
用户名 <asp:TextBox ID="txtUser" runat="server" />
密码 <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:Button ID="btnLogin" runat="server" Text="登录" />
<asp:Label ID="lblMsg" runat="server" />
<div><asp:Literal ID="litModules" runat="server" /></div>
</form>
</body>
</html>
