<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.blzgsh_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="lbljlzs" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" SortExpression="lqlb" />
<asp:BoundColumn DataField="blzgnx" HeaderText="保留资格年限" SortExpression="blzgnx" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="审核" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="lbksbh" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
已审核 <asp:RadioButton ID="rdoysh" runat="server" GroupName="shzt" AutoPostBack="true" />
考生编号 <asp:TextBox ID="txtksbh" runat="server" />
未审核 <asp:RadioButton ID="rdowsh" runat="server" GroupName="shzt" />
</form>
</body>
</html>
