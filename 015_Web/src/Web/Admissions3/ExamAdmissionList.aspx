<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ExamAdmissionList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="drpExamType" runat="server" />
考生编号 <asp:TextBox ID="txtExamNo" runat="server" AutoPostBack="true" />
开始编号 <asp:TextBox ID="txtStartNo" runat="server" />
结束编号 <asp:TextBox ID="txtEndNo" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="drpMajor" runat="server" />
院系 <asp:DropDownList ID="drpDepartment" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="drpYear" runat="server" AutoPostBack="true" />
打印报考点标签 <asp:CheckBox ID="chkIncludeOtherUnits" runat="server" />
</form>
</body>
</html>
