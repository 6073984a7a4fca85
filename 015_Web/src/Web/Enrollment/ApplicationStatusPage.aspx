<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ApplicationStatusPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:TextBox ID="ExamineeStartBox" runat="server" />
<asp:TextBox ID="ExamineeEndBox" runat="server" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="RadioInfoError" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rdoclsd" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rdoshtg" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="RadioNotSubmitted" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="RadioSubmitted" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
