<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UserGroupManageModule" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="groupID" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:Label ID="lbgroupcode" runat="server" />
<asp:Label ID="lbgroupdesc" runat="server" />
</form>
</body>
</html>
