<%@ Page Language="C#" AutoEventWireup="true" Inherits="appqq_MMpk" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<input type="hidden" id="tfid" runat="server" />
</form>
</body>
</html>
