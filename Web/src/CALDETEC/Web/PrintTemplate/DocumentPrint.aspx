<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocumentPrint_aspx" Inherits="CALDETEC.Web.PrintTemplate.DocumentPrint" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="pnlDoc" runat="server" />
<asp:TextBox ID="txtLink" style="display:none" runat="server" />
</form>
</body>
</html>
