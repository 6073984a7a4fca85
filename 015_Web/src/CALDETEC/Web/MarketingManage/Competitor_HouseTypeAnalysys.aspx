<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_HouseTypeAnalysys_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_HouseTypeAnalysys" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtHouseTypeLayout" runat="server" />
<asp:TextBox ID="txtHouseType" runat="server" />
<asp:TextBox ID="txtHouseArea" runat="server" />
<asp:TextBox ID="txtHouseFace" runat="server" />
<asp:TextBox ID="txtHouseCountAndRate" runat="server" />
<asp:TextBox ID="txtHouseUnitPrice" runat="server" />
<asp:TextBox ID="txtFloorPriceDfference" runat="server" />
<asp:TextBox ID="txtTotalPriceDfference" runat="server" />
<asp:TextBox ID="txtSaleCondition" runat="server" />
<asp:TextBox ID="txtHouseTypeScore" runat="server" />
<asp:TextBox ID="txtWholeSpecialty" runat="server" />
<asp:Panel ID="pnlHouseTypeAnalysys" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
