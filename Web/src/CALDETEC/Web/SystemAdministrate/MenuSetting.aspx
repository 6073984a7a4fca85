<%@ Page Language="C#" AutoEventWireup="false" ClassName="MenuSetting_aspx" Inherits="CALDETEC.Web.SystemAdministrate.MenuSetting" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<iewc:TreeView ID="treMenu" runat="server" />
<asp:Label ID="lblFrame" runat="server" />
<div id="treeModify" runat="server"></div>
</form>
</body>
</html>
