<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.GroupQuotaPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="drpnd" runat="server" />
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:DropDownList ID="drpyx" runat="server" />
<asp:LinkButton ID="Linkbutton2" runat="server" />
<asp:TextBox ID="GroupCountBox" runat="server" />
</form>
</body>
</html>
