<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_HouseTypeAnalysys_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_HouseTypeAnalysys" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
户型布局 <asp:TextBox ID="txtHouseTypeLayout" runat="server" />
房型 <asp:TextBox ID="txtHouseType" runat="server" />
户型面积 <asp:TextBox ID="txtHouseArea" runat="server" />
朝向 <asp:TextBox ID="txtHouseFace" runat="server" />
套数及比例 <asp:TextBox ID="txtHouseCountAndRate" runat="server" />
单价 <asp:TextBox ID="txtHouseUnitPrice" runat="server" />
楼层差价 <asp:TextBox ID="txtFloorPriceDfference" runat="server" />
总价差 <asp:TextBox ID="txtTotalPriceDfference" runat="server" />
销售情况 <asp:TextBox ID="txtSaleCondition" runat="server" />
户型评价 <asp:TextBox ID="txtHouseTypeScore" runat="server" />
整体特点 <asp:TextBox ID="txtWholeSpecialty" runat="server" />
<asp:Panel ID="pnlHouseTypeAnalysys" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
