<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UseEdit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" Visible="false" />
所属院系 <asp:DropDownList ID="drodw" runat="server" />
用户号 <asp:TextBox ID="txtyhh" runat="server" />
姓名 <asp:TextBox ID="txtxm" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" ControlToValidate="txtxm" ErrorMessage="姓名不可为空!" />
用户组 <asp:DropDownList ID="drpyhz" runat="server" />
密码 <asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
<asp:LinkButton ID="lnkExit" runat="server" Text="返回" />
状态 <asp:RadioButtonList ID="drozt" runat="server"><asp:ListItem Value="0" Selected="True">有效</asp:ListItem><asp:ListItem Value="1">无效</asp:ListItem></asp:RadioButtonList>
</form>
</body>
</html>
