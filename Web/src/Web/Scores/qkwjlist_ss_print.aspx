<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.qkwjlist_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
