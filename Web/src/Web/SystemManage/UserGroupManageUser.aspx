<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UserGroupManageUser" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbgroupcode" runat="server" />
<asp:Label ID="lbgroupdesc" runat="server" />
<asp:TextBox ID="groupID" style="display:none" runat="server" />
可选用户 <select id="msel_SelectFrom0" runat="server" multiple="true" size="10" DataTextField="username" DataValueField="userid"></select>
已选用户 <select id="msel_SelectTo0" runat="server" multiple="true" size="10" DataTextField="username" DataValueField="userid"></select>
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<button id="msel_AddAll0" runat="server">&gt;&gt;</button>
<button id="msel_Remove0" runat="server">&lt;</button>
<button id="msel_RemoveAll0" runat="server">&lt;&lt;</button>
<button id="msel_Add0" runat="server">&gt;</button>
</form>
</body>
</html>
