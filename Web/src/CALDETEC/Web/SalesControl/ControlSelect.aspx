<%@ Page Language="C#" AutoEventWireup="false" ClassName="ControlSelect_aspx" Inherits="Web.SalesControl.ControlSelect" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ImgBtnSave" runat="server" AlternateText="保留" />
<asp:ImageButton ID="ImgBtnSale" runat="server" AlternateText="可售" />
保留类型 <asp:DropDownList ID="ddlHold" runat="server"><asp:ListItem Value="5">保留</asp:ListItem><asp:ListItem Value="23">内部保留</asp:ListItem></asp:DropDownList>
</form>
</body>
</html>
