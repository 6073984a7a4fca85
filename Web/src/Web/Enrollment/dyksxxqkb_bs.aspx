<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ExamineeQueryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="ksbh"><HeaderTemplate><asp:LinkButton ID="SortByksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="csrq"><HeaderTemplate><asp:LinkButton ID="SortBycsrq" runat="server" CommandName="Sort" CommandArgument="csrq" Text="出生日期" /></HeaderTemplate><ItemTemplate><%# Eval("csrq") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="hfm"><HeaderTemplate><asp:LinkButton ID="SortByhfm" runat="server" CommandName="Sort" CommandArgument="hfm" Text="婚否" /></HeaderTemplate><ItemTemplate><%# Eval("hfm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xl"><HeaderTemplate><asp:LinkButton ID="SortByxl" runat="server" CommandName="Sort" CommandArgument="xl" Text="学历" /></HeaderTemplate><ItemTemplate><%# Eval("xl") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkyxsmc"><HeaderTemplate><asp:LinkButton ID="SortBybkyxsmc" runat="server" CommandName="Sort" CommandArgument="bkyxsmc" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyxsmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkzymc"><HeaderTemplate><asp:LinkButton ID="SortBybkzymc" runat="server" CommandName="Sort" CommandArgument="bkzymc" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkbydwmc"><HeaderTemplate><asp:LinkButton ID="SortBybkbydwmc" runat="server" CommandName="Sort" CommandArgument="bkbydwmc" Text="毕业单位" /></HeaderTemplate><ItemTemplate><%# Eval("bkbydwmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bklb"><HeaderTemplate><asp:LinkButton ID="SortBybklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkbdxm"><HeaderTemplate><asp:LinkButton ID="SortBybkbdxm" runat="server" CommandName="Sort" CommandArgument="bkbdxm" Text="导师" /></HeaderTemplate><ItemTemplate><%# Eval("bkbdxm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="lxdh"><HeaderTemplate><asp:LinkButton ID="SortBylxdh" runat="server" CommandName="Sort" CommandArgument="lxdh" Text="联系电话" /></HeaderTemplate><ItemTemplate><%# Eval("lxdh") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
开始考生编号 <asp:TextBox ID="txtksdm" runat="server" />
结束考生编号 <asp:TextBox ID="txtjsdm" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="drpzy" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
