<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ArchivedCandidatePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="ExamineeNumberLabel" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" />
专业 <asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
考生编号 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
档案已送达 <asp:RadioButton ID="ArchivedRadio" runat="server" AutoPostBack="true" />
档案未送达 <asp:RadioButton ID="UnarchivedRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
