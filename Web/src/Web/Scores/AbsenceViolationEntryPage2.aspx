<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.AbsenceViolationEntryPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundColumn DataField="ksbh" Visible="false" />
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzjhm" runat="server" CommandName="Sort" CommandArgument="zjhm" Text="证件号码" /></HeaderTemplate><ItemTemplate><%# Eval("zjhm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzz" runat="server" CommandName="Sort" CommandArgument="zz" Text="政治理论" /></HeaderTemplate><ItemTemplate><%# Eval("zz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwy" runat="server" CommandName="Sort" CommandArgument="wy" Text="外国语" /></HeaderTemplate><ItemTemplate><%# Eval("wy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1" runat="server" CommandName="Sort" CommandArgument="ywk1" Text="业务课一" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2" runat="server" CommandName="Sort" CommandArgument="ywk2" Text="业务课二" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
缺考 <asp:RadioButton ID="AbsenceRadio" runat="server" AutoPostBack="true" />
违纪 <asp:RadioButton ID="ViolationRadio" runat="server" />
全选 <asp:CheckBox ID="CheckAllBox" runat="server" AutoPostBack="true" />
政治理论 <asp:CheckBox ID="ZhengzhiCheck" runat="server" />
外国语 <asp:CheckBox ID="ForeignLanguageCheck" runat="server" />
业务课一 <asp:CheckBox ID="Elective1Check" runat="server" />
业务课二 <asp:CheckBox ID="Elective2Check" runat="server" />
考生编号 <asp:TextBox ID="ExamineeNoBox" runat="server" />
<asp:Button ID="ConfirmMarkButton" runat="server" Text="确定标记" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:ImageButton ID="MarkButton" runat="server" AlternateText="标记" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="查看名单" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
