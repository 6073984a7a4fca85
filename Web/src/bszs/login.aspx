<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.login" %>
<html>
<head><title>博士网上报名登录</title></head>
<body>
<form runat="server">
申请编号 <asp:TextBox ID="txtUser" runat="server" />
密码(证件号码) <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
<asp:Button ID="btnLogin" runat="server" Text="登录" />
<hr>
新报名: 姓名 <asp:TextBox ID="txtXm" runat="server" />
证件号码 <asp:TextBox ID="txtZjhm" runat="server" />
出生日期 <asp:TextBox ID="txtCsrq" runat="server" />
<asp:Button ID="btnNew" runat="server" Text="开始报名" />
<asp:Label ID="lblMsg" runat="server" />
</form>
</body>
</html>
