<%@ Page Language="C#" AutoEventWireup="false" ClassName="CurrencySetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.CurrencySetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblSelectCurrency" runat="server" />
币种编码 <asp:TextBox ID="txtCurrencyCode" runat="server" />
<asp:Label ID="lblCurrencyName" runat="server" />
币种名称 <asp:TextBox ID="txtCurrencyName" runat="server" />
<asp:Label ID="lblCurrToRate" runat="server" />
汇率 <asp:TextBox ID="txtCurrToRate" runat="server" />
<asp:Label ID="lblToCurrRate" runat="server" />
反向汇率 <asp:TextBox ID="txtToCurrRate" runat="server" />
<asp:Label ID="lblBeginDate" runat="server" />
开始日期 <asp:TextBox ID="txtBeginDate" runat="server" />
<asp:Label ID="lblEndDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:Label ID="lblCurentCurrency" runat="server" />
是否本位币 <asp:RadioButtonList ID="rbtIsLocal" runat="server"><asp:ListItem Value="1" Selected="True">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:DataGrid ID="dgdCurrency" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="Select" /><asp:BoundColumn DataField="sCurrencySystemName" /><asp:BoundColumn DataField="sCurrencySystemCode" /><asp:BoundColumn DataField="nIsLocalSystem" /><asp:BoundColumn DataField="dlInExchangeRate" /><asp:BoundColumn DataField="dlOutExchangeRate" /><asp:BoundColumn DataField="dtStartDate" /><asp:BoundColumn DataField="dtEndDate" /><asp:BoundColumn DataField="nID" /></Columns></asp:DataGrid>
<asp:Label ID="lblCompany" runat="server" />
<div id="Div1" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvCurrencyCode" runat="server" ControlToValidate="txtCurrencyCode" />
<asp:RequiredFieldValidator ID="rfvCurrencyName" runat="server" ControlToValidate="txtCurrencyName" />
<asp:RangeValidator ID="rvCurrToRate" runat="server" ControlToValidate="txtCurrToRate" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="汇率必须是数字！" />
<asp:RequiredFieldValidator ID="rfvCurrToRate" runat="server" ControlToValidate="txtCurrToRate" />
<asp:RangeValidator ID="rvToCurrRate" runat="server" ControlToValidate="txtToCurrRate" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="汇率必须是数字！" />
<asp:RequiredFieldValidator ID="rfvToCurrRate" runat="server" ControlToValidate="txtToCurrRate" />
<asp:RangeValidator ID="rvBeginDate" runat="server" ControlToValidate="txtBeginDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RequiredFieldValidator ID="rfvBeginDate" runat="server" ControlToValidate="txtBeginDate" />
<asp:RangeValidator ID="rvEndDate" runat="server" ControlToValidate="txtEndDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
<asp:RequiredFieldValidator ID="rfvEndDate" runat="server" ControlToValidate="txtEndDate" />
<asp:Label ID="Label1" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:Label ID="Label11" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
