<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
开始编号 <asp:TextBox ID="ExamNoFromBox" runat="server" />
结束编号 <asp:TextBox ID="ExamNoToBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxh" runat="server" CommandName="Sort" CommandArgument="xh" Text="学号" /></HeaderTemplate><ItemTemplate><%# Eval("xh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlqlb" runat="server" CommandName="Sort" CommandArgument="lqlb" Text="录取类别" /></HeaderTemplate><ItemTemplate><%# Eval("lqlb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortjxj" runat="server" CommandName="Sort" CommandArgument="jxj" Text="奖学金" /></HeaderTemplate><ItemTemplate><%# Eval("jxj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sorttxdz" runat="server" CommandName="Sort" CommandArgument="txdz" Text="通讯地址" /></HeaderTemplate><ItemTemplate><%# Eval("txdz") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
