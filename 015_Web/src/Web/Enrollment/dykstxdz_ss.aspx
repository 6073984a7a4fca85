<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.AdmissionSearchPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
开始考生编号 <asp:TextBox ID="StartExamNoBox" runat="server" />
结束考生编号 <asp:TextBox ID="EndExamNoBox" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
全部 <asp:RadioButton ID="AllRadio" runat="server" />
上线 <asp:RadioButton ID="ReportedRadio" runat="server" />
复试 <asp:RadioButton ID="RetestRadio" runat="server" />
录取 <asp:RadioButton ID="AdmittedRadio" runat="server" />
</form>
</body>
</html>
