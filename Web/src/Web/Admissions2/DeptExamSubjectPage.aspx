<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.DeptExamSubjectPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="DeptDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="WrittenTotalScoreBox" runat="server" />
笔试系数 <asp:TextBox ID="WrittenStudentCountBox" runat="server" />
面试总分 <asp:TextBox ID="OralTotalScoreBox" runat="server" />
面试系数 <asp:TextBox ID="InterviewStudentCountBox" runat="server" />
折算分数 <asp:TextBox ID="EnrollMethodBox" runat="server" />
口语总分 <asp:TextBox ID="ExamTotalScoreBox" runat="server" />
口语系数 <asp:TextBox ID="ExamStudentCountBox" runat="server" />
口语总分 <asp:TextBox ID="ExamScoreBox" runat="server" />
口语系数 <asp:TextBox ID="ExamCountBox" runat="server" />
听力系数 <asp:TextBox ID="TotalStudentCountBox" runat="server" />
备注 <asp:TextBox ID="RemarkDetailBox" runat="server" />
听力系数 <asp:TextBox ID="TotalCountBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
显示明细 <asp:CheckBox ID="ShowDetailsCheckBox" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
