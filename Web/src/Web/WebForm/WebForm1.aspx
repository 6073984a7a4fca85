<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.WebForm1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
</form>
</body>
</html>
