<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.AdmissionSearchPage" %>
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
<asp:TemplateColumn SortExpression="bmh"><HeaderTemplate><asp:LinkButton ID="SortBybmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="yxmc"><HeaderTemplate><asp:LinkButton ID="SortByyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zymc"><HeaderTemplate><asp:LinkButton ID="SortByzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmd"><HeaderTemplate><asp:LinkButton ID="SortBybmd" runat="server" CommandName="Sort" CommandArgument="bmd" Text="报名点" /></HeaderTemplate><ItemTemplate><%# Eval("bmd") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="txdz"><HeaderTemplate><asp:LinkButton ID="SortBytxdz" runat="server" CommandName="Sort" CommandArgument="txdz" Text="通讯地址" /></HeaderTemplate><ItemTemplate><%# Eval("txdz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="yzbm"><HeaderTemplate><asp:LinkButton ID="SortByyzbm" runat="server" CommandName="Sort" CommandArgument="yzbm" Text="邮政编码" /></HeaderTemplate><ItemTemplate><%# Eval("yzbm") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
开始考生编号 <asp:TextBox ID="StartExamNoBox" runat="server" />
结束考生编号 <asp:TextBox ID="EndExamNoBox" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
全部 <asp:RadioButton ID="AllRadio" runat="server" />
上线 <asp:RadioButton ID="ReportedRadio" runat="server" />
复试 <asp:RadioButton ID="RetestRadio" runat="server" />
录取 <asp:RadioButton ID="AdmittedRadio" runat="server" />
</form>
</body>
</html>
