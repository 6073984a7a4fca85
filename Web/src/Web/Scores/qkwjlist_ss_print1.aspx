<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.qkwjlist_ss_print1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
