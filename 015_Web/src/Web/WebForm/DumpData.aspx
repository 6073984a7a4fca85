<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.DumpData" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Literal ID="LScript" runat="server" />
<asp:Label ID="lblErr" runat="server" />
<asp:Button ID="btnDump" runat="server" />
</form>
</body>
</html>
