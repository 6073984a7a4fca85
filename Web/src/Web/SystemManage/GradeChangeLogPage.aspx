<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.GradeChangeLogPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortnd" runat="server" CommandName="Sort" CommandArgument="nd" Text="年度" /></HeaderTemplate><ItemTemplate><%# Eval("nd") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortuserid" runat="server" CommandName="Sort" CommandArgument="userid" Text="用户号" /></HeaderTemplate><ItemTemplate><%# Eval("userid") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortusername" runat="server" CommandName="Sort" CommandArgument="username" Text="用户名" /></HeaderTemplate><ItemTemplate><%# Eval("username") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortkskmdm" runat="server" CommandName="Sort" CommandArgument="kskmdm" Text="科目代码" /></HeaderTemplate><ItemTemplate><%# Eval("kskmdm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxgsj" runat="server" CommandName="Sort" CommandArgument="xgsj" Text="修改时间" /></HeaderTemplate><ItemTemplate><%# Eval("xgsj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortcjlb" runat="server" CommandName="Sort" CommandArgument="cjlb" Text="成绩类别" /></HeaderTemplate><ItemTemplate><%# Eval("cjlb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxgqcj" runat="server" CommandName="Sort" CommandArgument="xgqcj" Text="修改前成绩" /></HeaderTemplate><ItemTemplate><%# Eval("xgqcj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxghcj" runat="server" CommandName="Sort" CommandArgument="xghcj" Text="修改后成绩" /></HeaderTemplate><ItemTemplate><%# Eval("xghcj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortdlip" runat="server" CommandName="Sort" CommandArgument="dlip" Text="登录IP" /></HeaderTemplate><ItemTemplate><%# Eval("dlip") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
成绩类别 <asp:DropDownList ID="GradeTypeDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
