<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.MasterApplicationStatsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="yxsmmc"><HeaderTemplate><asp:LinkButton ID="SortByyxsmmc" runat="server" CommandName="Sort" CommandArgument="yxsmmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxsmmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmrs"><HeaderTemplate><asp:LinkButton ID="SortBybmrs" runat="server" CommandName="Sort" CommandArgument="bmrs" Text="报名人数" /></HeaderTemplate><ItemTemplate><%# Eval("bmrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksrs"><HeaderTemplate><asp:LinkButton ID="SortByksrs" runat="server" CommandName="Sort" CommandArgument="ksrs" Text="考试人数" /></HeaderTemplate><ItemTemplate><%# Eval("ksrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="msrs"><HeaderTemplate><asp:LinkButton ID="SortBymsrs" runat="server" CommandName="Sort" CommandArgument="msrs" Text="免试人数" /></HeaderTemplate><ItemTemplate><%# Eval("msrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zttkrs"><HeaderTemplate><asp:LinkButton ID="SortByzttkrs" runat="server" CommandName="Sort" CommandArgument="zttkrs" Text="统考人数" /></HeaderTemplate><ItemTemplate><%# Eval("zttkrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ztdkrs"><HeaderTemplate><asp:LinkButton ID="SortByztdkrs" runat="server" CommandName="Sort" CommandArgument="ztdkrs" Text="单独考试人数" /></HeaderTemplate><ItemTemplate><%# Eval("ztdkrs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" />
</form>
</body>
</html>
