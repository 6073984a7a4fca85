<%@ Page Language="C#" AutoEventWireup="false" ClassName="ColorDetail_aspx" Inherits="Web.Sales.ColorDetail" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tblColorList" runat="server" />
<div id="divInner" runat="server"></div>
</form>
</body>
</html>
