<%@ Page Language="C#" AutoEventWireup="false" ClassName="PriceCalculation_aspx" Inherits="CALDETEC.Web.MarketingManage.PriceCalculation" %>
<%@ Register Src="~/CALDETEC/Web/MarketingManage/UCPriceManageLeft.ascx" TagName="UCPriceManageLeft" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
<asp:Label ID="lblTotal" runat="server" />
<asp:Label ID="lblTotoalPcs" runat="server" />
<asp:Label ID="lblTotal1" runat="server" />
<asp:Label ID="lblTotal3" runat="server" />
<asp:Label ID="lblTotalArea" runat="server" />
<asp:Label ID="lblCurrent" runat="server" />
<asp:Label ID="lblCurrentArea" runat="server" />
<asp:Label ID="lblCurrentPcs" runat="server" />
<asp:Label ID="lblCurrent1" runat="server" />
<asp:Label ID="lblCruurent2" runat="server" />
<asp:Label ID="lblTotalProject" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblProject1" runat="server" />
<asp:Label ID="lblTotoalSaleIncome" runat="server" />
<asp:Label ID="lblSaleIncome1" runat="server" />
<asp:Label ID="lblSaleIncome" runat="server" />
<asp:TextBox ID="txtnFixPricePlanID" style="display:none" runat="server" />
<asp:Label ID="lblCurrentotalSaleIncom" runat="server" />
<uc1:UCPriceManageLeft ID="myUCPriceManageLeft" runat="server" />
</form>
</body>
</html>
