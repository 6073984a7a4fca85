<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PrintModel.PrintModel_action" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<input type="hidden" id="PrintMID" value="<%= strPrintMID %>" />
<input type="hidden" id="PrintName" value="<%= HttpUtility.HtmlEncode(strPrtMName) %>" />
<input type="hidden" id="PrtMPath" value="<%= HttpUtility.HtmlEncode(strPrtMPath) %>" />
<input type="hidden" id="ModelType" value="<%= strPMType %>" />
</form>
</body>
</html>
