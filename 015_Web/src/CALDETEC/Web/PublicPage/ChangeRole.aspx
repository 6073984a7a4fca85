<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PublicPage.ChangeRole" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRole" runat="server" />
<asp:ImageButton ID="ibtBack" runat="server" />
</form>
</body>
</html>
