<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Login" %>
<%@ Register TagPrefix="cc1" Namespace="web.Controls" Assembly="Community" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="LoginName" runat="server" />
<asp:TextBox ID="LoginPwd" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" />
<cc1:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
