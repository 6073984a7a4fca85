<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ArchivedCandidatePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="ksly" HeaderText="考生来源" SortExpression="ksly" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" SortExpression="lqlb" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="恢复" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="送达" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="ExamineeNumberLabel" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" />
专业 <asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
考生编号 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
档案已送达 <asp:RadioButton ID="ArchivedRadio" runat="server" GroupName="dasd" AutoPostBack="true" />
档案未送达 <asp:RadioButton ID="UnarchivedRadio" runat="server" GroupName="dasd" AutoPostBack="true" />
</form>
</body>
</html>
