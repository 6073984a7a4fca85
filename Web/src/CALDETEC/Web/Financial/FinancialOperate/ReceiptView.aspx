<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiptView_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.ReceiptView" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="作废" />
<asp:TextBox ID="txtReceiptID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
<asp:TextBox ID="txtExchangeProductID" style="display:none" runat="server" />
<asp:Label ID="lblReceiptBookCode" runat="server" />
收据本 <asp:DropDownList ID="ddlReceiptBookCode" runat="server" />
<asp:RequiredFieldValidator ID="rfvddlReceiptBookCode" runat="server" ControlToValidate="ddlReceiptBookCode" />
<asp:Label ID="lblHistoryStatus" runat="server" />
收据状态 <asp:TextBox ID="txtHistoryStatus" runat="server" />
<asp:Label ID="lblReceiptCode" runat="server" />
收据编号 <asp:TextBox ID="txtReceiptCode" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" ControlToValidate="txtReceiptCode" ErrorMessage="收据编号不能为空！" />
<asp:Label ID="lblTitle" runat="server" />
<asp:Label ID="lblPayHouse" runat="server" />
付款房间 <asp:TextBox ID="txtPayHouse" runat="server" />
<asp:Label ID="lblPayer" runat="server" />
付款人 <asp:TextBox ID="txtPayer" runat="server" />
<asp:Label ID="lblFundUsage" runat="server" />
款项用途 <asp:DropDownList ID="ddlFundUsage" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlFundUsage" ErrorMessage="请选择款项用途！" />
<asp:Label ID="lbltDocket" runat="server" />
摘要 <asp:TextBox ID="txtDocket" runat="server" />
<asp:Label ID="lblPayMethod" runat="server" />
付款方式 <asp:DropDownList ID="ddlPayMethod" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlPayMethod" ErrorMessage="请选择付款方式！" />
<asp:Label ID="lblCurrencySystemPayed" runat="server" />
付款币种 <asp:DropDownList ID="ddlCurrencySystemPayed" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ddlCurrencySystemPayed" ErrorMessage="请选择付款币种！" />
<asp:Label ID="lblMoneyPayed" runat="server" />
付款金额 <asp:TextBox ID="txtMoneyPayed" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtMoneyPayed" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="付款金额必须是金额！" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtMoneyPayed" ErrorMessage="付款金额不能为空！" />
<asp:Label ID="lblRemark" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:Label ID="lblExchangeHouse" runat="server" />
换房房号 <asp:TextBox ID="txtExchangeHouse" runat="server" />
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
<asp:Label ID="lblDateTime" runat="server" />
开具日期 <asp:TextBox ID="txtDateTime" runat="server" />
<asp:Label ID="lblInAccount" runat="server" />
收款账户 <asp:DropDownList ID="ddlInAccount" runat="server" />
<asp:Label ID="lblPosFee" runat="server" />
POS手续费 <asp:TextBox ID="txtPosFee" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<div id="Div3" runat="server"></div>
本位币金额 <asp:TextBox ID="txtConvertAmount_L" runat="server" />
<asp:Label ID="lblConvertAmount_L" runat="server" />
折算金额 <asp:TextBox ID="txtConvertAmount_C" runat="server" />
<asp:Label ID="lblConvertAmount_C" runat="server" />
合同币种 <asp:TextBox ID="txtsCurrencySystem" runat="server" />
<asp:ImageButton ID="ibtModify" runat="server" AlternateText="修改" />
</form>
</body>
</html>
