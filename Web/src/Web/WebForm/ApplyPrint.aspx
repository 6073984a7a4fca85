<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.ApplyPrint" %>
<%@ Register TagPrefix="CR" Namespace="CrystalDecisions.Web" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<CR:CrystalReportViewer ID="CrystalReportPrint" runat="server" />
</form>
</body>
</html>
