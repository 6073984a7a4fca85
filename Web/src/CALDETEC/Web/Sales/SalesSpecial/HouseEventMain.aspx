<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseEventMain_aspx" Inherits="CALDETEC.Web.Sales.SalesSpecial.HouseEventMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="txtPrecedency" runat="server" />
<asp:ImageButton ID="ibtQuickFind" runat="server" AlternateText="查询" />
<asp:TextBox ID="txtCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:Label ID="lblActiveX" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
</form>
</body>
</html>
