<%@ Page Language="C#" AutoEventWireup="false" ClassName="AgencyPaymentList_aspx" Inherits="Web.Sales.AgencyPaymentList" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
币种 <asp:DropDownList ID="ddlCurrencySystem" runat="server" />
应付金额 <asp:TextBox ID="txtMoneyToPay" runat="server" />
已付金额 <asp:TextBox ID="txtMoneyPayed" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<div id="Div1" runat="server"></div>
款项类型 <asp:DropDownList ID="ddlFundTypeName" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:DataGrid ID="dgdAgencyPayment" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="ProcessID" /><asp:BoundColumn DataField="FundTypeName" /><asp:BoundColumn DataField="MoneyToPay" /><asp:BoundColumn DataField="MoneyPayed" /><asp:BoundColumn DataField="CurrencySystemCode" /><asp:BoundColumn DataField="FinishTimeLimit" /><asp:BoundColumn DataField="FundTypeID" /><asp:BoundColumn DataField="CompleteStatus" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
