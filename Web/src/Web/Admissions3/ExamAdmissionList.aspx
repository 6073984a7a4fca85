<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ExamAdmissionList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbmd" runat="server" CommandName="Sort" CommandArgument="bmd" Text="报名点" /></HeaderTemplate><ItemTemplate><%# Eval("bmd") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="drpExamType" runat="server" />
考生编号 <asp:TextBox ID="txtExamNo" runat="server" AutoPostBack="true" />
开始编号 <asp:TextBox ID="txtStartNo" runat="server" />
结束编号 <asp:TextBox ID="txtEndNo" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="drpMajor" runat="server" />
院系 <asp:DropDownList ID="drpDepartment" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="drpYear" runat="server" AutoPostBack="true" />
打印报考点标签 <asp:CheckBox ID="chkIncludeOtherUnits" runat="server" />
</form>
</body>
</html>
