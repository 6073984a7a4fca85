<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.ChangeAcount" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="logon" runat="server">
<input type="hidden" id="hidHospitalCount" runat="server" />
</form>
</body>
</html>
