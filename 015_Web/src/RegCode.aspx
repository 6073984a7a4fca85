<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegCode" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<input type="text" id="txtEmail" runat="server" />
<asp:DropDownList ID="ddlJob" runat="server" />
<asp:TextBox ID="txtSWeb" runat="server" />
<asp:Button ID="btnGoTo" runat="server" OnClick="btnGoTo_Click" />
</form>
</body>
</html>
