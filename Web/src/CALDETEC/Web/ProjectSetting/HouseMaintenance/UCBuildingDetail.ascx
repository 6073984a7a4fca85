<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.UCBuildingDetail" %>
<asp:Label ID="lblnBuildingID" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
<asp:Label ID="lblsContractBuildingNo" runat="server" />
合同楼栋号 <asp:TextBox ID="txtsContractBuildingNo" runat="server" />
<asp:Label ID="lblsBuildingCode" runat="server" />
楼栋编码 <asp:TextBox ID="txtsBuildingCode" runat="server" />
<asp:Label ID="lblsBuildingName" runat="server" />
楼栋名称 <asp:TextBox ID="txtsBuildingName" runat="server" />
<asp:Label ID="lbldtStartTime" runat="server" />
开工时间 <asp:TextBox ID="txtdtStartTime" runat="server" />
<asp:Label ID="lbldtFinishTime" runat="server" />
竣工时间 <asp:TextBox ID="txtdtFinishTime" runat="server" />
<asp:Label ID="lblsReportNo" runat="server" />
报表编号 <asp:TextBox ID="txtsReportNo" runat="server" />
<asp:Label ID="lbldlBuildArea" runat="server" />
建筑面积 <asp:TextBox ID="txtdlBuildArea" runat="server" />
<asp:Label ID="lbldlUseArea" runat="server" />
套内面积 <asp:TextBox ID="txtdlUseArea" runat="server" />
<asp:Label ID="lbldlGreenArea" runat="server" />
绿化面积 <asp:TextBox ID="txtdlGreenArea" runat="server" />
<asp:Label ID="lblnFloorNumber" runat="server" />
楼层数 <asp:TextBox ID="txtnFloorNumber" runat="server" />
<asp:Label ID="lblnSubFloorNumber" runat="server" />
地下楼层数 <asp:TextBox ID="txtnSubFloorNumber" runat="server" />
<asp:Label ID="lblnHouseNumber" runat="server" />
户数 <asp:TextBox ID="txtnHouseNumber" runat="server" />
<asp:Label ID="lbldlPriceExpected" runat="server" />
预期价格 <asp:TextBox ID="txtdlPriceExpected" runat="server" />
<asp:Label ID="lbldtLiveInTime" runat="server" />
入住时间 <asp:TextBox ID="txtdtLiveInTime" runat="server" />
<asp:Label ID="lblsSurfacePicture" runat="server" />
<asp:Label ID="lblsPlanePicture" runat="server" />
<asp:Label ID="lblsDevelopCompany" runat="server" />
开发公司 <asp:TextBox ID="txtsDevelopCompany" runat="server" />
<asp:Label ID="lbldtBeginSaleDate" runat="server" />
开盘时间 <asp:TextBox ID="txtdtBeginSaleDate" runat="server" />
<asp:Label ID="lblsPeriodName" runat="server" />
<asp:Label ID="lblsBuildPlanAreaCode" runat="server" />
规划区编码 <asp:TextBox ID="txtsBuildPlanAreaCode" runat="server" />
<asp:Label ID="lblsBuildType" runat="server" />
<asp:Label ID="lbldlFloorHight" runat="server" />
层高 <asp:TextBox ID="txtdlFloorHight" runat="server" />
<asp:Label ID="lbldlBuildingHight" runat="server" />
楼高 <asp:TextBox ID="txtdlBuildingHight" runat="server" />
<asp:Label ID="lblsDescription" runat="server" />
描述 <asp:TextBox ID="txtsDescription" runat="server" />
期数 <asp:DropDownList ID="ddlnPeriodID" DataTextField="sPeriodName" DataValueField="nID" runat="server" AutoPostBack="true" />
建筑类型 <asp:TextBox ID="txtsBuildType" runat="server" />
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
项目名称 <asp:TextBox ID="txtProjectName" runat="server" />
<asp:TextBox ID="txtRegionID" style="display:none" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:RequiredFieldValidator ID="rfvBuildName" runat="server" ControlToValidate="txtsBuildingName" ErrorMessage="楼栋名称不能为空！" />
<asp:RequiredFieldValidator ID="rfvBuildCode" runat="server" ControlToValidate="txtsBuildingCode" ErrorMessage="楼栋编码不能为空！" />
<asp:RangeValidator ID="rgvStartTime" runat="server" ControlToValidate="txtdtStartTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开工时间不是有效的日期！" />
<asp:RegularExpressionValidator ID="revBuildArea" runat="server" ControlToValidate="txtdlBuildArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="建筑面积必须是数字！" />
<asp:RangeValidator ID="rgvEndTime" runat="server" ControlToValidate="txtdtFinishTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="竣工时间不是有效的日期！" />
<asp:RegularExpressionValidator ID="revGreenArea" runat="server" ControlToValidate="txtdlGreenArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="绿化面积必须是数字！" />
<asp:RangeValidator ID="rgvOutTime" runat="server" ControlToValidate="txtdtBeginSaleDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开盘时间不是有效的日期！" />
<asp:RegularExpressionValidator ID="revUseArea" runat="server" ControlToValidate="txtdlUseArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="使用面积必须是数字！" />
<asp:RangeValidator ID="rgvLiveinTime" runat="server" ControlToValidate="txtdtLiveInTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="入住时间不是有效的日期！" />
<asp:RegularExpressionValidator ID="revPriceExcept" runat="server" ControlToValidate="txtdlPriceExpected" ValidationExpression="\d+(\.\d+)?" ErrorMessage="预期价格必须是数字！" />
<asp:RegularExpressionValidator ID="revFloorHigh" runat="server" ControlToValidate="txtdlFloorHight" ValidationExpression="\d+(\.\d+)?" ErrorMessage="层高必须是数字！" />
<asp:RegularExpressionValidator ID="revFloornum" runat="server" ControlToValidate="txtnFloorNumber" ValidationExpression="\d+" ErrorMessage="楼层数必须是整数！" />
<asp:RegularExpressionValidator ID="revBuildHigh" runat="server" ControlToValidate="txtdlBuildingHight" ValidationExpression="\d+(\.\d+)?" ErrorMessage="楼高必须是数字！" />
<asp:RegularExpressionValidator ID="revSubFloornum" runat="server" ControlToValidate="txtnSubFloorNumber" ValidationExpression="\d+" ErrorMessage="地下楼层数必须是整数！" />
<asp:RegularExpressionValidator ID="revHousenum" runat="server" ControlToValidate="txtnHouseNumber" ValidationExpression="\d+" ErrorMessage="户数必须是整数！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Image ID="imgPicture1" runat="server" />
<asp:Image ID="imgPicture2" runat="server" />
<asp:Button ID="btnClear1" runat="server" Text="清除外观图" />
<asp:Button ID="btnUpLoad1" runat="server" Text="上传外观图" />
<asp:Button ID="btnClear2" runat="server" Text="清除平面图" />
<asp:Button ID="btnUpLoad2" runat="server" Text="上传平面图" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtUpPic" runat="server" AlternateText="上传" />
<asp:ImageButton ID="ibtCnlPic" runat="server" AlternateText="取消" />
<asp:Panel ID="pnlSelPic" runat="server" />
<asp:TextBox ID="txtPicno" style="display:none" runat="server" />
区域名称 <asp:TextBox ID="txtRegionName" runat="server" />
