<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Demo.ZKCMPDY" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="logon" runat="server">
<input type="hidden" id="hidHospitalCount" runat="server" />
<asp:Label ID="HospitalIDName" runat="server" />
<asp:Label ID="Versions" runat="server" />
</form>
</body>
</html>
