<%@ Page Language="C#" AutoEventWireup="true" Inherits="mm_show" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Repeater ID="rptList" runat="server" />
</form>
</body>
</html>
