<%@ Page Language="C#" AutoEventWireup="false" ClassName="OutOfPayment_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.OutOfPayment" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
<asp:Label ID="Label13" runat="server" />
<asp:Label ID="lblHouseAllName" runat="server" />
房间 <asp:TextBox ID="txtHouseAllName" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblTotalPaid" runat="server" />
已付款合计 <asp:TextBox ID="txtTotalPaid" runat="server" />
<asp:Label ID="lblPaymentTemplete" runat="server" />
付款方式 <asp:TextBox ID="txtPaymentTemplete" runat="server" />
<asp:Label ID="Label14" runat="server" />
<asp:Label ID="lblTotalPrices" runat="server" />
总价 <asp:TextBox ID="txtTotalPrices" runat="server" />
<asp:Label ID="lblNoget" runat="server" />
未收房款 <asp:TextBox ID="txtNoget" runat="server" />
<asp:Label ID="lblLeftCashAmount" runat="server" />
余款 <asp:TextBox ID="txtLeftCashAmount" runat="server" />
<asp:Label ID="lblOtherTotal" runat="server" />
其他款合计 <asp:TextBox ID="txtOtherTotal" runat="server" />
<asp:Label ID="lblOtherNoget" runat="server" />
其他未收款 <asp:TextBox ID="txtOtherNoget" runat="server" />
<asp:Label ID="lblLastFee" runat="server" />
尾款 <asp:TextBox ID="txtLastFee" runat="server" />
<asp:Label ID="lblAllget" runat="server" />
全部已收金额 <asp:TextBox ID="txtAllget" runat="server" />
<asp:Label ID="lblAllNoget" runat="server" />
全部未收金额 <asp:TextBox ID="txtAllNoget" runat="server" />
<asp:Label ID="lblOutOfPayment" runat="server" />
多收款 <asp:TextBox ID="txtOutOfPayment" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:Label ID="txtsReceiptCode" runat="server" />
<asp:Label ID="lblsReceiptCode" runat="server" />
<asp:DataGrid ID="dgdPayment" runat="server" />
<asp:ImageButton ID="ibtOutOfPayment" runat="server" AlternateText="退款" />
<asp:TextBox ID="txtReceiptID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdReceipt" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nReceiptID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sBookCode" /><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="sReceiptStatus" /></Columns></asp:DataGrid>
<asp:Label ID="lbldtReceiptDate" runat="server" />
<asp:Label ID="txtdtReceiptDate" runat="server" />
<asp:Label ID="lblsPayedMannerName" runat="server" />
<asp:Label ID="txtsPayedMannerName" runat="server" />
<asp:Label ID="lblsPayedCurrencySystemCode" runat="server" />
<asp:Label ID="txtsPayedCurrencySystemCode" runat="server" />
<asp:Label ID="lblsDocket" runat="server" />
<asp:Label ID="txtsDocket" runat="server" />
<asp:Label ID="lblsFundUsageNames" runat="server" />
<asp:Label ID="txtsFundUsageNames" runat="server" />
<asp:Label ID="lblsInBankName" runat="server" />
<asp:Label ID="txtsInBankName" runat="server" />
<asp:Label ID="lblsInAccount" runat="server" />
<asp:Label ID="txtsInAccount" runat="server" />
<asp:Label ID="lblsReceiptBookCode" runat="server" />
<asp:Label ID="txtsReceiptBookCode" runat="server" />
<asp:Label ID="lbldlMoneyPayed" runat="server" />
<asp:Label ID="txtdlMoneyPayed" runat="server" />
<asp:Label ID="lblsPayer" runat="server" />
<asp:Label ID="txtsPayer" runat="server" />
<asp:Label ID="lblsTransferBankName" runat="server" />
<asp:Label ID="txtsTransferBankName" runat="server" />
<asp:Label ID="lblsRemark" runat="server" />
<asp:Label ID="txtsRemark" runat="server" />
<asp:Label ID="lblsRelationReceiptCode" runat="server" />
<asp:Label ID="txtsRelationReceiptCode" runat="server" />
<asp:Label ID="lbldlPosFeeRate" runat="server" />
<asp:Label ID="txtdlPosFeeRate" runat="server" />
<asp:Label ID="lbldlPosFee" runat="server" />
<asp:Label ID="txtdlPosFee" runat="server" />
<asp:Label ID="lblsReceiver" runat="server" />
<asp:Label ID="lbldtCreateDate" runat="server" />
<asp:Label ID="txtdtCreateDate" runat="server" />
<asp:Label ID="lblsBackReceiptCode" runat="server" />
退款收据编号 <asp:TextBox ID="txtsBackReceiptCode" runat="server" />
<asp:Label ID="lbldtBackReceiptDate" runat="server" />
退款收据日期 <asp:TextBox ID="txtdtBackReceiptDate" runat="server" />
<asp:Label ID="lblsBackReceiptCreator" runat="server" />
退款经办人 <asp:TextBox ID="txtsBackReceiptCreator" runat="server" />
<asp:Label ID="lblsBackPayManner" runat="server" />
退款方式 <asp:DropDownList ID="ddlsBackPayManner" runat="server" />
<asp:ImageButton ID="ibtSubmit" runat="server" AlternateText="提交" />
<asp:Panel ID="pnlBack" runat="server" />
<asp:Label ID="txtsReceiver" runat="server" />
</form>
</body>
</html>
