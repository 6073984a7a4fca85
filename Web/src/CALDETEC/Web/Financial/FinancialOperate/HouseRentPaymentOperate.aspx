<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseRentPaymentOperate_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.HouseRentPaymentOperate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
<asp:TextBox ID="txtnActivityStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtNewContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtnHistoryStatus" style="display:none" runat="server" />
<asp:DataGrid ID="dgdList" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRentProcessID" /><asp:ButtonColumn CommandName="Select" DataTextField="sItemName" /><asp:BoundColumn DataField="sPaymentTypeName" /><asp:BoundColumn DataField="dtFinishTimeLimit" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dlMoneyPayLeft" /><asp:BoundColumn DataField="nCompleteStatus" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtCollectMoney" runat="server" AlternateText="收款" />
<asp:Image ID="imgCollectMoney" runat="server" />
<asp:ImageButton ID="ibtBackMoney" runat="server" AlternateText="退款" />
<asp:Image ID="imgBackMoney" runat="server" />
收据状态 <asp:RadioButtonList ID="rblReceipt" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">有效</asp:ListItem><asp:ListItem Value="2">已开发票</asp:ListItem></asp:RadioButtonList>
<asp:DataGrid ID="dgdReceipt" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nReceiptID" /><asp:ButtonColumn CommandName="Select" DataTextField="sReceiptCode" /><asp:BoundColumn DataField="sBookCode" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dtCreateDate" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlReceiptList" runat="server" />
<asp:DataGrid ID="dgdReceiptBack" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nReceiptID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="sBookCode" /><asp:BoundColumn DataField="dlMoneyPayed" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtReceiptBack" runat="server" AlternateText="退款收据" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:Panel ID="pnlReceiptBack" runat="server" />
<div id="Div2" runat="server"></div>
<div id="Div1" runat="server"></div>
进程状态 <asp:RadioButtonList ID="rblProcess" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="0">未完成</asp:ListItem><asp:ListItem Value="1">已完成</asp:ListItem><asp:ListItem Value="2">全部</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblsBackReceiptCode" runat="server" />
退款收据编号 <asp:TextBox ID="txtsBackReceiptCode" runat="server" />
<asp:Label ID="lbldtBackReceiptDate" runat="server" />
退款收据日期 <asp:TextBox ID="txtdtBackReceiptDate" runat="server" />
<asp:Label ID="lblsBackReceiptCreator" runat="server" />
退款经办人 <asp:TextBox ID="txtsBackReceiptCreator" runat="server" />
<asp:Label ID="lblsBackPayManner" runat="server" />
退款方式 <asp:DropDownList ID="ddlsBackPayManner" runat="server" />
<asp:Label ID="lblsMark" runat="server" />
退款说明 <asp:TextBox ID="txtsMark" runat="server" />
<asp:ImageButton ID="ibtSubmit" runat="server" AlternateText="提交" />
<asp:ImageButton ID="ibtCancle" runat="server" AlternateText="取消" />
<asp:Panel ID="pnlBack" runat="server" />
<asp:ImageButton ID="ibtDerateExpense" runat="server" AlternateText="减免" />
<asp:ImageButton ID="imgDerateExpense" runat="server" AlternateText="减免" />
已付滞纳金 <asp:TextBox ID="txtLateFeePayed" runat="server" />
滞纳金减免 <asp:TextBox ID="txtLateDeratePay" runat="server" />
<asp:Label ID="Label5" runat="server" />
备注 <asp:TextBox ID="txtNote" runat="server" />
<asp:ImageButton ID="ibtNodeSubmit" runat="server" AlternateText="保存备注" />
<asp:ImageButton ID="ibtNodeCancel" runat="server" AlternateText="取消备注" />
<asp:Panel ID="pnlNote" runat="server" />
应付金额合计 <asp:TextBox ID="txtTotalMoneyToPay" runat="server" />
应付滞纳金合计 <asp:TextBox ID="txtTotalLateFeeToPay" runat="server" />
应付金额 <asp:TextBox ID="txtMoneyToPay" runat="server" />
应付滞纳金 <asp:TextBox ID="txtLateFeeToPay" runat="server" />
已付金额 <asp:TextBox ID="txtMoneyPayed" runat="server" />
减免金额 <asp:TextBox ID="txtDerateMoney" runat="server" />
剩余金额 <asp:TextBox ID="txtMoneyPayLeft" runat="server" />
剩余滞纳金 <asp:TextBox ID="txtLateFeeLeft" runat="server" />
<div id="Div4" runat="server"></div>
</form>
</body>
</html>
