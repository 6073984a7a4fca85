<%@ Page Language="C#" AutoEventWireup="false" ClassName="PaymentOperate_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.PaymentOperate" %>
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
<asp:Label ID="lblLastFee" runat="server" />
尾款 <asp:TextBox ID="txtLastFee" runat="server" />
<asp:Label ID="lblAllget" runat="server" />
全部已收金额 <asp:TextBox ID="txtAllget" runat="server" />
<asp:Label ID="lblAllNoget" runat="server" />
全部未收金额 <asp:TextBox ID="txtAllNoget" runat="server" />
<asp:Label ID="lblOutOfPayment" runat="server" />
多收款 <asp:TextBox ID="txtOutOfPayment" runat="server" />
<asp:DataGrid ID="dgdList" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:BoundColumn DataField="sProcessOrder" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="nCompleteStatus" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dlMoneyPayLeft" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtCollectMoney" runat="server" AlternateText="收款" />
<asp:ImageButton ID="ibtChangeProductHold" runat="server" AlternateText="换房保留转款" />
<asp:ImageButton ID="ibtAjustPark" runat="server" AlternateText="转款" />
<asp:ImageButton ID="ibtBackMoney" runat="server" AlternateText="退款" />
<asp:DataGrid ID="dgdReceipt" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nReceiptID" /><asp:BoundColumn DataField="sBookCode" /><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="sPayer" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dtReceiptDate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
<div id="Div3" runat="server"></div>
<div id="Div1" runat="server"></div>
<asp:Image ID="imgCollectMoney" runat="server" />
<asp:Image ID="imgChangeProduct" runat="server" />
<asp:Image ID="imgChangeDiscount" runat="server" />
<asp:Image ID="imgAdjuestFitment" runat="server" />
<asp:Image ID="imgMoreGet" runat="server" />
<asp:ImageButton ID="ibtChangeProduct" runat="server" AlternateText="换房转款" />
<asp:Image ID="imgChangeProductHold" runat="server" />
<asp:Image ID="imgAjustPark" runat="server" />
<asp:ImageButton ID="ibtChangeDiscount" runat="server" AlternateText="换折扣转款" />
<asp:ImageButton ID="ibtAdjuestFitment" runat="server" AlternateText="装修转款" />
<asp:ImageButton ID="ibtMoreGet" runat="server" AlternateText="多收退款" />
<asp:Image ID="imgBackMoney" runat="server" />
<asp:Panel ID="pnlReceiptList" runat="server" />
<div id="Div4" runat="server"></div>
<asp:DataGrid ID="dgdReceiptBack" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nReceiptID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sBookCode" /><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="sPayer" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dtReceiptDate" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlReceiptBack" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtNewContractID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPrecedency" runat="server" AlternateText="优先权转款" />
<asp:Image ID="imgPrecedency" runat="server" />
<asp:ImageButton ID="ibtBackProduct" runat="server" AlternateText="退房转款" />
<asp:Image ID="imgBackProduct" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtnHistoryStatus" style="display:none" runat="server" />
<asp:ImageButton ID="ibtReceiptSplit" runat="server" AlternateText="收据拆分" />
<asp:Image ID="imgReceiptSplit" runat="server" />
<asp:ImageButton ID="ibtSubmit" runat="server" AlternateText="提交" />
<asp:ImageButton ID="ibtCancle" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtReceiptBack" runat="server" AlternateText="退款收据" />
<asp:Panel ID="pnlBack" runat="server" />
<asp:Label ID="lblsBackReceiptCode" runat="server" />
退款收据编号 <asp:TextBox ID="txtsBackReceiptCode" runat="server" />
退款经办人 <asp:TextBox ID="txtsBackReceiptCreator" runat="server" />
<asp:Label ID="lblsBackReceiptCreator" runat="server" />
退款收据日期 <asp:TextBox ID="txtdtBackReceiptDate" runat="server" />
<asp:Label ID="lbldtBackReceiptDate" runat="server" />
<asp:Label ID="lblsBackPayManner" runat="server" />
退款方式 <asp:DropDownList ID="ddlsBackPayManner" runat="server" />
<asp:Label ID="lblLastFeePayed" runat="server" />
已付尾款 <asp:TextBox ID="txtLastFeePayed" runat="server" />
<asp:TextBox ID="txtnActivityStatus" style="display:none" runat="server" />
<asp:DropDownList ID="Dropdownlist1" style="display:none" runat="server" />
<asp:Label ID="lblsMark" runat="server" />
退款说明 <asp:TextBox ID="txtsMark" runat="server" />
<asp:Label ID="Label5" runat="server" />
备注 <asp:TextBox ID="txtNote" runat="server" />
<asp:ImageButton ID="ibtNodeSubmit" runat="server" AlternateText="保存备注" />
<asp:ImageButton ID="ibtNodeCancel" runat="server" AlternateText="取消备注" />
<asp:ImageButton ID="ibtNote" runat="server" AlternateText="备注" />
<asp:Image ID="imgNote" runat="server" />
<asp:Panel ID="pnlNote" runat="server" />
应付滞纳金 <asp:TextBox ID="txtLateFeeToPay" runat="server" />
已付滞纳金 <asp:TextBox ID="txtLateFeePayed" runat="server" />
滞纳金减免 <asp:TextBox ID="txtLateDeratePay" runat="server" />
<asp:Label ID="lblParking" runat="server" />
<asp:Label ID="lblFitment" runat="server" />
车位款 <asp:TextBox ID="txtParkingAmount" runat="server" />
装修金额 <asp:TextBox ID="txtFitmentAmount" runat="server" />
销售总价 <asp:TextBox ID="txtSaleTotalPrice" runat="server" />
房款 <asp:TextBox ID="txtHouseAmount" runat="server" />
已付房款 <asp:TextBox ID="txtHousePayed" runat="server" />
未付房款 <asp:TextBox ID="txtHouseNotPayed" runat="server" />
未收房款 <asp:TextBox ID="txtNoget" runat="server" />
余款 <asp:TextBox ID="txtLeftCashAmount" runat="server" />
收据状态 <asp:RadioButtonList ID="rblReceipt" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">有效</asp:ListItem><asp:ListItem Value="2">已开发票</asp:ListItem></asp:RadioButtonList>
</form>
</body>
</html>
