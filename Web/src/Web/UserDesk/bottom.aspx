<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.bottom" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="logon" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<div id="showname" runat="server"></div>
<asp:Label ID="SeverDeptID" runat="server" />
科室 <asp:DropDownList ID="ddl_Dept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_Dept_SelectedIndexChanged" />
<asp:HiddenField ID="hidSSOUrl" runat="server" />
<asp:Button ID="Clear" runat="server" Text="清除缓存" OnClick="Clear_Click" />
</form>
</body>
</html>
