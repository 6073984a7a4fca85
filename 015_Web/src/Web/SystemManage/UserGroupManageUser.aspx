<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UserGroupManageUser" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbgroupcode" runat="server" />
<asp:Label ID="lbgroupdesc" runat="server" />
<asp:TextBox ID="groupID" runat="server" />
<select id="msel_SelectFrom0" runat="server"></select>
<select id="msel_SelectTo0" runat="server"></select>
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<button id="msel_AddAll0" runat="server"></button>
<button id="msel_Remove0" runat="server"></button>
<button id="msel_RemoveAll0" runat="server"></button>
<button id="msel_Add0" runat="server"></button>
</form>
</body>
</html>
