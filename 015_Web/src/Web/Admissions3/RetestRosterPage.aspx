<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.RetestRosterPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="BsTotalBox" runat="server" />
<asp:TextBox ID="BsCountBox" runat="server" />
<asp:TextBox ID="MsTotalBox" runat="server" />
<asp:TextBox ID="MsCountBox" runat="server" />
<asp:TextBox ID="AdmissionMethodBox" runat="server" />
<asp:TextBox ID="KyTotalBox" runat="server" />
<asp:TextBox ID="KyCountBox" runat="server" />
<asp:TextBox ID="KyScoreBox" runat="server" />
<asp:TextBox ID="KyStudentBox" runat="server" />
<asp:TextBox ID="TlCountBox" runat="server" />
<asp:TextBox ID="BzTotalBox" runat="server" />
<asp:TextBox ID="TlStudentBox" runat="server" />
<asp:TextBox ID="BzBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TlTotalBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="SortByScoreRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="ShowSpecialRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="ResearchFilterRadio" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="ConfirmCheckBox" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:DropDownList ID="ExamMethodDropDown" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="ShowAllRadio" runat="server" AutoPostBack="true" />
<asp:TextBox ID="ExamineeIdBox" runat="server" />
</form>
</body>
</html>
