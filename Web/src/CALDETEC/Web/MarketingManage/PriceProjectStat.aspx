<%@ Page Language="C#" AutoEventWireup="false" ClassName="PriceProjectStat_aspx" Inherits="CALDETEC.Web.MarketingManage.PriceProjectStat" %>
<%@ Register Src="~/CALDETEC/Web/MarketingManage/UCPriceManageLeft.ascx" TagName="UCPriceManageLeft" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdHousePrice" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:LinkButton ID="lbtHouseType" runat="server" Text="户型" />
<asp:LinkButton ID="lbtFaceTo" runat="server" Text="朝向" />
<asp:LinkButton ID="lbtBuildingType" runat="server" Text="楼型" />
<asp:LinkButton ID="lbtBuildArea" runat="server" Text="面积" />
<asp:TextBox ID="txtnFixPricePlanID" style="display:none" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnStartType" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<uc1:UCPriceManageLeft ID="myUCPriceManageLeft" runat="server" />
</form>
</body>
</html>
