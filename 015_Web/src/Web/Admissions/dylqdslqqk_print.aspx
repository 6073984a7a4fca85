<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ReceiptSummaryPrintPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
