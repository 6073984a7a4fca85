<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionStatsPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
