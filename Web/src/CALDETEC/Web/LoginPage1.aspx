<%@ Page Language="C#" AutoEventWireup="false" ClassName="LoginPage1_aspx" Inherits="CALDETEC.Web.LoginPage1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
用户名 <asp:TextBox ID="NAME" runat="server" />
密码 <asp:TextBox ID="PWD" TextMode="Password" runat="server" />
登录位置 <asp:DropDownList ID="LoginPosList" runat="server" />
<asp:ImageButton ID="LoginButton" runat="server" AlternateText="登录" />
</form>
</body>
</html>
