<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamScoreNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:DropDownList ID="ExamModeList" runat="server" />
<asp:TextBox ID="CandidateNoBox" runat="server" AutoPostBack="true" />
<asp:TextBox ID="CandidateCodeBox" runat="server" />
<asp:TextBox ID="TeacherCodeBox" runat="server" />
<asp:CheckBox ID="PrintAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:DropDownList ID="MajorList" runat="server" />
<asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="PrintFormulaCheck" runat="server" />
<asp:CheckBox ID="StudentOnlyCheck" runat="server" />
</form>
</body>
</html>
