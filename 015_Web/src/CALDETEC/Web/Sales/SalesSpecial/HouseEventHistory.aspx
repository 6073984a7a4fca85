<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Sales.SalesSpecial.HouseEventHistory" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:Label ID="lblStatus" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:Label ID="lblHouseArea" runat="server" />
<asp:Label ID="lblArea" runat="server" />
<asp:Label ID="lblHouseName" runat="server" />
<asp:DataGrid ID="dgdHouseEvent" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
