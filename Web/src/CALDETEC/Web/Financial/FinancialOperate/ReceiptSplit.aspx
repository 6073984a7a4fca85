<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiptSplit_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.ReceiptSplit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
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
<asp:DataGrid ID="dgdReceipt" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nReceiptID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="sBookCode" /><asp:BoundColumn DataField="sReceiptCode" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdPayment" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblSplitAmount" runat="server" />
<asp:Label ID="lblSplitType" runat="server" />
拆分方式 <asp:RadioButtonList ID="rbtSplitType" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">按金额拆分</asp:ListItem><asp:ListItem Value="2">按款项拆分</asp:ListItem></asp:RadioButtonList>
拆分金额 <asp:TextBox ID="txtSplitAmount" runat="server" />
<asp:ImageButton ID="ibtSplit" runat="server" AlternateText="拆分" />
<asp:RangeValidator ID="rgvSplitAmount" runat="server" ControlToValidate="txtSplitAmount" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="拆分金额超出收据金额！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvSplitAmount" runat="server" ControlToValidate="txtSplitAmount" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
