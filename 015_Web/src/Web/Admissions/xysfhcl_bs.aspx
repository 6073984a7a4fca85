<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.UndergraduateAdmissionPage2" %>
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
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
开始编号 <asp:TextBox ID="ExamStartNumberBox" runat="server" />
结束编号 <asp:TextBox ID="ExamEndNumberBox" runat="server" />
通讯地址 <asp:CheckBox ID="ShowAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
开始日期 <igtxt:WebDateTimeEdit ID="ExamStartDateBox" runat="server" />
结束日期 <igtxt:WebDateTimeEdit ID="ExamEndDateBox" runat="server" />
已复核 <asp:RadioButton ID="ReportedRadio" runat="server" AutoPostBack="true" />
未复核 <asp:RadioButton ID="UnreportedRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
