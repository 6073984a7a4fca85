<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.AbsenceViolationEntryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<PagerStyle Visible="false" />
<Columns>
<asp:BoundColumn DataField="ksbh" Visible="false" />
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwgymc" runat="server" CommandName="Sort" CommandArgument="wgymc" Text="外国语" /></HeaderTemplate><ItemTemplate><%# Eval("wgymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwgy" runat="server" CommandName="Sort" CommandArgument="wgy" Text="外国语成绩" /></HeaderTemplate><ItemTemplate><%# Eval("wgy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1mc" runat="server" CommandName="Sort" CommandArgument="ywk1mc" Text="业务课一" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1mc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1" runat="server" CommandName="Sort" CommandArgument="ywk1" Text="业务课一成绩" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2mc" runat="server" CommandName="Sort" CommandArgument="ywk2mc" Text="业务课二" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2mc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2" runat="server" CommandName="Sort" CommandArgument="ywk2" Text="业务课二成绩" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
缺考 <asp:RadioButton ID="RadioAbsence" runat="server" />
违纪 <asp:RadioButton ID="RadioViolation" runat="server" />
全部科目 <asp:CheckBox ID="CheckAllSubjects" runat="server" AutoPostBack="true" />
业务课一 <asp:CheckBox ID="CheckForeignLanguage1" runat="server" />
业务课二 <asp:CheckBox ID="CheckForeignLanguage2" runat="server" />
考生编号 <asp:TextBox ID="TxtExamineeNo" runat="server" />
<asp:Button ID="BtnConfirmMark" runat="server" Text="确定标记" />
院系 <asp:DropDownList ID="DropCollege" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="DropMajor" runat="server" />
<asp:ImageButton ID="BtnMark" runat="server" AlternateText="标记" />
外国语 <asp:CheckBox ID="CheckPoliticsSubject" runat="server" />
全部 <asp:RadioButton ID="RadioAll" runat="server" />
有缺考违纪记录 <asp:RadioButton ID="RadioWithRecords" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
