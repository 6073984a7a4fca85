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
笔试总分 <asp:TextBox ID="BsTotalScoreBox" runat="server" />
笔试系数 <asp:TextBox ID="BsSubScoreBox" runat="server" />
面试总分 <asp:TextBox ID="MsTotalScoreBox" runat="server" />
面试系数 <asp:TextBox ID="MsSubScoreBox" runat="server" />
折算分数 <asp:TextBox ID="TotalScoreBox" runat="server" />
口语总分 <asp:TextBox ID="KyFullScoreBox" runat="server" />
口语系数 <asp:TextBox ID="KyStudentCountBox" runat="server" />
口语总分 <asp:TextBox ID="KyScoreBox" runat="server" />
口语系数 <asp:TextBox ID="KyCountBox" runat="server" />
听力系数 <asp:TextBox ID="TlStudentCountBox" runat="server" />
备注 <asp:TextBox ID="BzTotalBox" runat="server" />
听力系数 <asp:TextBox ID="TlCountBox" runat="server" />
备注 <asp:TextBox ID="BzBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TlScoreBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
姓名或申请编号 <asp:TextBox ID="NameOrIdBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstRadio" runat="server" />
<asp:RadioButton ID="SecondRadio" runat="server" />
推免生 <asp:CheckBox ID="IsInterviewCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:RadioButton ID="Radiobutton1" runat="server" />
<asp:RadioButton ID="Radiobutton2" runat="server" />
<asp:RadioButton ID="Radiobutton3" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
入学季节 <asp:DropDownList ID="BatchDropDown" runat="server" />
</form>
</body>
</html>
