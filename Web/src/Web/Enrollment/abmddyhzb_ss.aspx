<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.abmddyhzb_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
全选 <asp:CheckBox ID="chkSel" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
报名点 <asp:DropDownList ID="drpbmd" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="bmddm"><HeaderTemplate><asp:LinkButton ID="SortBybmddm" runat="server" CommandName="Sort" CommandArgument="bmddm" Text="报名点代码" /></HeaderTemplate><ItemTemplate><%# Eval("bmddm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmdmc"><HeaderTemplate><asp:LinkButton ID="SortBybmdmc" runat="server" CommandName="Sort" CommandArgument="bmdmc" Text="报名点" /></HeaderTemplate><ItemTemplate><%# Eval("bmdmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="yxmc"><HeaderTemplate><asp:LinkButton ID="SortByyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zymc"><HeaderTemplate><asp:LinkButton ID="SortByzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmrs"><HeaderTemplate><asp:LinkButton ID="SortBybmrs" runat="server" CommandName="Sort" CommandArgument="bmrs" Text="报名人数" /></HeaderTemplate><ItemTemplate><%# Eval("bmrs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
