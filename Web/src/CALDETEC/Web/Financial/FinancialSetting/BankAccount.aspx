<%@ Page Language="C#" AutoEventWireup="false" ClassName="BankAccount_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.BankAcountSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
银行账户 <asp:DropDownList ID="ddlBankAccount" runat="server" />
<asp:Label ID="lblBankAccount" runat="server" />
<asp:DataGrid ID="dgdBankAccount" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sBankAccountCode" /><asp:BoundColumn DataField="nAllotTypeID" /><asp:BoundColumn DataField="sCurrencySystemCode" /><asp:BoundColumn DataField="dlPosRate" /><asp:BoundColumn DataField="nBankAccountID" /><asp:BoundColumn DataField="nBankID" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
银行账号 <asp:TextBox ID="txtAccount" runat="server" />
<asp:Label ID="lblPos" runat="server" />
POS费率 <asp:TextBox ID="txtPos" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
会计科目 <asp:DropDownList ID="ddlSubjectID" runat="server" />
账套 <asp:DropDownList ID="ddlAccountSet" runat="server" />
银行名称 <asp:DropDownList ID="ddlBankName" runat="server" />
币种 <asp:DropDownList ID="ddlCurrency" runat="server" />
核算项目 <asp:DropDownList ID="ddlSubjectItemID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvBankName" runat="server" ControlToValidate="ddlBankName" />
<asp:RequiredFieldValidator ID="rfvCurrency" runat="server" ControlToValidate="ddlCurrency" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label12" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label1" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
分配类型 <asp:DropDownList ID="ddlAllotTypeID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:RequiredFieldValidator ID="rfvAccount" runat="server" ControlToValidate="txtAccount" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
