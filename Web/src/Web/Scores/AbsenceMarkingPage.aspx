<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.AbsenceMarkingPage" %>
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
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" Visible="false" />
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzjhm" runat="server" CommandName="Sort" CommandArgument="zjhm" Text="证件号码" /></HeaderTemplate><ItemTemplate><%# Eval("zjhm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortkmcj" runat="server" CommandName="Sort" CommandArgument="kmcj" Text="科目成绩" /></HeaderTemplate><ItemTemplate><%# Eval("kmcj") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
考生编号 <asp:TextBox ID="ExamNoBox" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="查看名单" />
考试科目 <asp:DropDownList ID="SubjectDropDown" runat="server" AutoPostBack="true" />
<asp:Button ID="CancelAbsenceButton" runat="server" Text="取消缺考" />
<asp:Button ID="MarkAbsenceButton" runat="server" Text="标记缺考" />
<asp:Button ID="MarkViolationButton" runat="server" Text="标记违纪" />
<asp:Button ID="CancelViolationButton" runat="server" Text="取消违纪" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
