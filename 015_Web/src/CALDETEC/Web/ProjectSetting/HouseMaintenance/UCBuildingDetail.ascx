<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.UCBuildingDetail" %>
<asp:Label ID="lblnBuildingID" runat="server" />
<asp:TextBox ID="txtnBuildingID" runat="server" />
<asp:Label ID="lblsContractBuildingNo" runat="server" />
<asp:TextBox ID="txtsContractBuildingNo" runat="server" />
<asp:Label ID="lblsBuildingCode" runat="server" />
<asp:TextBox ID="txtsBuildingCode" runat="server" />
<asp:Label ID="lblsBuildingName" runat="server" />
<asp:TextBox ID="txtsBuildingName" runat="server" />
<asp:Label ID="lbldtStartTime" runat="server" />
<asp:TextBox ID="txtdtStartTime" runat="server" />
<asp:Label ID="lbldtFinishTime" runat="server" />
<asp:TextBox ID="txtdtFinishTime" runat="server" />
<asp:Label ID="lblsReportNo" runat="server" />
<asp:TextBox ID="txtsReportNo" runat="server" />
<asp:Label ID="lbldlBuildArea" runat="server" />
<asp:TextBox ID="txtdlBuildArea" runat="server" />
<asp:Label ID="lbldlUseArea" runat="server" />
<asp:TextBox ID="txtdlUseArea" runat="server" />
<asp:Label ID="lbldlGreenArea" runat="server" />
<asp:TextBox ID="txtdlGreenArea" runat="server" />
<asp:Label ID="lblnFloorNumber" runat="server" />
<asp:TextBox ID="txtnFloorNumber" runat="server" />
<asp:Label ID="lblnSubFloorNumber" runat="server" />
<asp:TextBox ID="txtnSubFloorNumber" runat="server" />
<asp:Label ID="lblnHouseNumber" runat="server" />
<asp:TextBox ID="txtnHouseNumber" runat="server" />
<asp:Label ID="lbldlPriceExpected" runat="server" />
<asp:TextBox ID="txtdlPriceExpected" runat="server" />
<asp:Label ID="lbldtLiveInTime" runat="server" />
<asp:TextBox ID="txtdtLiveInTime" runat="server" />
<asp:Label ID="lblsSurfacePicture" runat="server" />
<asp:Label ID="lblsPlanePicture" runat="server" />
<asp:Label ID="lblsDevelopCompany" runat="server" />
<asp:TextBox ID="txtsDevelopCompany" runat="server" />
<asp:Label ID="lbldtBeginSaleDate" runat="server" />
<asp:TextBox ID="txtdtBeginSaleDate" runat="server" />
<asp:Label ID="lblsPeriodName" runat="server" />
<asp:Label ID="lblsBuildPlanAreaCode" runat="server" />
<asp:TextBox ID="txtsBuildPlanAreaCode" runat="server" />
<asp:Label ID="lblsBuildType" runat="server" />
<asp:Label ID="lbldlFloorHight" runat="server" />
<asp:TextBox ID="txtdlFloorHight" runat="server" />
<asp:Label ID="lbldlBuildingHight" runat="server" />
<asp:TextBox ID="txtdlBuildingHight" runat="server" />
<asp:Label ID="lblsDescription" runat="server" />
<asp:TextBox ID="txtsDescription" runat="server" />
<asp:DropDownList ID="ddlnPeriodID" DataTextField="sPeriodName" DataValueField="nID" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtsBuildType" runat="server" />
<asp:TextBox ID="txtsStatus" runat="server" />
<asp:TextBox ID="txtProjectID" runat="server" />
<asp:TextBox ID="txtProjectName" runat="server" />
<asp:TextBox ID="txtRegionID" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:RequiredFieldValidator ID="rfvBuildName" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="rfvBuildCode" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvStartTime" runat="server" ControlToValidate="txtdtStartTime" Enabled="false" />
<asp:RegularExpressionValidator ID="revBuildArea" runat="server" ControlToValidate="txtdlBuildArea" Enabled="false" />
<asp:RangeValidator ID="rgvEndTime" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="revGreenArea" runat="server" ControlToValidate="txtdlGreenArea" Enabled="false" />
<asp:RangeValidator ID="rgvOutTime" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="revUseArea" runat="server" ControlToValidate="txtdlUseArea" Enabled="false" />
<asp:RangeValidator ID="rgvLiveinTime" runat="server" ControlToValidate="txtdtLiveInTime" Enabled="false" />
<asp:RegularExpressionValidator ID="revPriceExcept" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="revFloorHigh" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="revFloornum" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="revBuildHigh" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="revSubFloornum" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="revHousenum" runat="server" Visible="false" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Image ID="imgPicture1" runat="server" />
<asp:Image ID="imgPicture2" runat="server" />
<asp:Button ID="btnClear1" runat="server" />
<asp:Button ID="btnUpLoad1" runat="server" />
<asp:Button ID="btnClear2" runat="server" />
<asp:Button ID="btnUpLoad2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtUpPic" runat="server" />
<asp:ImageButton ID="ibtCnlPic" runat="server" />
<asp:Panel ID="pnlSelPic" runat="server" />
<asp:TextBox ID="txtPicno" runat="server" />
<asp:TextBox ID="txtRegionName" runat="server" />
