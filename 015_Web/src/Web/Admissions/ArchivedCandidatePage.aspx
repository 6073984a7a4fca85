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
<asp:DropDownList ID="ExamTypeList" runat="server" />
<asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<asp:TextBox ID="ExamineeNumberBox" runat="server" />
<asp:RadioButton ID="ArchivedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="UnarchivedRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
