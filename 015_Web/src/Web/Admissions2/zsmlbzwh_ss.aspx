<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.MasterCatalogMaintenancePage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="btnamlfyxsxfx" runat="server" />
<asp:ImageButton ID="btnayxfmlsxfx" runat="server" />
<asp:ImageButton ID="btncskmcjwh" runat="server" />
<asp:ImageButton ID="btnjzbzxxwh" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
