<%@ Page Language="C#" AutoEventWireup="false" ClassName="MacketActive_aspx" Inherits="SaleWeb.MyHomePage.MacketActive" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtTaskType" runat="server" />
<asp:TextBox ID="txtnRoleID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnUserID" runat="server" />
<asp:DataGrid ID="dgdTask" runat="server" />
</form>
</body>
</html>
