<%@ Page Language="C#" AutoEventWireup="false" ClassName="PrecedencySearch_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.PrecedencySearch" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHouseName" runat="server" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="优先权查询" />
<asp:Label ID="lblPrecedency" runat="server" />
<asp:Image ID="imgHouse" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:Image ID="imgCustomer" runat="server" />
<asp:LinkButton ID="lbtCustomer" runat="server" Text="客户信息" />
<asp:Image ID="imgPrecedency" runat="server" />
<asp:LinkButton ID="lbtPrecedencyContract" runat="server" Text="优先权合同" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="lblHouse" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
房号 <asp:TextBox ID="txtHouseCode" runat="server" />
建筑面积 <asp:TextBox ID="txtBuildArea" runat="server" />
公摊面积 <asp:TextBox ID="txtPublicArea" runat="server" />
套内面积 <asp:TextBox ID="txtUseArea" runat="server" />
花园面积 <asp:TextBox ID="txtGardenArea" runat="server" />
单价 <asp:TextBox ID="txtUnitPrice" runat="server" />
总价 <asp:TextBox ID="txtTotalPrices" runat="server" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:Panel ID="pnlCustomerInfo" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblPrecedencyContract" runat="server" />
<asp:ImageButton ID="ibtPrecedencyContractOpen" runat="server" AlternateText="优先权合同" />
<asp:Panel ID="pnlPrecedencyContract" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblFirstPhone" runat="server" />
<asp:Label ID="lblCustomerType" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblAddress" runat="server" />
<asp:Label ID="lblPriorityNo" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblMortgagePercent" runat="server" />
<asp:Label ID="lblSincerity" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblSaleTotalPrices" runat="server" />
<asp:Label ID="lblSalesTime" runat="server" />
<asp:Label ID="lblExpireDate" runat="server" />
<asp:Label ID="lblPayType" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblUserName" runat="server" />
<asp:ImageButton ID="ibtChange" runat="server" AlternateText="转认购" />
<asp:ImageButton ID="ibtQuit" runat="server" AlternateText="作废" />
<asp:TextBox ID="txtDirectHouse" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtnPrecedencyContractID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPayment" runat="server" AlternateText="收款" />
<asp:Label ID="lblActivityStatus" runat="server" />
<asp:Label ID="lblSincerityAmount" runat="server" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:ButtonColumn CommandName="Select" DataTextField="sCustomerName" /><asp:BoundColumn DataField="sCertificateNo" /><asp:BoundColumn DataField="sMobile" /></Columns></asp:DataGrid>
<asp:Label ID="lblPostalCode" runat="server" />
<asp:Label ID="lblMobile" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
意向户型 <asp:CheckBoxList ID="chlHouseType" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
意向面积 <asp:CheckBoxList ID="chlBuildArea" runat="server" />
<asp:Label ID="lblFirstPeriodID" runat="server" />
<asp:Label ID="lblMonthPayID" runat="server" />
意向月供 <asp:CheckBoxList ID="chkMonthPayID" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
意向总价 <asp:CheckBoxList ID="chlTotalPrice" runat="server" />
意向首期 <asp:CheckBoxList ID="chlFirstPeriodID" runat="server" />
户型 <asp:TextBox ID="txtHouseType" runat="server" />
竣工套内面积 <asp:TextBox ID="txtFinishUseArea" runat="server" />
竣工公摊面积 <asp:TextBox ID="txtFinishPublicArea" runat="server" />
竣工建筑面积 <asp:TextBox ID="txtFinishBuildArea" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:Label ID="lblnAvtivty" runat="server" />
露台面积 <asp:TextBox ID="txtClosed" runat="server" />
<asp:Label ID="lblDateName" runat="server" />
<asp:Label ID="lblMobileName" runat="server" />
<asp:Label ID="lblCustomerTitle" runat="server" />
<asp:Label ID="lblCustomer" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
