<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Customer.update_pwd" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<html>
<head><title></title><script type="text/javascript" src="../checkEmpty.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
原密码 <asp:TextBox ID="pwd0" TextMode="Password" runat="server" />
新密码 <asp:TextBox ID="pwd1" TextMode="Password" runat="server" />
确认新密码 <asp:TextBox ID="pwd2" TextMode="Password" runat="server" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="pwd2" ControlToCompare="pwd1" ErrorMessage="两次输入的密码不一致!" />
<asp:Button ID="submitbn" runat="server" Text="修改" OnClick="submitbn_Click" />
</form>
</body>
</html>
