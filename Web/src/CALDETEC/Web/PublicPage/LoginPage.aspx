<%@ Page Language="C#" AutoEventWireup="false" ClassName="LoginPage_aspx" Inherits="CALDETEC.Web.PublicPage.LoginPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" Text="用户名" />
<asp:TextBox ID="NAME" runat="server" />
<asp:Label ID="Label2" runat="server" Text="密码" />
<asp:LinkButton ID="LinkButton2" runat="server" />
<asp:LinkButton ID="LinkButton1" runat="server" />
<asp:LinkButton ID="LinkButton3" runat="server" />
<asp:LinkButton ID="LinkButton4" runat="server" />
<asp:LinkButton ID="LinkButton5" runat="server" />
<asp:LinkButton ID="LinkButton6" runat="server" />
<asp:LinkButton ID="LinkButton7" runat="server" />
<asp:LinkButton ID="LinkButton8" runat="server" />
<asp:LinkButton ID="LinkButton9" runat="server" />
<asp:Label ID="lblDisplay" runat="server" Text="用户名或密码错误" />
<asp:TextBox ID="PWD" runat="server" TextMode="Password" />
<asp:ImageButton ID="LoginButton" runat="server" AlternateText="登录" />
</form>
</body>
</html>
