<%@ Page Language="C#" AutoEventWireup="false" ClassName="AdjuestSaleProcess_aspx" Inherits="CALDETEC.Web.AdjuestSaleProcess" %>
<%@ Register Src="~/CALDETEC/Web/UCSaleTempProcessDetail.ascx" TagName="UCSaleTempProcessDetail" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdH2C" runat="server" />
<asp:ImageButton ID="ibtAddProcess" runat="server" AlternateText="新增进程" />
<asp:ImageButton ID="ibtDeleteProcess" runat="server" AlternateText="删除进程" />
<asp:ImageButton ID="ibtSaleProcess" runat="server" AlternateText="进程生效" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtEditProcess" runat="server" AlternateText="修改进程" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="sCurrencySystemCode" /><asp:BoundColumn DataField="sFinishTimeLimit" /><asp:BoundColumn DataField="sFinishTime" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPrior" runat="server" AlternateText="上一步" />
<asp:Label ID="txtPaymentTypeName" runat="server" />
<asp:Label ID="txtCurrencyName" runat="server" />
<asp:Label ID="txtDiscount" runat="server" />
<asp:Label ID="txtTotalPrice" runat="server" />
<asp:Label ID="txtMortgagePercent" runat="server" />
<asp:Label ID="txtMortgage" runat="server" />
<asp:Label ID="txtDistruMoney" runat="server" />
<asp:Label ID="txtUnDistruMoney" runat="server" />
<asp:Panel ID="pnlUCSaleTempProcessDetail" runat="server"><uc1:UCSaleTempProcessDetail ID="UCSaleTempProcessDetail1" runat="server" /></asp:Panel>
</form>
</body>
</html>
