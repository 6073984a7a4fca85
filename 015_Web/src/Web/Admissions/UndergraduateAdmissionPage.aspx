<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.UndergraduateAdmissionPage" %>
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
<asp:TextBox ID="ExamNoBox" runat="server" />
<asp:TextBox ID="StartCodeBox" runat="server" />
<asp:TextBox ID="EndCodeBox" runat="server" />
<asp:CheckBox ID="MailAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
<igtxt:WebDateTimeEdit ID="ExamStartDate" runat="server" />
<igtxt:WebDateTimeEdit ID="ExamEndDate" runat="server" />
<asp:RadioButton ID="ConfirmedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="UnconfirmedRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
