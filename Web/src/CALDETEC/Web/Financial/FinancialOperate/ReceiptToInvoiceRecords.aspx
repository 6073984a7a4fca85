<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiptToInvoiceRecords_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.ReceiptToInvoiceRecords" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblCompany" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblPeriod" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblBuilding" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblFloor" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:Label ID="lblUnit" runat="server" />
单元 <asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" />
<asp:Label ID="lblHouseNo" runat="server" />
房间 <asp:DropDownList ID="ddlHouse" runat="server" />
<asp:Label ID="lblProductType" runat="server" />
产品类型 <asp:DropDownList ID="ddlProductType" runat="server"><asp:ListItem Value="1">房屋</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label7" runat="server" />
付款类型 <asp:DropDownList ID="ddlPayType" runat="server" />
审核情况 <asp:RadioButtonList ID="rdoAuditStatus" runat="server"><asp:ListItem Selected="True" Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblsCustomerName" runat="server" />
客户名称 <asp:TextBox ID="txtsCustomerName" runat="server" />
<asp:ImageButton ID="ibtEnter" runat="server" AlternateText="查询" />
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdPayment" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nReceiptID" /><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="dtReceiptDate" /><asp:BoundColumn DataField="sPayer" /><asp:BoundColumn DataField="dlConvertAmount" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtAutoChenck" runat="server" AlternateText="自动校验" />
<asp:Panel ID="pnlMain" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:Label ID="lblnReceiptID" runat="server" />
<asp:TextBox ID="txtnReceiptID" style="display:none" runat="server" />
<asp:Label ID="lblnProjectID" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:Label ID="lblnProductID" runat="server" />
<asp:TextBox ID="txtnProductID" style="display:none" runat="server" />
<asp:Label ID="lblnProductType" runat="server" />
<asp:TextBox ID="txtnProductType" style="display:none" runat="server" />
<asp:Label ID="lblsReceiptCode" runat="server" />
收据编号 <asp:TextBox ID="txtsReceiptCode" runat="server" />
<asp:Label ID="lblnPayedMannerID" runat="server" />
<asp:TextBox ID="txtnPayedMannerID" style="display:none" runat="server" />
关联收据编号 <asp:TextBox ID="txtsRelationReceiptCode" runat="server" />
<asp:Label ID="nBankID" runat="server" />
<asp:TextBox ID="txtnBankID" style="display:none" runat="server" />
应付币种 <asp:TextBox ID="txtsFixedCurrencySystemCode" runat="server" />
<asp:Label ID="lblsPayedCurrencySystemCode" runat="server" />
付款币种 <asp:TextBox ID="txtsPayedCurrencySystemCode" runat="server" />
<asp:Label ID="lbldtCreateDate" runat="server" />
创建日期 <asp:TextBox ID="txtdtCreateDate" runat="server" />
<asp:Label ID="lbldtGetInDate" runat="server" />
到账日期 <asp:TextBox ID="txtdtGetInDate" runat="server" />
<asp:Label ID="lblsFundUsageIDs" runat="server" />
<asp:TextBox ID="txtsFundUsageIDs" style="display:none" runat="server" />
<asp:Label ID="lblsFundUsageNames" runat="server" />
款项用途 <asp:TextBox ID="txtsFundUsageNames" runat="server" />
<asp:Label ID="lbldlPosFee" runat="server" />
POS手续费 <asp:TextBox ID="txtdlPosFee" runat="server" />
<asp:Label ID="lbldlPosFeeRate" runat="server" />
POS费率 <asp:TextBox ID="txtdlPosFeeRate" runat="server" />
<asp:Label ID="lblsTransferBankName" runat="server" />
转账银行 <asp:TextBox ID="txtsTransferBankName" runat="server" />
<asp:Label ID="lblnContractID" runat="server" />
<asp:TextBox ID="txtnContractID" style="display:none" runat="server" />
<asp:Label ID="lblsRemark" runat="server" />
备注 <asp:TextBox ID="txtsRemark" runat="server" />
<asp:TextBox ID="txtnAuditStatus" style="display:none" runat="server" />
<asp:Panel ID="pnlReceipts" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="刷新" />
<asp:Label ID="lbldlMoneyPayed" runat="server" />
付款金额 <asp:TextBox ID="txtdlMoneyPayed" runat="server" />
<asp:Label ID="lbldlConvertAmount" runat="server" />
折算金额 <asp:TextBox ID="txtdlConvertAmount" runat="server" />
<asp:Label ID="lbldlOutExchangeRate" runat="server" />
汇出汇率 <asp:TextBox ID="txtdlOutExchangeRate" runat="server" />
<asp:Label ID="lbldlInExchangeRate" runat="server" />
汇入汇率 <asp:TextBox ID="txtdlInExchangeRate" runat="server" />
<asp:ImageButton ID="ibtReceiptToInvoiceRecords" runat="server" AlternateText="开发票" />
<asp:Label ID="lblnReceiptStatus" runat="server" />
<asp:TextBox ID="txtnReceiptStatus" style="display:none" runat="server" />
开票金额 <asp:TextBox ID="txtdlRegisterMoney" runat="server" />
<asp:Label ID="lbldlRegisterMoney" runat="server" />
收据本 <asp:DropDownList ID="ddlReceiptBookCode" runat="server" />
开票收据编号 <asp:TextBox ID="txtReceiptCode" runat="server" />
付款人 <asp:TextBox ID="txtsPayer" runat="server" />
发票本 <asp:DropDownList ID="ddlnInvoiceBookID" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtnInvoiceID" style="display:none" runat="server" />
开票日期 <asp:TextBox ID="txtdtCreatDate" runat="server" />
经手人 <asp:TextBox ID="txtsKeeper" runat="server" />
<asp:Panel ID="pnlInvoices" runat="server" />
付款单位 <asp:TextBox ID="txtsPayerCompany" runat="server" />
<asp:Label ID="lbldtExpireData" runat="server" />
到期日期 <asp:TextBox ID="txtdtExpireData" runat="server" />
<asp:Label ID="lblnBankID" runat="server" />
<asp:TextBox ID="txtnUserID" style="display:none" runat="server" />
收据日期 <asp:TextBox ID="txtdtReceiptDate" runat="server" />
账号 <asp:TextBox ID="txtsAccountNo" runat="server" />
<asp:RangeValidator ID="rgvReceiptCode" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" ControlToValidate="txtReceiptCode" ErrorMessage="收据编号不能为空！" />
<asp:TextBox ID="txtnReceiptBookID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnTransferBankID" style="display:none" runat="server" />
发票号 <asp:TextBox ID="txtInvoiceCode" runat="server" />
摘要 <asp:TextBox ID="txtsDocket" runat="server" />
创建人 <asp:TextBox ID="txtsCreator" runat="server" />
明细收据编号 <asp:TextBox ID="txtnReceiptCode" runat="server" />
</form>
</body>
</html>
