<%@ Page Language="C#" AutoEventWireup="false" ClassName="ControlSelect_aspx" Inherits="Web.SalesControl.ControlSelect" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ImgBtnSave" runat="server" />
<asp:ImageButton ID="ImgBtnSale" runat="server" />
<asp:DropDownList ID="ddlHold" runat="server" />
</form>
</body>
</html>
