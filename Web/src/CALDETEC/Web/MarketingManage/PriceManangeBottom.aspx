<%@ Page Language="C#" AutoEventWireup="false" ClassName="PriceManangeBottom_aspx" Inherits="CALDETEC.Web.MarketingManage.PriceManangeBottom" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblsHouseName" runat="server" />
<asp:Label ID="lblsSaleStatusName" runat="server" />
<asp:Label ID="lblsHouseTypeName" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
<asp:Panel ID="pnlListHouse" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblTotalPrices" runat="server" />
</form>
</body>
</html>
