<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.ExportData" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="Button1" runat="server" Text="关闭" />
<asp:Label ID="Label1" runat="server" />
</form>
</body>
</html>
