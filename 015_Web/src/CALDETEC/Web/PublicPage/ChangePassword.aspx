<%@ Page Language="C#" AutoEventWireup="false" ClassName="ChangePassword_aspx" Inherits="sale.PublicPage.ChangePassword" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtExit" runat="server" AlternateText="返回" />
<asp:ImageButton ID="ibtChange" runat="server" AlternateText="修改" />
<asp:TextBox ID="txtSecondPass" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:TextBox ID="txtNewPass" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:TextBox ID="txtOldPass" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblUserCode" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:Label ID="l" runat="server" />
</form>
</body>
</html>
