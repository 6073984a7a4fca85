<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseProcessAdjuest_aspx" Inherits="CALDETEC.Web.Sales.SalesSpecial.HouseProcessAdjuest" %>
<%@ Register Src="~/CALDETEC/Web/UCSaleTempProcessDetail.ascx" TagName="UCSaleTempProcessDetail" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHouseName" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:Label ID="Label1" runat="server" />
<asp:Image ID="imgHouse" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:LinkButton ID="lbtApply" runat="server" Text="申请信息" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:Label ID="lblStatue" runat="server" />
<asp:Label ID="lblSales" runat="server" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="sCurrencySystemCode" /><asp:BoundColumn DataField="sFinishTimeLimit" /><asp:BoundColumn DataField="sFinishTime" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtAddProcess" runat="server" AlternateText="新增进程" />
<asp:ImageButton ID="ibtEditProcess" runat="server" AlternateText="修改进程" />
<asp:ImageButton ID="ibtDeleteProcess" runat="server" AlternateText="删除进程" />
<asp:Panel ID="pnlProcessData" runat="server" />
<asp:ImageButton ID="ibtSaleProcess" runat="server" AlternateText="进程生效" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:Image ID="imgAdjuest" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Panel ID="pnlUCSaleTempProcessDetail" runat="server" Visible="false"><uc1:UCSaleTempProcessDetail ID="UCSaleTempProcessDetail1" runat="server" /></asp:Panel>
<asp:ImageButton ID="ImgAdjuestOpen" runat="server" AlternateText="申请信息" />
<asp:Label ID="txtUnDistruMoney" runat="server" />
<asp:Label ID="txtDistruMoney" runat="server" />
</form>
</body>
</html>
