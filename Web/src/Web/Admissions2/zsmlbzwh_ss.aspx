<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.MasterCatalogMaintenancePage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="btnamlfyxsxfx" runat="server" AlternateText="按门类分院系" />
<asp:ImageButton ID="btnayxfmlsxfx" runat="server" AlternateText="按院系分门类" />
<asp:ImageButton ID="btncskmcjwh" runat="server" AlternateText="初试科目维护" />
<asp:ImageButton ID="btnjzbzxxwh" runat="server" AlternateText="简章信息维护" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
