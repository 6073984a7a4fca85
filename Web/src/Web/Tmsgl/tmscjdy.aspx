<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.InterviewScorePrintPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
