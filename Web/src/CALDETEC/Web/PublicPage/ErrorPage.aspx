<%@ Page Language="C#" AutoEventWireup="false" ClassName="ErrorPage_aspx" Inherits="CALDETEC.Web.PublicPage.ErrorPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lbtBack" runat="server" Text="返回" />
</form>
</body>
</html>
