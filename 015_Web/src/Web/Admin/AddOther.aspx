<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.AddOther" %>
<html>
<head><title></title></head>
<body>
<form id="MainForm" runat="server">
<asp:TextBox ID="TextBox1" runat="server" />
<asp:DropDownList ID="DropDownList1" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" />
<asp:TextBox ID="TextBox2" runat="server" />
<asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" />
</form>
</body>
</html>
