<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.AdmissionTicketSearchPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="ExamModeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberTextBox" runat="server" AutoPostBack="true" />
开始考生编号 <asp:TextBox ID="StartNumberTextBox" runat="server" />
结束考生编号 <asp:TextBox ID="EndNumberTextBox" runat="server" />
打印通讯地址 <asp:CheckBox ID="PrintMailingAddressCheckBox" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
