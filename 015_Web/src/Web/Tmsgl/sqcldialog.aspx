<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.sqcldialog" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnSave" runat="server" />
<asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnClose" runat="server" />
</form>
</body>
</html>
