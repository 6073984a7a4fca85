<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionListPage3" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
