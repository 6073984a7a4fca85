<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmwh_tree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbl_Curnodeid" runat="server" />
<asp:Label ID="lbl_Error" runat="server" />
<iewc:TreeView ID="TreeView1" runat="server" />
<asp:Label ID="lblParentID" runat="server" />
</form>
</body>
</html>
