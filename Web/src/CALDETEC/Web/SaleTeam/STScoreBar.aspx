<%@ Page Language="C#" AutoEventWireup="false" ClassName="STScoreBar_aspx" Inherits="CALDETEC.Web.SaleTeam.STScoreBar" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
