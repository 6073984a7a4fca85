<%@ Page Language="C#" AutoEventWireup="false" ClassName="Receipt_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.Receipt" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<input type="hidden" name="FormSubmit" value="<%= (int)Session["FormSubmit"] + 1 %>" />
摘要 <asp:TextBox ID="txtDocket" runat="server" />
付款金额 <asp:TextBox ID="txtMoneyPayed" runat="server" />
POS费率 <asp:TextBox ID="txtPosFeeRate" runat="server" />
POS手续费 <asp:TextBox ID="txtPosFee" runat="server" />
关联收据编号 <asp:TextBox ID="txtRelationReceiptCode" runat="server" />
收据编号 <asp:TextBox ID="txtReceiptCode" runat="server" />
付款人 <asp:TextBox ID="txtPayer" runat="server" />
收款人 <asp:TextBox ID="txtReceiver" runat="server" />
<asp:Label ID="lblReceiptBookCode" runat="server" />
<asp:Label ID="lblReceiptCode" runat="server" />
<asp:Label ID="lblHistoryStatus" runat="server" />
收据状态 <asp:TextBox ID="txtHistoryStatus" runat="server" />
付款房间 <asp:TextBox ID="txtPayHouse" runat="server" />
<asp:Label ID="lblPayer" runat="server" />
<asp:Label ID="lblPayHouse" runat="server" />
<asp:Label ID="lbltDocket" runat="server" />
付款方式 <asp:DropDownList ID="ddlPayMethod" runat="server" AutoPostBack="true" />
付款币种 <asp:DropDownList ID="ddlCurrencySystemPayed" runat="server" AutoPostBack="true" />
<asp:Label ID="lblPayMethod" runat="server" />
<asp:Label ID="lblMoneyPayed" runat="server" />
<asp:Label ID="lblCurrencySystemPayed" runat="server" />
<asp:Label ID="lblOutBank" runat="server" />
<asp:Label ID="lblInBank" runat="server" />
<asp:Label ID="lblInAccount" runat="server" />
<asp:Label ID="lblPosFeeRate" runat="server" />
<asp:Label ID="lblPosFee" runat="server" />
<asp:Label ID="lblRelationReceiptCode" runat="server" />
<asp:Label ID="lblReceiver" runat="server" />
收款银行 <asp:DropDownList ID="ddlInBank" runat="server" AutoPostBack="true" />
收款账户 <asp:DropDownList ID="ddlInAccount" runat="server" AutoPostBack="true" />
<asp:Label ID="lblFundUsage" runat="server" />
款项用途 <asp:DropDownList ID="ddlFundUsage" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtConfirm" runat="server" AlternateText="确定" />
<asp:Label ID="lblRemark" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
收据本 <asp:DropDownList ID="ddlReceiptBookCode" runat="server" AutoPostBack="true" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlFundUsage" ErrorMessage="请选择款项用途！" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlPayMethod" ErrorMessage="请选择付款方式！" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ddlCurrencySystemPayed" ErrorMessage="请选择付款币种！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" ControlToValidate="txtReceiptCode" ErrorMessage="收据编号不能为空！" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtMoneyPayed" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="付款金额必须是金额！" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtMoneyPayed" ErrorMessage="付款金额不能为空！" />
<asp:RequiredFieldValidator ID="rfvddlReceiptBookCode" runat="server" ControlToValidate="ddlReceiptBookCode" />
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtExchangeProductID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductID" style="display:none" runat="server" />
<asp:TextBox ID="txtReceiptID" style="display:none" runat="server" />
<asp:Label ID="lblExchangeHouse" runat="server" />
换房房号 <asp:TextBox ID="txtExchangeHouse" runat="server" />
<div id="Div3" runat="server"></div>
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:Label ID="lblReceiptDate" runat="server" />
收据日期 <asp:TextBox ID="txtReceiptDate" runat="server" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtReceiptDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="收据日期不是有效的日期！" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" ControlToValidate="txtReceiptDate" ErrorMessage="收据日期不能为空！" />
<asp:Label ID="lblConvertAmount_C" runat="server" />
<asp:Label ID="lblConvertAmount_L" runat="server" />
折算金额 <asp:TextBox ID="txtConvertAmount_C" runat="server" />
本位币金额 <asp:TextBox ID="txtConvertAmount_L" runat="server" />
合同币种 <asp:TextBox ID="txtsCurrencySystem" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="作废" />
<asp:ImageButton ID="ibtModify" runat="server" AlternateText="修改" />
<asp:Label ID="lblDateTime" runat="server" />
开具日期 <asp:TextBox ID="txtDateTime" runat="server" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:Label ID="lbldtGetInDate" runat="server" />
到账日期 <asp:TextBox ID="txtdtGetInDate" runat="server" />
<asp:RangeValidator ID="rgvdtGetInDate" runat="server" ControlToValidate="txtdtGetInDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="到账日期不是有效的日期！" />
<asp:RangeValidator ID="rgvReceiptCode" runat="server" ControlToValidate="txtReceiptCode" />
<asp:ImageButton ID="ibtCheck" runat="server" AlternateText="校验" />
<asp:Label ID="lblLateFeeToPay" runat="server" />
付款银行 <asp:DropDownList ID="ddlOutBank" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
收据前缀 <asp:TextBox ID="txtPrefixCode" runat="server" />
</form>
</body>
</html>
