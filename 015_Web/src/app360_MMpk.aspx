<%@ Page Language="C#" AutoEventWireup="true" Inherits="app360_MMpk" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<input type="hidden" id="tfid" runat="server" />
</form>
</body>
</html>
