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
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="bmh" HeaderText="报名号" SortExpression="bmh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="xb" HeaderText="性别" SortExpression="xb" ReadOnly="true" />
<asp:BoundColumn DataField="zjhm" HeaderText="证件号码" SortExpression="zjhm" ReadOnly="true" />
<asp:BoundColumn DataField="zz" HeaderText="政治理论" SortExpression="zz" ReadOnly="true" />
<asp:BoundColumn DataField="wy" HeaderText="外国语" SortExpression="wy" ReadOnly="true" />
<asp:BoundColumn DataField="ywk1" HeaderText="业务课一" SortExpression="ywk1" ReadOnly="true" />
<asp:BoundColumn DataField="ywk2" HeaderText="业务课二" SortExpression="ywk2" ReadOnly="true" />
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
