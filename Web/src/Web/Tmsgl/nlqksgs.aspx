<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.AdmittedListPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblnum" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
</form>
</body>
</html>
