<%@ Page Language="C#" AutoEventWireup="false" ClassName="ChangePassword_aspx" Inherits="sale.PublicPage.ChangePassword" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtExit" runat="server" AlternateText="返回" />
<asp:ImageButton ID="ibtChange" runat="server" AlternateText="修改" />
确认新密码 <asp:TextBox ID="txtSecondPass" TextMode="Password" runat="server" />
<asp:Label ID="Label3" runat="server" />
新密码 <asp:TextBox ID="txtNewPass" TextMode="Password" runat="server" />
<asp:Label ID="Label2" runat="server" />
原密码 <asp:TextBox ID="txtOldPass" TextMode="Password" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblUserCode" runat="server" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
<asp:Label ID="l" runat="server" />
</form>
</body>
</html>
