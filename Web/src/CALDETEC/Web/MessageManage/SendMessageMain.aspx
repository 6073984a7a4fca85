<%@ Page Language="C#" AutoEventWireup="false" ClassName="SendMessageMain_aspx" Inherits="CALDETEC.Web.MessageManage.SendMessageMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
<div id="divList" runat="server"></div>
<asp:Label ID="lblList" runat="server" />
</form>
</body>
</html>
