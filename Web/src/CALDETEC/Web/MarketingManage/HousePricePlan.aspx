<%@ Page Language="C#" AutoEventWireup="false" ClassName="HousePricePlan_aspx" Inherits="CALDETEC.Web.MarketingManage.HousePricePlan" %>
<%@ Register Src="~/CALDETEC/Web/MarketingManage/UCPriceManageLeft.ascx" TagName="UCPriceManageLeft" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHousePriceTab" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnBuildingRegionID" style="display:none" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtnStartType" style="display:none" runat="server" />
<asp:TextBox ID="txtnTempNo" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPrevious" runat="server" AlternateText="上一步" />
<div id="Div2" runat="server"></div>
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:Label ID="lblActiveFrame" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblMainFrame" runat="server" />
<asp:TextBox ID="txtnFixPricePlanID" style="display:none" runat="server" />
<asp:Label ID="lblStr" runat="server" />
<uc1:UCPriceManageLeft ID="myUCPriceManageLeft" runat="server" />
</form>
</body>
</html>
