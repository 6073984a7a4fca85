<%@ Page Language="C#" AutoEventWireup="false" ClassName="BanksSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.BanksSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblBamkName" runat="server" />
<asp:DataGrid ID="dgdBankName" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sBankName" /><asp:BoundColumn DataField="nBankID" /></Columns></asp:DataGrid>
银行名称 <asp:TextBox ID="txtBankName" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:RequiredFieldValidator ID="rfvBankName" runat="server" ControlToValidate="txtBankName" />
<div id="Div1" runat="server"></div>
<asp:Label ID="Label3" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
