<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExamineeListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="ksbh"><HeaderTemplate><asp:LinkButton ID="SortByksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm1"><HeaderTemplate><asp:LinkButton ID="SortByxm1" runat="server" CommandName="Sort" CommandArgument="xm1" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="yxmc"><HeaderTemplate><asp:LinkButton ID="SortByyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zymc"><HeaderTemplate><asp:LinkButton ID="SortByzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkbdxm"><HeaderTemplate><asp:LinkButton ID="SortBybkbdxm" runat="server" CommandName="Sort" CommandArgument="bkbdxm" Text="导师" /></HeaderTemplate><ItemTemplate><%# Eval("bkbdxm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="wgy"><HeaderTemplate><asp:LinkButton ID="SortBywgy" runat="server" CommandName="Sort" CommandArgument="wgy" Text="外国语" /></HeaderTemplate><ItemTemplate><%# Eval("wgy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ywk1"><HeaderTemplate><asp:LinkButton ID="SortByywk1" runat="server" CommandName="Sort" CommandArgument="ywk1" Text="业务课一" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ywk2"><HeaderTemplate><asp:LinkButton ID="SortByywk2" runat="server" CommandName="Sort" CommandArgument="ywk2" Text="业务课二" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ywk3"><HeaderTemplate><asp:LinkButton ID="SortByywk3" runat="server" CommandName="Sort" CommandArgument="ywk3" Text="业务课三" /></HeaderTemplate><ItemTemplate><%# Eval("ywk3") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zf"><HeaderTemplate><asp:LinkButton ID="SortByzf" runat="server" CommandName="Sort" CommandArgument="zf" Text="总分" /></HeaderTemplate><ItemTemplate><%# Eval("zf") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="lnkExit" runat="server" />
院系 <asp:DropDownList ID="CollegeList" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" />
考生编号 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
同等学力 <asp:RadioButton ID="FilterTwoRadio" runat="server" AutoPostBack="true" />
全部 <asp:RadioButton ID="FilterOneRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
