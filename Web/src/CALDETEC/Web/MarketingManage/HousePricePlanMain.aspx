<%@ Page Language="C#" AutoEventWireup="false" ClassName="HousePricePlanMain_aspx" Inherits="CALDETEC.Web.MarketingManage.HousePricePlanMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblBuildArea" runat="server" />
<asp:Label ID="lblTotoalPrice" runat="server" />
<asp:Label ID="lblTotoalPriceName" runat="server" />
<asp:Label ID="lblBuildAreaName" runat="server" />
<asp:Label ID="lblHouseName" runat="server" />
<asp:Label ID="lblHouse" runat="server" />
<asp:Label ID="lblUnitPriceName" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:TextBox ID="txtnFixPricePlanID" style="display:none" runat="server" />
</form>
</body>
</html>
