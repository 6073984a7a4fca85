<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.nlqgl_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbljlzs" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Ibselect" runat="server" />
<asp:Label ID="lbksbh" runat="server" />
<asp:TextBox ID="Tbksbh" runat="server" />
<asp:DropDownList ID="drpksfs" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpcxfs" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="btntj" runat="server" />
<asp:DropDownList ID="drpjxj1" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" />
<asp:Label ID="lbllqrs" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
