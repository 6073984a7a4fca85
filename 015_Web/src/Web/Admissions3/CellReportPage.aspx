<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.CellReportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
