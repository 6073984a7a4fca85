<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.zsmlbzcx_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
</form>
</body>
</html>
