<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.JuniorCollegeAdmissionPage" %>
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
考生编号 <asp:TextBox ID="ExamNoBox" runat="server" />
开始编号 <asp:TextBox ID="StartCodeBox" runat="server" />
结束编号 <asp:TextBox ID="EndCodeBox" runat="server" />
通讯地址 <asp:CheckBox ID="MailAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
开始日期 <igtxt:WebDateTimeEdit ID="ExamStartDate" runat="server" />
结束日期 <igtxt:WebDateTimeEdit ID="ExamEndDate" runat="server" />
已复核 <asp:RadioButton ID="ConfirmedRadio" runat="server" AutoPostBack="true" />
未复核 <asp:RadioButton ID="UnconfirmedRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
