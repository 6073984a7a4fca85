<%@ Page Language="C#" AutoEventWireup="false" ClassName="PaymentManage_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.PaymentManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCHouseSelect.ascx" TagName="UCHouseSelect" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCHouseSelect ID="myUCHouseSelect" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:ImageButton ID="imgPaymentOperate" runat="server" AlternateText="交款操作" />
<asp:ImageButton ID="ibtGo" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdList" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="sContractNo" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="sProductName" /><asp:BoundColumn DataField="dlTotalPrices" /><asp:BoundColumn DataField="dtContractTime" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<div id="Div2" runat="server"></div>
<asp:Panel ID="pnlList" runat="server" />
<asp:Label ID="lblNoget" runat="server" />
全部未收金额 <asp:TextBox ID="txtAllNoget" runat="server" />
<asp:Label ID="lblTotalPrices" runat="server" />
总价 <asp:TextBox ID="txtTotalPrices" runat="server" />
未收房款 <asp:TextBox ID="txtNoget" runat="server" />
<asp:Label ID="lblOtherNoget" runat="server" />
其他未收款 <asp:TextBox ID="txtOtherNoget" runat="server" />
<asp:Label ID="lblAllget" runat="server" />
全部已收金额 <asp:TextBox ID="txtAllget" runat="server" />
<asp:Label ID="lblOtherTotal" runat="server" />
其他款合计 <asp:TextBox ID="txtOtherTotal" runat="server" />
<asp:Label ID="lblLastFee" runat="server" />
尾款 <asp:TextBox ID="txtLastFee" runat="server" />
<asp:Label ID="lblAllNoget" runat="server" />
房间 <asp:TextBox ID="txtHouseAllName" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
付款方式 <asp:TextBox ID="txtPaymentTemplete" runat="server" />
<asp:Label ID="lblHouseAllName" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblPaymentTemplete" runat="server" />
<asp:Label ID="lblTotalPaid" runat="server" />
已付款合计 <asp:TextBox ID="txtTotalPaid" runat="server" />
多收款 <asp:TextBox ID="txtOutOfPayment" runat="server" />
<asp:Label ID="lblOutOfPayment" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
余款 <asp:TextBox ID="txtLeftCashAmount" runat="server" />
<asp:Label ID="lblLeftCashAmount" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
