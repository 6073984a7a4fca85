<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.QdksFskm_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<asp:LinkButton ID="linkfskmtj" runat="server" />
<asp:LinkButton ID="btntj" runat="server" />
<asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
