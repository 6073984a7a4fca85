<%@ Page Language="C#" AutoEventWireup="false" ClassName="FinanceInterface_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.FinanceInterface" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtNewVoucher" runat="server" AlternateText="生成凭证" />
账套 <asp:DropDownList ID="ddlAccountSets" runat="server" />
查询方式 <asp:RadioButtonList ID="rbtSelect" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="0">全部</asp:ListItem><asp:ListItem Value="1">按日期</asp:ListItem><asp:ListItem Value="2">按日期所有数据</asp:ListItem></asp:RadioButtonList>
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
开始日期 <asp:TextBox ID="txtBgnDate" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblto" runat="server" />
审核状态 <asp:RadioButtonList ID="RadioButtonList1" runat="server"><asp:ListItem Selected="True" Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
</form>
</body>
</html>
