<%@ Page Language="C#" AutoEventWireup="false" ClassName="ActiveX_aspx" Inherits="Web.Sales.ActiveX" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnDiscountID" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" runat="server" />
<asp:TextBox ID="txtReturnUrl" runat="server" />
<asp:TextBox ID="txtOldHouseID" runat="server" />
</form>
</body>
</html>
