<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.AdmissionStatisticsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="bkzydm"><HeaderTemplate><asp:LinkButton ID="SortBybkzydm" runat="server" CommandName="Sort" CommandArgument="bkzydm" Text="专业代码" /></HeaderTemplate><ItemTemplate><%# Eval("bkzydm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zymc"><HeaderTemplate><asp:LinkButton ID="SortByzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="gjzsjhrs"><HeaderTemplate><asp:LinkButton ID="SortBygjzsjhrs" runat="server" CommandName="Sort" CommandArgument="gjzsjhrs" Text="招生计划人数" /></HeaderTemplate><ItemTemplate><%# Eval("gjzsjhrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmrs"><HeaderTemplate><asp:LinkButton ID="SortBybmrs" runat="server" CommandName="Sort" CommandArgument="bmrs" Text="报名人数" /></HeaderTemplate><ItemTemplate><%# Eval("bmrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="qgtkrs"><HeaderTemplate><asp:LinkButton ID="SortByqgtkrs" runat="server" CommandName="Sort" CommandArgument="qgtkrs" Text="全国统考" /></HeaderTemplate><ItemTemplate><%# Eval("qgtkrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="tjmsrs"><HeaderTemplate><asp:LinkButton ID="SortBytjmsrs" runat="server" CommandName="Sort" CommandArgument="tjmsrs" Text="推荐免试" /></HeaderTemplate><ItemTemplate><%# Eval("tjmsrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ddksrs"><HeaderTemplate><asp:LinkButton ID="SortByddksrs" runat="server" CommandName="Sort" CommandArgument="ddksrs" Text="单独考试" /></HeaderTemplate><ItemTemplate><%# Eval("ddksrs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
</form>
</body>
</html>
