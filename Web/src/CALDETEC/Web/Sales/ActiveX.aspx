<%@ Page Language="C#" AutoEventWireup="false" ClassName="ActiveX_aspx" Inherits="Web.Sales.ActiveX" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnDiscountID" style="display:none" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" style="display:none" runat="server" />
<asp:TextBox ID="txtReturnUrl" style="display:none" runat="server" />
<asp:TextBox ID="txtOldHouseID" style="display:none" runat="server" />
</form>
</body>
</html>
