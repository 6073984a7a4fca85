<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Register" %>
<%@ Register Src="~/Web/Controls/head.ascx" TagName="head" TagPrefix="uc1" %>
<%@ Register Src="~/Web/Controls/bottom1.ascx" TagName="bottom1" TagPrefix="uc2" %>
<html>
<head><title></title><script type="text/javascript" src="checkEmpty.js"></script></head>
<body>
<form runat="server">
<uc1:head ID="Head1" runat="server" />
用户名 <asp:TextBox ID="Name" runat="server" />
邮箱 <asp:TextBox ID="Email" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮件信息不正确!" />
密码 <asp:TextBox ID="PassWord" TextMode="Password" runat="server" />
确认密码 <asp:TextBox ID="PassWord2" TextMode="Password" runat="server" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="PassWord2" ControlToCompare="PassWord" ErrorMessage="两次输入的密码不一致!" />
验证码 <asp:TextBox ID="ValidateCode" runat="server" /><img src="ValidateCode.ashx" alt="" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="注册" />
<uc2:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
