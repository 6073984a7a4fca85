<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.MessageManage.WaitMessage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtMobile" runat="server" />
<asp:DropDownList ID="ddlType" runat="server" />
<asp:DataGrid ID="dgdNoteMessage" runat="server" />
<asp:ImageButton ID="ibtDelete" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtName" runat="server" />
</form>
</body>
</html>
