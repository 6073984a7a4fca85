<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ExamineeQueryPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<webdiyer:AspNetPager ID="pager" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
报名号或姓名 <asp:TextBox ID="RegNumberOrNameBox" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="ksbh"><HeaderTemplate><asp:LinkButton ID="SortByksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmh"><HeaderTemplate><asp:LinkButton ID="SortBybmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="mz"><HeaderTemplate><asp:LinkButton ID="SortBymz" runat="server" CommandName="Sort" CommandArgument="mz" Text="民族" /></HeaderTemplate><ItemTemplate><%# Eval("mz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zzmm"><HeaderTemplate><asp:LinkButton ID="SortByzzmm" runat="server" CommandName="Sort" CommandArgument="zzmm" Text="政治面貌" /></HeaderTemplate><ItemTemplate><%# Eval("zzmm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="yxmc1"><HeaderTemplate><asp:LinkButton ID="SortByyxmc1" runat="server" CommandName="Sort" CommandArgument="yxmc1" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc1") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zymc1"><HeaderTemplate><asp:LinkButton ID="SortByzymc1" runat="server" CommandName="Sort" CommandArgument="zymc1" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc1") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bklb"><HeaderTemplate><asp:LinkButton ID="SortBybklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="lxdh"><HeaderTemplate><asp:LinkButton ID="SortBylxdh" runat="server" CommandName="Sort" CommandArgument="lxdh" Text="联系电话" /></HeaderTemplate><ItemTemplate><%# Eval("lxdh") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
