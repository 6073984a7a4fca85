<%@ Page Language="C#" AutoEventWireup="true" Inherits="app360_index" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Repeater ID="rptList" runat="server" />
</form>
</body>
</html>
