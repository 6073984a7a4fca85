<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Demo.ZKWZGL" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="logon" runat="server">
<asp:Label ID="HospitalIDName" runat="server" />
<asp:Label ID="Versions" runat="server" />
<input type="hidden" id="hidHospitalCount" runat="server" />
</form>
</body>
</html>
