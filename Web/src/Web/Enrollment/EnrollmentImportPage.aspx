<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.EnrollmentImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="bmh"><HeaderTemplate><asp:LinkButton ID="SortBybmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="mz"><HeaderTemplate><asp:LinkButton ID="SortBymz" runat="server" CommandName="Sort" CommandArgument="mz" Text="民族" /></HeaderTemplate><ItemTemplate><%# Eval("mz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="yxmc"><HeaderTemplate><asp:LinkButton ID="SortByyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zymc"><HeaderTemplate><asp:LinkButton ID="SortByzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
年度 <asp:DropDownList ID="YearList" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
</form>
</body>
</html>
