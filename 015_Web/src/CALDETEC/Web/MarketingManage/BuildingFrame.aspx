<%@ Page Language="C#" AutoEventWireup="false" ClassName="BuildingFrame_aspx" Inherits="CALDETEC.Web.MarketingManage.BuildingFrame" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnMarkingActivityID" runat="server" />
<asp:TextBox ID="txtnDiscountID" runat="server" />
</form>
</body>
</html>
