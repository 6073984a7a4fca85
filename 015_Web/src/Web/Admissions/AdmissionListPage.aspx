<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:DropDownList ID="YearDropDown" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
<asp:TextBox ID="ExamNumberBox" runat="server" />
<asp:TextBox ID="StartExamNumberBox" runat="server" />
<asp:TextBox ID="EndExamNumberBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
