<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiptToInvoiceRecords_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.ReceiptToInvoiceRecords" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblCompany" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
<asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblPeriod" runat="server" />
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblBuilding" runat="server" />
<asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblFloor" runat="server" />
<asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:Label ID="lblUnit" runat="server" />
<asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" />
<asp:Label ID="lblHouseNo" runat="server" />
<asp:DropDownList ID="ddlHouse" runat="server" />
<asp:Label ID="lblProductType" runat="server" />
<asp:DropDownList ID="ddlProductType" runat="server"><asp:ListItem Value="1">房屋</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label7" runat="server" />
<asp:DropDownList ID="ddlPayType" runat="server" />
<asp:RadioButtonList ID="rdoAuditStatus" runat="server"><asp:ListItem Selected="True" Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblsCustomerName" runat="server" />
<asp:TextBox ID="txtsCustomerName" runat="server" />
<asp:ImageButton ID="ibtEnter" runat="server" AlternateText="查询" />
<asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdPayment" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nReceiptID" /><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="dtReceiptDate" /><asp:BoundColumn DataField="sPayer" /><asp:BoundColumn DataField="dlConvertAmount" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtAutoChenck" runat="server" AlternateText="自动校验" />
<asp:Panel ID="pnlMain" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:Label ID="lblnReceiptID" runat="server" />
<asp:TextBox ID="txtnReceiptID" runat="server" />
<asp:Label ID="lblnProjectID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:Label ID="lblnProductID" runat="server" />
<asp:TextBox ID="txtnProductID" runat="server" />
<asp:Label ID="lblnProductType" runat="server" />
<asp:TextBox ID="txtnProductType" runat="server" />
<asp:Label ID="lblsReceiptCode" runat="server" />
<asp:TextBox ID="txtsReceiptCode" runat="server" />
<asp:Label ID="lblnPayedMannerID" runat="server" />
<asp:TextBox ID="txtnPayedMannerID" runat="server" />
<asp:TextBox ID="txtsRelationReceiptCode" runat="server" />
<asp:Label ID="nBankID" runat="server" />
<asp:TextBox ID="txtnBankID" runat="server" />
<asp:TextBox ID="txtsFixedCurrencySystemCode" runat="server" />
<asp:Label ID="lblsPayedCurrencySystemCode" runat="server" />
<asp:TextBox ID="txtsPayedCurrencySystemCode" runat="server" />
<asp:Label ID="lbldtCreateDate" runat="server" />
<asp:TextBox ID="txtdtCreateDate" runat="server" />
<asp:Label ID="lbldtGetInDate" runat="server" />
<asp:TextBox ID="txtdtGetInDate" runat="server" />
<asp:Label ID="lblsFundUsageIDs" runat="server" />
<asp:TextBox ID="txtsFundUsageIDs" runat="server" />
<asp:Label ID="lblsFundUsageNames" runat="server" />
<asp:TextBox ID="txtsFundUsageNames" runat="server" />
<asp:Label ID="lbldlPosFee" runat="server" />
<asp:TextBox ID="txtdlPosFee" runat="server" />
<asp:Label ID="lbldlPosFeeRate" runat="server" />
<asp:TextBox ID="txtdlPosFeeRate" runat="server" />
<asp:Label ID="lblsTransferBankName" runat="server" />
<asp:TextBox ID="txtsTransferBankName" runat="server" />
<asp:Label ID="lblnContractID" runat="server" />
<asp:TextBox ID="txtnContractID" runat="server" />
<asp:Label ID="lblsRemark" runat="server" />
<asp:TextBox ID="txtsRemark" runat="server" />
<asp:TextBox ID="txtnAuditStatus" runat="server" />
<asp:Panel ID="pnlReceipts" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="刷新" />
<asp:Label ID="lbldlMoneyPayed" runat="server" />
<asp:TextBox ID="txtdlMoneyPayed" runat="server" />
<asp:Label ID="lbldlConvertAmount" runat="server" />
<asp:TextBox ID="txtdlConvertAmount" runat="server" />
<asp:Label ID="lbldlOutExchangeRate" runat="server" />
<asp:TextBox ID="txtdlOutExchangeRate" runat="server" />
<asp:Label ID="lbldlInExchangeRate" runat="server" />
<asp:TextBox ID="txtdlInExchangeRate" runat="server" />
<asp:ImageButton ID="ibtReceiptToInvoiceRecords" runat="server" AlternateText="开发票" />
<asp:Label ID="lblnReceiptStatus" runat="server" />
<asp:TextBox ID="txtnReceiptStatus" runat="server" />
<asp:TextBox ID="txtdlRegisterMoney" runat="server" />
<asp:Label ID="lbldlRegisterMoney" runat="server" />
<asp:DropDownList ID="ddlReceiptBookCode" runat="server" />
<asp:TextBox ID="txtReceiptCode" runat="server" />
<asp:TextBox ID="txtsPayer" runat="server" />
<asp:DropDownList ID="ddlnInvoiceBookID" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtnInvoiceID" runat="server" />
<asp:TextBox ID="txtdtCreatDate" runat="server" />
<asp:TextBox ID="txtsKeeper" runat="server" />
<asp:Panel ID="pnlInvoices" runat="server" />
<asp:TextBox ID="txtsPayerCompany" runat="server" />
<asp:Label ID="lbldtExpireData" runat="server" />
<asp:TextBox ID="txtdtExpireData" runat="server" />
<asp:Label ID="lblnBankID" runat="server" />
<asp:TextBox ID="txtnUserID" runat="server" />
<asp:TextBox ID="txtdtReceiptDate" runat="server" />
<asp:TextBox ID="txtsAccountNo" runat="server" />
<asp:RangeValidator ID="rgvReceiptCode" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" ControlToValidate="txtReceiptCode" ErrorMessage="收据编号不能为空！" />
<asp:TextBox ID="txtnReceiptBookID" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnTransferBankID" runat="server" />
<asp:TextBox ID="txtInvoiceCode" runat="server" />
<asp:TextBox ID="txtsDocket" runat="server" />
<asp:TextBox ID="txtsCreator" runat="server" />
<asp:TextBox ID="txtnReceiptCode" runat="server" />
</form>
</body>
</html>
