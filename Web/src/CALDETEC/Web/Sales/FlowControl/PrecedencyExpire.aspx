<%@ Page Language="C#" AutoEventWireup="false" ClassName="PrecedencyExpire_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.PrecedencyExpire" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdPrecedency" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nPrecedencyContractID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sPriorityNo" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="dtExpireDate" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdProcess" runat="server" />
<asp:ImageButton ID="ibtChange" runat="server" AlternateText="转认购" />
<asp:ImageButton ID="ibtQuit" runat="server" AlternateText="作废" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblFirstPhone" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblWork" runat="server" />
<asp:Label ID="lblMobile" runat="server" />
<asp:Label ID="lblFamilyTel" runat="server" />
<asp:Label ID="lblAddress" runat="server" />
<asp:Label ID="lblCustomerType" runat="server" />
<asp:Label ID="lblExpireDate" runat="server" />
<asp:Label ID="lblSaleTotalPrices" runat="server" />
<asp:Label ID="lblSincerity" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblPayType" runat="server" />
<asp:Label ID="lblUserName" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblPriorityNo" runat="server" />
<asp:Label ID="lblMortgagePercent" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblSalesTime" runat="server" />
<asp:Label ID="lblHouseCode" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
<asp:Label ID="lblPublicArea" runat="server" />
<asp:Label ID="lblUseArea" runat="server" />
<asp:Label ID="lblGardenArea" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblTotalPrices" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:Label ID="lblSex" runat="server" />
<asp:ImageButton ID="ibtPayment" runat="server" AlternateText="收款" />
<asp:Label ID="lblClosed" runat="server" />
<asp:Label ID="lblWorkTel" runat="server" />
</form>
</body>
</html>
