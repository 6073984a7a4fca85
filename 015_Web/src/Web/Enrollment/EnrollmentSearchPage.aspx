<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.EnrollmentSearchPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<webdiyer:AspNetPager ID="pager" runat="server" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
院系 <asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
姓名或报名号 <asp:TextBox ID="EnrolleeSearchBox" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true" DataKeyField="bmh">
<Columns>
<asp:BoundColumn DataField="bmh" HeaderText="报名号" SortExpression="bmh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="mz" HeaderText="民族" SortExpression="mz" />
<asp:BoundColumn DataField="xb" HeaderText="性别" SortExpression="xb" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" SortExpression="ksfs" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
