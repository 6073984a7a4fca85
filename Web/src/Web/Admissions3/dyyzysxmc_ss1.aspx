<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.AdmissionRosterExportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuilder %></script>
</body>
</html>
