<%@ Page Language="C#" AutoEventWireup="false" ClassName="RentSubscribe_aspx" Inherits="CALDETEC.Web.RentSubscribe" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" />
</form>
</body>
</html>
