<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
<asp:TextBox ID="ExamNoFromBox" runat="server" />
<asp:TextBox ID="ExamNoToBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
