<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxh" runat="server" CommandName="Sort" CommandArgument="xh" Text="学号" /></HeaderTemplate><ItemTemplate><%# Eval("xh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlqzy" runat="server" CommandName="Sort" CommandArgument="lqzy" Text="录取专业" /></HeaderTemplate><ItemTemplate><%# Eval("lqzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortpylb" runat="server" CommandName="Sort" CommandArgument="pylb" Text="录取类别" /></HeaderTemplate><ItemTemplate><%# Eval("pylb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzf" runat="server" CommandName="Sort" CommandArgument="zf" Text="总分" /></HeaderTemplate><ItemTemplate><%# Eval("zf") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
开始编号 <asp:TextBox ID="StartExamNumberBox" runat="server" />
结束编号 <asp:TextBox ID="EndExamNumberBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
