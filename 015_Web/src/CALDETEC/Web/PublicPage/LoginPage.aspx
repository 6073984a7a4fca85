<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PublicPage.LoginPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="LoginButton" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="NAME" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:LinkButton ID="LinkButton2" runat="server" />
<asp:LinkButton ID="LinkButton1" runat="server" />
<asp:LinkButton ID="LinkButton3" runat="server" />
<asp:LinkButton ID="LinkButton4" runat="server" />
<asp:LinkButton ID="LinkButton5" runat="server" />
<asp:LinkButton ID="LinkButton6" runat="server" />
<asp:LinkButton ID="LinkButton7" runat="server" />
<asp:LinkButton ID="LinkButton8" runat="server" />
<asp:LinkButton ID="LinkButton9" runat="server" />
<asp:Label ID="lblDisplay" runat="server" />
<asp:TextBox ID="PWD" runat="server" />
</form>
</body>
</html>
