<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRecordsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="RecordSummaryLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="ExamNumberLabel" runat="server" />
考试方式 <asp:DropDownList ID="ExamMethodList" runat="server" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
院系 <asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
考生编号 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
已送达 <asp:RadioButton ID="DeliveredRadio" runat="server" AutoPostBack="true" />
未送达 <asp:RadioButton ID="UndeliveredRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
