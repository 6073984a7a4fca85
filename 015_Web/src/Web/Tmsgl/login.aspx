<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.login" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="lblInfo" runat="server" />
<asp:Button ID="Button1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:TextBox ID="txt_password" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:TextBox ID="txt_user" runat="server" />
</form>
</body>
</html>
