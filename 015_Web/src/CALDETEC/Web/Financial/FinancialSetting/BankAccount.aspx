<%@ Page Language="C#" AutoEventWireup="false" ClassName="BankAccount_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.BankAcountSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="ddlBankAccount" runat="server" />
<asp:Label ID="lblBankAccount" runat="server" />
<asp:DataGrid ID="dgdBankAccount" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sBankAccountCode" /><asp:BoundColumn DataField="nAllotTypeID" /><asp:BoundColumn DataField="sCurrencySystemCode" /><asp:BoundColumn DataField="dlPosRate" /><asp:BoundColumn DataField="nBankAccountID" /><asp:BoundColumn DataField="nBankID" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtState" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
<asp:TextBox ID="txtAccount" runat="server" />
<asp:Label ID="lblPos" runat="server" />
<asp:TextBox ID="txtPos" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:DropDownList ID="ddlSubjectID" runat="server" />
<asp:DropDownList ID="ddlAccountSet" runat="server" />
<asp:DropDownList ID="ddlBankName" runat="server" />
<asp:DropDownList ID="ddlCurrency" runat="server" />
<asp:DropDownList ID="ddlSubjectItemID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvBankName" runat="server" ControlToValidate="ddlBankName" />
<asp:RequiredFieldValidator ID="rfvCurrency" runat="server" ControlToValidate="ddlCurrency" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label12" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
<asp:DropDownList ID="ddlAllotTypeID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:RequiredFieldValidator ID="rfvAccount" runat="server" ControlToValidate="txtAccount" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
