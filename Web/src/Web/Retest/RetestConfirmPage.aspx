<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestConfirmPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamineeNoTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
已确认 <asp:RadioButton ID="ConfirmedRadio" runat="server" AutoPostBack="true" />
未确认 <asp:RadioButton ID="rdowqr" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
只显示已录取 <asp:CheckBox ID="AdmittedOnlyCheckBox" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
