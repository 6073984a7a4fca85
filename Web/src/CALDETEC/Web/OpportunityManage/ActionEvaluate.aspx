<%@ Page Language="C#" AutoEventWireup="false" ClassName="ActionEvaluate_aspx" Inherits="CALDETEC.Web.OpportunityManage.ActionEvaluate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
