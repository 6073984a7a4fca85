<%@ Page Language="C#" AutoEventWireup="false" ClassName="PriceChangeRecord_aspx" Inherits="CALDETEC.Web.MarketingManage.PriceChangeRecord" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRoom" runat="server" />
</form>
</body>
</html>
