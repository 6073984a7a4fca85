<%@ Page Language="C#" AutoEventWireup="false" ClassName="RentHouseInfo_aspx" Inherits="Web.HouseRent.RentHouseInfo" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
描述 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:Label ID="lblsDescription" runat="server" />
设备 <asp:TextBox ID="txtsEquipment" runat="server" />
<asp:Label ID="lblsEquipment" runat="server" />
结构图 <asp:TextBox ID="txtsStructurePicture" runat="server" />
<asp:Label ID="lblsStructurePicture" runat="server" />
户型图说明 <asp:TextBox ID="txtsHouseTypePictureDesc" runat="server" />
<asp:Label ID="lblsHouseTypePictureDesc" runat="server" />
户型图 <asp:TextBox ID="txtsHouseTypePicture" runat="server" />
<asp:Label ID="lblsHouseTypePicture" runat="server" />
开发公司 <asp:TextBox ID="txtsDevelopCompany" runat="server" />
<asp:Label ID="lblsDevelopCompany" runat="server" />
<asp:Label ID="lblnIsBalanced" runat="server" />
<asp:Label ID="lblnHouseTypeID" runat="server" />
<asp:Label ID="lblnSaleStatusID" runat="server" />
建筑结构 <asp:TextBox ID="txtsHouseBuildStructure" runat="server" />
<asp:Label ID="lblsHouseBuildStructure" runat="server" />
<asp:Label ID="lblsCurrencySystem" runat="server" />
<asp:Label ID="lblsBuildType" runat="server" />
总价 <asp:TextBox ID="txtdlTotalPrices" runat="server" />
<asp:Label ID="lbldlTotalPrices" runat="server" />
<asp:Label ID="lblsHouseUse" runat="server" />
单价 <asp:TextBox ID="txtdlUnitPrice" runat="server" />
<asp:Label ID="lbldlUnitPrice" runat="server" />
<asp:Label ID="lblsStructure" runat="server" />
建筑面积 <asp:TextBox ID="txtdlBuildArea" runat="server" />
<asp:Label ID="lbldlBuildArea" runat="server" />
<asp:Label ID="lblsFaceTo" runat="server" />
公摊面积 <asp:TextBox ID="txtdlPublicArea" runat="server" />
<asp:Label ID="lbldlPublicArea" runat="server" />
合同房号 <asp:TextBox ID="txtsContractHouseNo" runat="server" />
<asp:Label ID="lblsContractHouseNo" runat="server" />
平台面积 <asp:TextBox ID="txtdlFlatArea" runat="server" />
<asp:Label ID="lbldlFlatArea" runat="server" />
房号 <asp:TextBox ID="txtsHouseNo" runat="server" />
<asp:Label ID="lblsHouseNo" runat="server" />
花园面积 <asp:TextBox ID="txtdlGardenArea" runat="server" />
<asp:Label ID="lbldlGardenArea" runat="server" />
楼层名称 <asp:TextBox ID="txtsFloorName" runat="server" />
<asp:Label ID="lblsFloorName" runat="server" />
使用面积 <asp:TextBox ID="txtdlUseArea" runat="server" />
<asp:Label ID="lbldlUseArea" runat="server" />
单元名称 <asp:TextBox ID="txtsUnitName" runat="server" />
<asp:Label ID="lblsUnitName" runat="server" />
开盘日期 <asp:TextBox ID="txtdtBeginSaleDate" runat="server" />
<asp:Label ID="lbldtBeginSaleDate" runat="server" />
<asp:Label ID="lblnPeriodID" runat="server" />
房间编码 <asp:TextBox ID="txtsHouseCode" runat="server" />
<asp:Label ID="lblsHouseCode" runat="server" />
期数 <asp:TextBox ID="txtperiod" runat="server" />
朝向 <asp:TextBox ID="txtFaceTo" runat="server" />
结构 <asp:TextBox ID="txtStructure" runat="server" />
房屋用途 <asp:TextBox ID="txtHouseUse" runat="server" />
建筑类型 <asp:TextBox ID="txtBuildType" runat="server" />
币种 <asp:TextBox ID="txtCurrencySystem" runat="server" />
销售状态 <asp:TextBox ID="txtSaleStatus" runat="server" />
户型 <asp:TextBox ID="txtHouseType" runat="server" />
<asp:Image ID="ImgHouseStyle" runat="server" />
<asp:Button ID="Button1" runat="server" Text="设为空房" />
是否结算 <asp:CheckBox ID="chkIsBalanced" runat="server" />
</form>
</body>
</html>
