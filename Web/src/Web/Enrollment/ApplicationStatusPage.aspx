<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ApplicationStatusPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="sqbh"><HeaderTemplate><asp:LinkButton ID="SortBysqbh" runat="server" CommandName="Sort" CommandArgument="sqbh" Text="申请编号" /></HeaderTemplate><ItemTemplate><%# Eval("sqbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksly"><HeaderTemplate><asp:LinkButton ID="SortByksly" runat="server" CommandName="Sort" CommandArgument="ksly" Text="考生来源" /></HeaderTemplate><ItemTemplate><%# Eval("ksly") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bklb"><HeaderTemplate><asp:LinkButton ID="SortBybklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkbdxm"><HeaderTemplate><asp:LinkButton ID="SortBybkbdxm" runat="server" CommandName="Sort" CommandArgument="bkbdxm" Text="导师" /></HeaderTemplate><ItemTemplate><%# Eval("bkbdxm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkyxsmc"><HeaderTemplate><asp:LinkButton ID="SortBybkyxsmc" runat="server" CommandName="Sort" CommandArgument="bkyxsmc" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyxsmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkzymc"><HeaderTemplate><asp:LinkButton ID="SortBybkzymc" runat="server" CommandName="Sort" CommandArgument="bkzymc" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="lxdh"><HeaderTemplate><asp:LinkButton ID="SortBylxdh" runat="server" CommandName="Sort" CommandArgument="lxdh" Text="联系电话" /></HeaderTemplate><ItemTemplate><%# Eval("lxdh") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
开始考生编号 <asp:TextBox ID="ExamineeStartBox" runat="server" />
结束考生编号 <asp:TextBox ID="ExamineeEndBox" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
信息有误 <asp:RadioButton ID="RadioInfoError" runat="server" AutoPostBack="true" />
材料收到 <asp:RadioButton ID="rdoclsd" runat="server" AutoPostBack="true" />
审核通过 <asp:RadioButton ID="rdoshtg" runat="server" AutoPostBack="true" />
未提交 <asp:RadioButton ID="RadioNotSubmitted" runat="server" AutoPostBack="true" />
已提交 <asp:RadioButton ID="RadioSubmitted" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
