<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.ApplySerch" %>
<%@ Register TagPrefix="control" Namespace="Com.Nornelia.Apply.Control" Assembly="Web" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="DDListTye" runat="server" />
<asp:TextBox ID="txtKey" runat="server" />
<asp:Button ID="btnSerch" runat="server" />
<control:ViewData ID="rptContent" runat="server" />
</form>
</body>
</html>
