<%@ Page Language="C#" AutoEventWireup="false" ClassName="FinanceInterface_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.FinanceInterface" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtNewVoucher" runat="server" />
<asp:DropDownList ID="ddlAccountSets" runat="server" />
<asp:RadioButtonList ID="rbtSelect" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtBgnDate" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblto" runat="server" />
<asp:RadioButtonList ID="RadioButtonList1" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
</form>
</body>
</html>
