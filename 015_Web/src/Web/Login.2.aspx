<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Login" %>
<%@ Register Src="~/Web/Controls/bottom1.ascx" TagName="bottom1" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:TextBox ID="LoginName" runat="server" />
<asp:TextBox ID="LoginPwd" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" />
<uc1:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
