<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.taskListFmNew" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
<asp:PlaceHolder ID="PlaceHolderMenu" runat="server" />
<asp:PlaceHolder ID="PlaceHolderQuery" runat="server" />
<asp:HiddenField ID="hid_fun" runat="server" />
</form>
</body>
</html>
