<%@ Page Language="C#" AutoEventWireup="false" ClassName="MacketActive_aspx" Inherits="SaleWeb.MyHomePage.MacketActive" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtTaskType" style="display:none" runat="server" />
<asp:TextBox ID="txtnRoleID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnUserID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdTask" runat="server" />
</form>
</body>
</html>
