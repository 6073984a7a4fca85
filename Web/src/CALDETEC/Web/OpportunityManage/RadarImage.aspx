<%@ Page Language="C#" AutoEventWireup="false" ClassName="RadarImage_aspx" Inherits="CALDETEC.Web.OpportunityManage.RadarImage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
