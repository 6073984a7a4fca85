<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.VocationalAdmissionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:TextBox ID="ExamNumberBox" runat="server" />
<asp:TextBox ID="ExamStartNumberBox" runat="server" />
<asp:TextBox ID="ExamEndNumberBox" runat="server" />
<asp:CheckBox ID="ShowAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
<igtxt:WebDateTimeEdit ID="ExamStartDateBox" runat="server" />
<igtxt:WebDateTimeEdit ID="ExamEndDateBox" runat="server" />
<asp:RadioButton ID="ReportedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="UnreportedRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
