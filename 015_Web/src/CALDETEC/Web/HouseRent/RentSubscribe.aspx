<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.RentSubscribe" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" />
</form>
</body>
</html>
