<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocPrint_aspx" Inherits="Sales.StatisticReport.PrintTemplate.DocPrint" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="pnlDoc" runat="server" />
</form>
</body>
</html>
