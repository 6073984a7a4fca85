<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiptPrint_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.ReceiptPrint" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtReceiptID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
<asp:TextBox ID="txtExchangeProductID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:Label ID="lblReceiptBookCode" runat="server" />
<asp:Label ID="lblReceiptCode" runat="server" />
收据编号 <asp:TextBox ID="txtReceiptCode" runat="server" />
<asp:Label ID="lblExchangeHouse" runat="server" />
换房房号 <asp:TextBox ID="txtExchangeHouse" runat="server" />
<asp:Label ID="lblHistoryStatus" runat="server" />
收据状态 <asp:TextBox ID="txtHistoryStatus" runat="server" />
合同币种 <asp:TextBox ID="txtsCurrencySystem" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<asp:Label ID="lblDateTime" runat="server" />
开具日期 <asp:TextBox ID="txtDateTime" runat="server" />
<asp:Label ID="lblLateFeeToPay" runat="server" />
<asp:Label ID="lblPayHouse" runat="server" />
付款房间 <asp:TextBox ID="txtPayHouse" runat="server" />
<asp:Label ID="lblPayer" runat="server" />
付款人 <asp:TextBox ID="txtPayer" runat="server" />
<asp:Label ID="lblFundUsage" runat="server" />
款项用途 <asp:DropDownList ID="ddlFundUsage" runat="server" />
<asp:Label ID="lbltDocket" runat="server" />
摘要 <asp:TextBox ID="txtDocket" runat="server" />
<asp:Label ID="lblPayMethod" runat="server" />
付款方式 <asp:DropDownList ID="ddlPayMethod" runat="server" />
<asp:Label ID="lblCurrencySystemPayed" runat="server" />
付款币种 <asp:DropDownList ID="ddlCurrencySystemPayed" runat="server" />
<asp:Label ID="lblMoneyPayed" runat="server" />
付款金额 <asp:TextBox ID="txtMoneyPayed" runat="server" />
<asp:Label ID="lblRemark" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:Label ID="lblConvertAmount_C" runat="server" />
折算金额 <asp:TextBox ID="txtConvertAmount_C" runat="server" />
<asp:Label ID="lblConvertAmount_L" runat="server" />
本位币金额 <asp:TextBox ID="txtConvertAmount_L" runat="server" />
<asp:Label ID="lblOutBank" runat="server" />
付款银行 <asp:TextBox ID="txtOutBank" runat="server" />
<asp:Label ID="lblRelationReceiptCode" runat="server" />
关联收据编号 <asp:TextBox ID="txtRelationReceiptCode" runat="server" />
<asp:Label ID="lblReceiver" runat="server" />
收款人 <asp:TextBox ID="txtReceiver" runat="server" />
<asp:Label ID="lblInBank" runat="server" />
收款银行 <asp:DropDownList ID="ddlInBank" runat="server" />
<asp:Label ID="lblPosFeeRate" runat="server" />
POS费率 <asp:TextBox ID="txtPosFeeRate" runat="server" />
<asp:Label ID="lblReceiptDate" runat="server" />
收据日期 <asp:TextBox ID="txtReceiptDate" runat="server" />
<asp:Label ID="lblInAccount" runat="server" />
收款账户 <asp:DropDownList ID="ddlInAccount" runat="server" />
<asp:Label ID="lblPosFee" runat="server" />
POS手续费 <asp:TextBox ID="txtPosFee" runat="server" />
<asp:Label ID="lbldtGetInDate" runat="server" />
收据本 <asp:DropDownList ID="ddlReceiptBookCode" runat="server" />
到账日期 <asp:TextBox ID="txtdtGetInDate" runat="server" />
</form>
</body>
</html>
