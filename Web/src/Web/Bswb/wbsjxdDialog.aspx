<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.wbsjxdDialog" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<asp:Label ID="unpaidCountLabel" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:Label ID="materialsCountLabel" runat="server" />
</form>
</body>
</html>
