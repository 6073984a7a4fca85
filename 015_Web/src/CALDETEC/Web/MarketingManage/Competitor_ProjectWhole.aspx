<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_ProjectWhole_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_ProjectWhole" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtBuildArea" runat="server" />
<asp:TextBox ID="txtTotalArea" runat="server" />
<asp:TextBox ID="txtHouseCount" runat="server" />
<asp:TextBox ID="txtVirescenceRate" runat="server" />
<asp:TextBox ID="txtCapacityRate" runat="server" />
<asp:TextBox ID="txtBulidLayout" runat="server" />
<asp:TextBox ID="txtBulidPeriod" runat="server" />
<asp:TextBox ID="txtBulidSize" runat="server" />
<asp:TextBox ID="txtBulidType" runat="server" />
<asp:TextBox ID="txtBulidStructure" runat="server" />
<asp:TextBox ID="txtClubArea" runat="server" />
<asp:TextBox ID="txtClubFunction" runat="server" />
<asp:TextBox ID="txtClubManageType" runat="server" />
<asp:TextBox ID="txtParkingRate" runat="server" />
<asp:TextBox ID="txtParkingPrice" runat="server" />
<asp:TextBox ID="txtOtherEquipment" runat="server" />
<asp:TextBox ID="txtAroundDescription" runat="server" />
<asp:Panel ID="pnlProjectWhole" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
