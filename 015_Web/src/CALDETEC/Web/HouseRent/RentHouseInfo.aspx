<%@ Page Language="C#" AutoEventWireup="false" ClassName="RentHouseInfo_aspx" Inherits="Web.HouseRent.RentHouseInfo" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtsDescription" runat="server" />
<asp:Label ID="lblsDescription" runat="server" />
<asp:TextBox ID="txtsEquipment" runat="server" />
<asp:Label ID="lblsEquipment" runat="server" />
<asp:TextBox ID="txtsStructurePicture" runat="server" />
<asp:Label ID="lblsStructurePicture" runat="server" />
<asp:TextBox ID="txtsHouseTypePictureDesc" runat="server" />
<asp:Label ID="lblsHouseTypePictureDesc" runat="server" />
<asp:TextBox ID="txtsHouseTypePicture" runat="server" />
<asp:Label ID="lblsHouseTypePicture" runat="server" />
<asp:TextBox ID="txtsDevelopCompany" runat="server" />
<asp:Label ID="lblsDevelopCompany" runat="server" />
<asp:Label ID="lblnIsBalanced" runat="server" />
<asp:Label ID="lblnHouseTypeID" runat="server" />
<asp:Label ID="lblnSaleStatusID" runat="server" />
<asp:TextBox ID="txtsHouseBuildStructure" runat="server" />
<asp:Label ID="lblsHouseBuildStructure" runat="server" />
<asp:Label ID="lblsCurrencySystem" runat="server" />
<asp:Label ID="lblsBuildType" runat="server" />
<asp:TextBox ID="txtdlTotalPrices" runat="server" />
<asp:Label ID="lbldlTotalPrices" runat="server" />
<asp:Label ID="lblsHouseUse" runat="server" />
<asp:TextBox ID="txtdlUnitPrice" runat="server" />
<asp:Label ID="lbldlUnitPrice" runat="server" />
<asp:Label ID="lblsStructure" runat="server" />
<asp:TextBox ID="txtdlBuildArea" runat="server" />
<asp:Label ID="lbldlBuildArea" runat="server" />
<asp:Label ID="lblsFaceTo" runat="server" />
<asp:TextBox ID="txtdlPublicArea" runat="server" />
<asp:Label ID="lbldlPublicArea" runat="server" />
<asp:TextBox ID="txtsContractHouseNo" runat="server" />
<asp:Label ID="lblsContractHouseNo" runat="server" />
<asp:TextBox ID="txtdlFlatArea" runat="server" />
<asp:Label ID="lbldlFlatArea" runat="server" />
<asp:TextBox ID="txtsHouseNo" runat="server" />
<asp:Label ID="lblsHouseNo" runat="server" />
<asp:TextBox ID="txtdlGardenArea" runat="server" />
<asp:Label ID="lbldlGardenArea" runat="server" />
<asp:TextBox ID="txtsFloorName" runat="server" />
<asp:Label ID="lblsFloorName" runat="server" />
<asp:TextBox ID="txtdlUseArea" runat="server" />
<asp:Label ID="lbldlUseArea" runat="server" />
<asp:TextBox ID="txtsUnitName" runat="server" />
<asp:Label ID="lblsUnitName" runat="server" />
<asp:TextBox ID="txtdtBeginSaleDate" runat="server" />
<asp:Label ID="lbldtBeginSaleDate" runat="server" />
<asp:Label ID="lblnPeriodID" runat="server" />
<asp:TextBox ID="txtsHouseCode" runat="server" />
<asp:Label ID="lblsHouseCode" runat="server" />
<asp:TextBox ID="txtperiod" runat="server" />
<asp:TextBox ID="txtFaceTo" runat="server" />
<asp:TextBox ID="txtStructure" runat="server" />
<asp:TextBox ID="txtHouseUse" runat="server" />
<asp:TextBox ID="txtBuildType" runat="server" />
<asp:TextBox ID="txtCurrencySystem" runat="server" />
<asp:TextBox ID="txtSaleStatus" runat="server" />
<asp:TextBox ID="txtHouseType" runat="server" />
<asp:Image ID="ImgHouseStyle" runat="server" />
<asp:Button ID="Button1" runat="server" Text="设为空房" />
<asp:CheckBox ID="chkIsBalanced" runat="server" />
</form>
</body>
</html>
