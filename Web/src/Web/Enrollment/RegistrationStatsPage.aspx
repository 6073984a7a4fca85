<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.RegistrationStatsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="bmddm"><HeaderTemplate><asp:LinkButton ID="SortBybmddm" runat="server" CommandName="Sort" CommandArgument="bmddm" Text="报名点代码" /></HeaderTemplate><ItemTemplate><%# Eval("bmddm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmdmc"><HeaderTemplate><asp:LinkButton ID="SortBybmdmc" runat="server" CommandName="Sort" CommandArgument="bmdmc" Text="报名点" /></HeaderTemplate><ItemTemplate><%# Eval("bmdmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmrs"><HeaderTemplate><asp:LinkButton ID="SortBybmrs" runat="server" CommandName="Sort" CommandArgument="bmrs" Text="报名人数" /></HeaderTemplate><ItemTemplate><%# Eval("bmrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="yjbkrs"><HeaderTemplate><asp:LinkButton ID="SortByyjbkrs" runat="server" CommandName="Sort" CommandArgument="yjbkrs" Text="应届本科生" /></HeaderTemplate><ItemTemplate><%# Eval("yjbkrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="qgtkrs"><HeaderTemplate><asp:LinkButton ID="SortByqgtkrs" runat="server" CommandName="Sort" CommandArgument="qgtkrs" Text="全国统考" /></HeaderTemplate><ItemTemplate><%# Eval("qgtkrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="tjmsrs"><HeaderTemplate><asp:LinkButton ID="SortBytjmsrs" runat="server" CommandName="Sort" CommandArgument="tjmsrs" Text="推荐免试" /></HeaderTemplate><ItemTemplate><%# Eval("tjmsrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ddksrs"><HeaderTemplate><asp:LinkButton ID="SortByddksrs" runat="server" CommandName="Sort" CommandArgument="ddksrs" Text="单独考试" /></HeaderTemplate><ItemTemplate><%# Eval("ddksrs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
</form>
</body>
</html>
