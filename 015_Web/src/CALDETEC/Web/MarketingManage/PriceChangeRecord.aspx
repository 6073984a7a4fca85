<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.MarketingManage.PriceChangeRecord" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRoom" runat="server" />
</form>
</body>
</html>
