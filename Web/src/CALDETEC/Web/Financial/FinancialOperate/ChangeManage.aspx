<%@ Page Language="C#" AutoEventWireup="false" ClassName="ChangeManage_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.ChangeManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
币种 <asp:DropDownList ID="ddlCurrencyNo" runat="server" />
款项用途 <asp:DropDownList ID="ddlPurposeNo" runat="server" />
<asp:DataGrid ID="dgdReceipt" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nReceiptID" /><asp:TemplateColumn><ItemTemplate>选择收据 <asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="sBookCode" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dtCreateDate" /></Columns></asp:DataGrid>
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtOldContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtNewContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
多收款 <asp:TextBox ID="txtOutOfPayment" runat="server" />
<asp:Label ID="lblOutOfPayment" runat="server" />
全部未收金额 <asp:TextBox ID="txtAllNoget" runat="server" />
<asp:Label ID="lblAllNoget" runat="server" />
全部已收金额 <asp:TextBox ID="txtAllget" runat="server" />
<asp:Label ID="lblAllget" runat="server" />
尾款 <asp:TextBox ID="txtLastFee" runat="server" />
<asp:Label ID="lblLastFee" runat="server" />
其他未收款 <asp:TextBox ID="txtOtherNoget" runat="server" />
<asp:Label ID="lblOtherNoget" runat="server" />
其他款合计 <asp:TextBox ID="txtOtherTotal" runat="server" />
<asp:Label ID="lblOtherTotal" runat="server" />
余款 <asp:TextBox ID="txtLeftCashAmount" runat="server" />
<asp:Label ID="lblLeftCashAmount" runat="server" />
未收房款 <asp:TextBox ID="txtNoget" runat="server" />
<asp:Label ID="lblNoget" runat="server" />
总价 <asp:TextBox ID="txtTotalPrices" runat="server" />
<asp:Label ID="lblTotalPrices" runat="server" />
<asp:Label ID="Label14" runat="server" />
付款方式 <asp:TextBox ID="txtPaymentTemplete" runat="server" />
<asp:Label ID="lblPaymentTemplete" runat="server" />
已付款合计 <asp:TextBox ID="txtTotalPaid" runat="server" />
<asp:Label ID="lblTotalPaid" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
房间 <asp:TextBox ID="txtHouseAllName" runat="server" />
<asp:Label ID="lblHouseAllName" runat="server" />
<asp:Label ID="Label13" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:Label ID="txtChangeType" runat="server" />
<asp:Label ID="lblCurrencyNo" runat="server" />
<asp:Label ID="lblPurposeNo" runat="server" />
<asp:ImageButton ID="ibtTransform" runat="server" AlternateText="转款" />
<asp:TextBox ID="txtnEventType" style="display:none" runat="server" />
<asp:Label ID="lblnSourceMode" runat="server" />
转出方式 <asp:RadioButtonList ID="rbtnSourceMode" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">收据</asp:ListItem><asp:ListItem Value="2">交款</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblnTargetMode" runat="server" />
转入方式 <asp:DropDownList ID="ddlnTargetMode" runat="server" />
<asp:Label ID="lblnTransferMode" runat="server" />
转款方式 <asp:RadioButtonList ID="rbtnTransferMode" runat="server"><asp:ListItem Selected="True" Value="1">转款</asp:ListItem></asp:RadioButtonList>
<asp:ImageButton ID="ibtBackMoney" runat="server" AlternateText="退款" />
<asp:DataGrid ID="dgdPayment" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nPaymentID" /><asp:TemplateColumn><ItemTemplate>选择款项 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="款项类型" /><asp:BoundColumn DataField="应交日期" /><asp:BoundColumn DataField="dlConvertAmount" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtTempCancelSubscribe" runat="server" AlternateText="暂停办理" />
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
<asp:Label ID="lblChangeType" runat="server" />
</form>
</body>
</html>
