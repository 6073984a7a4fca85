<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UseEdit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" Visible="false" />
<asp:DropDownList ID="drodw" runat="server" />
<asp:TextBox ID="txtyhh" runat="server" />
<asp:TextBox ID="txtxm" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" ControlToValidate="txtxm" ErrorMessage="姓名不可为空!" />
<asp:DropDownList ID="drpyhz" runat="server" />
<asp:TextBox ID="txtPass" runat="server" />
<asp:LinkButton ID="lnkExit" runat="server" Text="返回" />
<asp:RadioButtonList ID="drozt" runat="server"><asp:ListItem Value="0" Selected="True">有效</asp:ListItem><asp:ListItem Value="1">无效</asp:ListItem></asp:RadioButtonList>
</form>
</body>
</html>
