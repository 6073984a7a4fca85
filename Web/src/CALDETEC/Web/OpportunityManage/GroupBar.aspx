<%@ Page Language="C#" AutoEventWireup="false" ClassName="GroupBar_aspx" Inherits="CALDETEC.Web.OpportunityManage.GroupBar" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
