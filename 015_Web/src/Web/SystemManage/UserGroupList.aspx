<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UserGroupList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="dropInfoClass" runat="server" />
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:DropDownList ID="dropproductlist" runat="server" />
<asp:DropDownList ID="dropspeclist" runat="server" />
<input type="image" id="cmdQuery" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
