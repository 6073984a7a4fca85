<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ApplicationStatusPage" %>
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
开始考生编号 <asp:TextBox ID="ExamineeStartBox" runat="server" />
结束考生编号 <asp:TextBox ID="ExamineeEndBox" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
信息有误 <asp:RadioButton ID="RadioInfoError" runat="server" AutoPostBack="true" />
材料收到 <asp:RadioButton ID="rdoclsd" runat="server" AutoPostBack="true" />
审核通过 <asp:RadioButton ID="rdoshtg" runat="server" AutoPostBack="true" />
未提交 <asp:RadioButton ID="RadioNotSubmitted" runat="server" AutoPostBack="true" />
已提交 <asp:RadioButton ID="RadioSubmitted" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
