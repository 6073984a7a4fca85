<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_New_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_New" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Image ID="Image3" runat="server" />
<asp:TextBox ID="txtObjectName" runat="server" />
<asp:TextBox ID="txtTelephone" runat="server" />
<asp:DropDownList ID="ddlSaleType" runat="server"><asp:ListItem Value="1">期房</asp:ListItem><asp:ListItem Value="2">现房</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtLocation" runat="server" />
<asp:TextBox ID="txtHouseUse" runat="server" />
<asp:TextBox ID="txtDeveloper" runat="server" />
<asp:TextBox ID="txtPlaner" runat="server" />
<asp:TextBox ID="txtDesigner" runat="server" />
<asp:TextBox ID="txtBuilder" runat="server" />
<asp:TextBox ID="txtSurveillanceCompany" runat="server" />
<asp:TextBox ID="txtHouseManage" runat="server" />
<asp:TextBox ID="txtIndustryCharge" runat="server" />
<asp:TextBox ID="txtCustomerSource" runat="server" />
<asp:TextBox ID="txtSaleAnalyse" runat="server" />
<asp:TextBox ID="txtProjectScore" runat="server" />
<asp:TextBox ID="txtInvestigateResult" runat="server" />
<asp:TextBox ID="txtInvestigater" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:Image ID="Image7" runat="server" />
<asp:Image ID="Image8" runat="server" />
<asp:TextBox ID="txtInvestigateDate" runat="server" />
<asp:TextBox ID="txtNatureCondition" runat="server" />
<asp:TextBox ID="txtraffic" runat="server" />
<asp:TextBox ID="txtEducation" runat="server" />
<asp:TextBox ID="txtCommerce" runat="server" />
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
<asp:TextBox ID="txtOutsideFitment" runat="server" />
<asp:TextBox ID="txtCommonFitment" runat="server" />
<asp:TextBox ID="txtInsideFitment" runat="server" />
<asp:TextBox ID="txtHeatingType" runat="server" />
<asp:TextBox ID="txtCoolType" runat="server" />
<asp:TextBox ID="txtHotwater" runat="server" />
<asp:TextBox ID="txtDrinkingwater" runat="server" />
<asp:TextBox ID="txtTVType" runat="server" />
<asp:TextBox ID="txtCommunicationType" runat="server" />
<asp:TextBox ID="txtIntelligentize" runat="server" />
<asp:TextBox ID="txtOtherDivice" runat="server" />
<asp:TextBox ID="txtCertificateCondition" runat="server" />
<asp:TextBox ID="txtSalingCondition" runat="server" />
<asp:TextBox ID="txtSaleTime" runat="server" />
<asp:TextBox ID="txtSalePrice" runat="server" />
<asp:TextBox ID="txtBeginSaleDate" runat="server" />
<asp:TextBox ID="txtBeginSalePrice" runat="server" />
<asp:TextBox ID="txtBeginSalePolicy" runat="server" />
<asp:TextBox ID="txtCurrentSalePrice" runat="server" />
<asp:TextBox ID="txtSaleSchedule" runat="server" />
<asp:TextBox ID="txtMortgageCondition" runat="server" />
<asp:TextBox ID="txtDiscount" runat="server" />
<asp:TextBox ID="txtPriceAnalyse" runat="server" />
<asp:TextBox ID="txtAdCondition" runat="server" />
<asp:TextBox ID="txtSalePlace" runat="server" />
<asp:TextBox ID="txtTempletCondition" runat="server" />
<asp:TextBox ID="txtVisualCondition" runat="server" />
<asp:TextBox ID="txtSalesPromotion" runat="server" />
<asp:TextBox ID="txtOtherSaleCondition" runat="server" />
<asp:Panel ID="pnl" runat="server" />
<uc1:County ID="UCCounty" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<uc2:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
