<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
开始编号 <asp:TextBox ID="ExamNoFromBox" runat="server" />
结束编号 <asp:TextBox ID="ExamNoToBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
