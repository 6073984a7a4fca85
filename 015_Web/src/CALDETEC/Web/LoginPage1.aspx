<%@ Page Language="C#" AutoEventWireup="false" ClassName="LoginPage1_aspx" Inherits="CALDETEC.Web.LoginPage1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:TextBox ID="NAME" runat="server" />
<asp:TextBox ID="PWD" runat="server" />
<asp:DropDownList ID="LoginPosList" runat="server" />
<asp:ImageButton ID="LoginButton" runat="server" AlternateText="登录" />
</form>
</body>
</html>
