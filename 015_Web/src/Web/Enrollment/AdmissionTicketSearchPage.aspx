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
<asp:DropDownList ID="ExamModeDropDown" runat="server" />
<asp:TextBox ID="ExamNumberTextBox" runat="server" AutoPostBack="true" />
<asp:TextBox ID="StartNumberTextBox" runat="server" />
<asp:TextBox ID="EndNumberTextBox" runat="server" />
<asp:CheckBox ID="PrintMailingAddressCheckBox" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
