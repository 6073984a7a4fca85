<%@ Page Language="C#" AutoEventWireup="false" ClassName="EmptyHouseDetail_Select_aspx" Inherits="SaleWeb.StatisticReport.SalesReport.EmptyHouseDetail_Select" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/ProjectSelect.ascx" TagName="Project" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblData" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<uc1:Project ID="UCProject" runat="server" />
</form>
</body>
</html>
