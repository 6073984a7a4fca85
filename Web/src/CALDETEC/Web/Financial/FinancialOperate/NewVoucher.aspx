<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewVoucher_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.NewVoucher" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtDown" runat="server" AlternateText="下载" />
开始日期 <asp:TextBox ID="txtbgnDate" runat="server" />
结束日期 <asp:TextBox ID="txtendDate" runat="server" />
<asp:TextBox ID="txtnSelectType" style="display:none" runat="server" />
<asp:TextBox ID="txtnAccountSetsID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdFinanceInterface" runat="server" />
<asp:Label ID="lblMessage" runat="server" />
<div id="Div1" runat="server"></div>
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
