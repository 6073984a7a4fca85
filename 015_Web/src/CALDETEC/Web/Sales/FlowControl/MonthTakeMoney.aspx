<%@ Page Language="C#" AutoEventWireup="false" ClassName="MonthTakeMoney_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.MonthTakeMoney" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtAmount" runat="server" />
<asp:TextBox ID="txtRate" runat="server" />
<asp:TextBox ID="txtYear" runat="server" />
<asp:TextBox ID="txtLow" runat="server" />
<asp:TextBox ID="txtHigh" runat="server" />
<asp:Button ID="btnRun" runat="server" Text="计算" />
<asp:RadioButtonList ID="rbtType" runat="server" />
</form>
</body>
</html>
