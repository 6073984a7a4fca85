<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.UCHouseDetail" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:Label ID="lblsHouseCode" runat="server" />
房间编码 <asp:TextBox ID="txtsHouseCode" runat="server" />
<asp:Label ID="lblnHouseSN" runat="server" />
房号序号 <asp:TextBox ID="txtnHouseSN" runat="server" />
<asp:Label ID="lblnUnitSN" runat="server" />
单元号 <asp:TextBox ID="txtnUnitSN" runat="server" />
<asp:Label ID="lblnFloorNo" runat="server" />
楼层 <asp:TextBox ID="txtnFloorNo" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblnBuilding" runat="server" />
<asp:Label ID="lblBuildingName" runat="server" />
<asp:Label ID="lblnPeriodID" runat="server" />
期数 <asp:DropDownList ID="ddlPeriNo" DataTextField="sPeriodName" DataValueField="nID" runat="server" />
<asp:Label ID="lbldtBeginSaleDate" runat="server" />
开盘时间 <asp:TextBox ID="txtdtBeginSaleDate" runat="server" />
<asp:Label ID="lblsUnitName" runat="server" />
单元名称 <asp:TextBox ID="txtsUnitName" runat="server" />
<asp:Label ID="lbldlUseArea" runat="server" />
套内面积 <asp:TextBox ID="txtdlUseArea" runat="server" />
<asp:RegularExpressionValidator ID="revUseArea" runat="server" ControlToValidate="txtdlUseArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="套内面积必须是数字！" />
<asp:Label ID="lblsFloorName" runat="server" />
楼层名称 <asp:TextBox ID="txtsFloorName" runat="server" />
<asp:Label ID="lbldlGardenArea" runat="server" />
花园面积 <asp:TextBox ID="txtdlGardenArea" runat="server" />
<asp:RegularExpressionValidator ID="revGardenArea" runat="server" ControlToValidate="txtdlGardenArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="花园面积必须是数字！" />
<asp:Label ID="lblsHouseNo" runat="server" />
房号 <asp:TextBox ID="txtsHouseNo" runat="server" />
<asp:Label ID="lbldlFlatArea" runat="server" />
平台面积 <asp:TextBox ID="txtdlFlatArea" runat="server" />
<asp:RegularExpressionValidator ID="revFlatArea" runat="server" ControlToValidate="txtdlFlatArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="平台面积必须是数字！" />
<asp:Label ID="lblsContractHouseNo" runat="server" />
合同房号 <asp:TextBox ID="txtsContractHouseNo" runat="server" />
<asp:Label ID="lbldlPublicArea" runat="server" />
公摊面积 <asp:TextBox ID="txtdlPublicArea" runat="server" />
<asp:RegularExpressionValidator ID="revPublicArea" runat="server" ControlToValidate="txtdlPublicArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="公摊面积必须是数字！" />
<asp:Label ID="lblsFaceTo" runat="server" />
<asp:Label ID="lbldlBuildArea" runat="server" />
建筑面积 <asp:TextBox ID="txtdlBuildArea" runat="server" />
<asp:RegularExpressionValidator ID="revBuildArea" runat="server" ControlToValidate="txtdlBuildArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="建筑面积必须是数字！" />
<asp:Label ID="lblsStructure" runat="server" />
结构 <asp:DropDownList ID="ddlStructure" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
<asp:Label ID="lbldlUnitPrice" runat="server" />
单价 <asp:TextBox ID="txtdlUnitPrice" runat="server" />
<asp:RegularExpressionValidator ID="revdlUnitPrice" runat="server" ControlToValidate="txtdlUnitPrice" ValidationExpression="\d+(\.\d+)?" ErrorMessage="单价必须是数字！" />
<asp:Label ID="lblsHouseUse" runat="server" />
<asp:Label ID="lblsBuildType" runat="server" />
建筑类型 <asp:DropDownList ID="ddlBuildType" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
<asp:Label ID="lblsHouseBuildStructure" runat="server" />
建筑结构 <asp:TextBox ID="txtsHouseBuildStructure" runat="server" />
<asp:Label ID="lblnHouseTypeID" runat="server" />
户型 <asp:DropDownList ID="ddlHouseType" DataTextField="sHouseTypeName" DataValueField="nHouseTypeID" runat="server" />
<asp:Label ID="lblsCurrencySystem" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencySystem" DataTextField="sCurrencySystemName" DataValueField="sCurrencySystemCode" runat="server" />
<asp:Label ID="lblnSaleStatusID" runat="server" />
销售状态 <asp:DropDownList ID="ddlSaleStatus" runat="server" />
<asp:Label ID="lblnIsBalanced" runat="server" />
是否结算 <asp:DropDownList ID="ddlIsBalanced" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:Label ID="lbldlTotalPrices" runat="server" />
<asp:Label ID="lblsDevelopCompany" runat="server" />
开发公司 <asp:TextBox ID="txtsDevelopCompany" runat="server" />
<asp:Label ID="lblsHouseTypePicture" runat="server" />
户型图 <asp:TextBox ID="txtsHouseTypePicture" runat="server" />
<asp:Label ID="lblsHouseTypePictureDesc" runat="server" />
户型图说明 <asp:TextBox ID="txtsHouseTypePictureDesc" runat="server" />
<asp:Label ID="lblsStructurePicture" runat="server" />
结构图 <asp:TextBox ID="txtsStructurePicture" runat="server" />
<asp:Label ID="lblsEquipment" runat="server" />
设备 <asp:TextBox ID="txtsEquipment" runat="server" />
<asp:Label ID="lblsDescription" runat="server" />
描述 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:ValidationSummary ID="vdsHouse" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:Label ID="lblFinishBuildArea" runat="server" />
竣工建筑面积 <asp:TextBox ID="txtdlFinishBuildArea" runat="server" />
<asp:RegularExpressionValidator ID="rgvFinishBuildArea" runat="server" ControlToValidate="txtdlFinishBuildArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="竣工建筑面积必须是数字！" />
<asp:Label ID="Label2" runat="server" />
竣工套内面积 <asp:TextBox ID="txtdlFinishUseArea" runat="server" />
<asp:RegularExpressionValidator ID="rgvFinishUseArea" runat="server" ControlToValidate="txtdlFinishUseArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="竣工套内面积必须是数字！" />
<asp:Label ID="lblFinishPublicArea" runat="server" />
竣工公摊面积 <asp:TextBox ID="txtdlFinishPublicArea" runat="server" />
<asp:RegularExpressionValidator ID="rgvFinishPublicArea" runat="server" ControlToValidate="txtdlFinishPublicArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="竣工公摊面积必须是数字！" />
总价 <asp:TextBox ID="txtdlTotalPrices" runat="server" />
<asp:RegularExpressionValidator ID="revTotalPrice" runat="server" ControlToValidate="txtdlTotalPrices" ValidationExpression="\d+(\.\d+)?" ErrorMessage="总价必须是数字！" />
<asp:Label ID="Label1" runat="server" />
<asp:RegularExpressionValidator ID="revLimitPrice" runat="server" ControlToValidate="txtLowest" ValidationExpression="\d+(\.\d+)?" ErrorMessage="最低价必须是数字！" />
竣工平台面积 <asp:TextBox ID="txtdlFinishFlatArea" runat="server" />
<asp:Label ID="lbldlFinishGardenArea" runat="server" />
竣工花园面积 <asp:TextBox ID="txtdlFinishGardenArea" runat="server" />
<asp:RegularExpressionValidator ID="revFinishGardenArea" runat="server" ControlToValidate="txtdlFinishGardenArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="竣工花园面积必须是数字！" />
<asp:Label ID="lbldlBasementArea" runat="server" />
地下室面积 <asp:TextBox ID="txtdlBasementArea" runat="server" />
<asp:Label ID="lbldlFinishBasementArea" runat="server" />
竣工地下室面积 <asp:TextBox ID="txtdlFinishBasementArea" runat="server" />
<asp:RegularExpressionValidator ID="revBasementArea" runat="server" ControlToValidate="txtdlBasementArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="地下室面积必须是数字！" />
<asp:RegularExpressionValidator ID="revFinishBasementArea" runat="server" ControlToValidate="txtdlFinishBasementArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="竣工地下室面积必须是数字！" />
<asp:RegularExpressionValidator ID="revFinishFlatArea" runat="server" ControlToValidate="txtdlFinishFlatArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="竣工平台面积必须是数字！" />
<asp:Label ID="lbldlFinishFlatArea" runat="server" />
房屋用途 <asp:DropDownList ID="ddlHouseUse" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
朝向 <asp:DropDownList ID="ddlFaceTo" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
最低价 <asp:TextBox ID="txtLowest" runat="server" />
装修标准 <asp:TextBox ID="txtsFitmentStandard" runat="server" />
<asp:Label ID="lblsFitmentStandard" runat="server" />
<asp:Label ID="lblDoorNumber" runat="server" />
门牌号 <asp:TextBox ID="txtsDoorNumber" runat="server" />
<asp:Label ID="lblConstructionAreaUnitPrice" runat="server" />
建筑面积单价 <asp:TextBox ID="txtConstructionAreaUnitPrice" runat="server" />
<asp:Label ID="lblConstructionArea" runat="server" />
施工面积 <asp:TextBox ID="txtConstructionArea" runat="server" />
<asp:RegularExpressionValidator ID="revConstructionArea" runat="server" ControlToValidate="txtConstructionArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="建筑面积必须是数字！" />
房屋样式 <asp:DropDownList ID="ddlHouseStyle" runat="server"><asp:ListItem Value="1">平层</asp:ListItem><asp:ListItem Value="2">跃层</asp:ListItem><asp:ListItem Value="3">复式</asp:ListItem></asp:DropDownList>
