<%@ Page Language="C#" AutoEventWireup="false" ClassName="BarImage_aspx" Inherits="CALDETEC.Web.OpportunityManage.BarImage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
