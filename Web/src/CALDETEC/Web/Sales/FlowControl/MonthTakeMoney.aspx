<%@ Page Language="C#" AutoEventWireup="false" ClassName="MonthTakeMoney_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.MonthTakeMoney" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
贷款金额 <asp:TextBox ID="txtAmount" runat="server" />
利率 <asp:TextBox ID="txtRate" runat="server" />
年限 <asp:TextBox ID="txtYear" runat="server" />
起始月 <asp:TextBox ID="txtLow" runat="server" />
结束月 <asp:TextBox ID="txtHigh" runat="server" />
<asp:Button ID="btnRun" runat="server" Text="计算" />
还款方式 <asp:RadioButtonList ID="rbtType" runat="server"><asp:ListItem Value="1" Selected="True">等额</asp:ListItem><asp:ListItem Value="2">按月递减</asp:ListItem></asp:RadioButtonList>
</form>
</body>
</html>
