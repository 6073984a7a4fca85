<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamScoreNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="ExamModeList" runat="server" />
考生编号 <asp:TextBox ID="CandidateNoBox" runat="server" AutoPostBack="true" />
考生代码 <asp:TextBox ID="CandidateCodeBox" runat="server" />
教师代码 <asp:TextBox ID="TeacherCodeBox" runat="server" />
打印通讯地址 <asp:CheckBox ID="PrintAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
院系 <asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
打印计算公式 <asp:CheckBox ID="PrintFormulaCheck" runat="server" />
只显示确定复试的考生 <asp:CheckBox ID="StudentOnlyCheck" runat="server" />
</form>
</body>
</html>
