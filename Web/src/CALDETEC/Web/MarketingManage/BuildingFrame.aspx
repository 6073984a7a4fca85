<%@ Page Language="C#" AutoEventWireup="false" ClassName="BuildingFrame_aspx" Inherits="CALDETEC.Web.MarketingManage.BuildingFrame" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnMarkingActivityID" style="display:none" runat="server" />
<asp:TextBox ID="txtnDiscountID" style="display:none" runat="server" />
</form>
</body>
</html>
