<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.DeptExamSubjectPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DropDownList ID="DeptDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="WrittenTotalScoreBox" runat="server" />
<asp:TextBox ID="WrittenStudentCountBox" runat="server" />
<asp:TextBox ID="OralTotalScoreBox" runat="server" />
<asp:TextBox ID="InterviewStudentCountBox" runat="server" />
<asp:TextBox ID="EnrollMethodBox" runat="server" />
<asp:TextBox ID="ExamTotalScoreBox" runat="server" />
<asp:TextBox ID="ExamStudentCountBox" runat="server" />
<asp:TextBox ID="ExamScoreBox" runat="server" />
<asp:TextBox ID="ExamCountBox" runat="server" />
<asp:TextBox ID="TotalStudentCountBox" runat="server" />
<asp:TextBox ID="RemarkDetailBox" runat="server" />
<asp:TextBox ID="TotalCountBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="ShowDetailsCheckBox" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
