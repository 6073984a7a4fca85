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
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="xb" HeaderText="性别" SortExpression="xb" ReadOnly="true" />
<asp:BoundColumn DataField="wgymc" HeaderText="外国语" SortExpression="wgymc" ReadOnly="true" />
<asp:BoundColumn DataField="wgy" HeaderText="外国语成绩" SortExpression="wgy" ReadOnly="true" />
<asp:BoundColumn DataField="ywk1mc" HeaderText="业务课一" SortExpression="ywk1mc" ReadOnly="true" />
<asp:BoundColumn DataField="ywk1" HeaderText="业务课一成绩" SortExpression="ywk1" ReadOnly="true" />
<asp:BoundColumn DataField="ywk2mc" HeaderText="业务课二" SortExpression="ywk2mc" ReadOnly="true" />
<asp:BoundColumn DataField="ywk2" HeaderText="业务课二成绩" SortExpression="ywk2" ReadOnly="true" />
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
