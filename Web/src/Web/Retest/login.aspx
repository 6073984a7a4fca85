<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.login" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="lblInfo" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_user" ErrorMessage="请输入考生编号!" />
考生编号 <asp:TextBox ID="txt_user" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_password" ErrorMessage="请输入密码!" />
密码 <asp:TextBox ID="txt_password" TextMode="Password" runat="server" />
<asp:Button ID="Button1" runat="server" Text="登录" />
</form>
</body>
</html>
