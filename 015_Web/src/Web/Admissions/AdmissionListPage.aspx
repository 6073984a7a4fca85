<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
开始编号 <asp:TextBox ID="StartExamNumberBox" runat="server" />
结束编号 <asp:TextBox ID="EndExamNumberBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
