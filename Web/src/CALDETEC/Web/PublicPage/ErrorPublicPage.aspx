<%@ Page Language="C#" AutoEventWireup="false" ClassName="ErrorPublicPage_aspx" Inherits="CALDETEC.Web.PublicPage.ErrorPublicPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtBack" runat="server" AlternateText="返回" />
</form>
</body>
</html>
