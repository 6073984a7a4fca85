<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UserGroupEdit" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:HyperLink ID="lnkExit" runat="server" />
用户组代码 <asp:TextBox ID="txtgroupcode" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" ControlToValidate="txtgroupcode" ErrorMessage="用户组代码不可为空!" />
用户组名称 <asp:TextBox ID="txtgroupdesc" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtgroupdesc" ErrorMessage="用户组名称不可为空!" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
