<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ExamAdmissionList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:DropDownList ID="drpExamType" runat="server" />
<asp:TextBox ID="txtExamNo" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtStartNo" runat="server" />
<asp:TextBox ID="txtEndNo" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:DropDownList ID="drpMajor" runat="server" />
<asp:DropDownList ID="drpDepartment" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpYear" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="chkIncludeOtherUnits" runat="server" />
</form>
</body>
</html>
