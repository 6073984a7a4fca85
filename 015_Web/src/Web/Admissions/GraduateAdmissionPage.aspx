<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.GraduateAdmissionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="BsTotalScoreBox" runat="server" />
<asp:TextBox ID="BsSubScoreBox" runat="server" />
<asp:TextBox ID="MsTotalScoreBox" runat="server" />
<asp:TextBox ID="MsSubScoreBox" runat="server" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="KyFullScoreBox" runat="server" />
<asp:TextBox ID="KyStudentCountBox" runat="server" />
<asp:TextBox ID="KyScoreBox" runat="server" />
<asp:TextBox ID="KyCountBox" runat="server" />
<asp:TextBox ID="TlStudentCountBox" runat="server" />
<asp:TextBox ID="BzTotalBox" runat="server" />
<asp:TextBox ID="TlCountBox" runat="server" />
<asp:TextBox ID="BzBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TlScoreBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:TextBox ID="NameOrIdBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstRadio" runat="server" />
<asp:RadioButton ID="SecondRadio" runat="server" />
<asp:CheckBox ID="IsInterviewCheckBox" runat="server" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:RadioButton ID="Radiobutton1" runat="server" />
<asp:RadioButton ID="Radiobutton2" runat="server" />
<asp:RadioButton ID="Radiobutton3" runat="server" />
<igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
<asp:DropDownList ID="BatchDropDown" runat="server" />
</form>
</body>
</html>
