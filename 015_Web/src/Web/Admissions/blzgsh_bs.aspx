<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.blzgsh_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="lbljlzs" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="lbksbh" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
已审核 <asp:RadioButton ID="rdoysh" runat="server" AutoPostBack="true" />
考生编号 <asp:TextBox ID="txtksbh" runat="server" />
未审核 <asp:RadioButton ID="rdowsh" runat="server" />
</form>
</body>
</html>
