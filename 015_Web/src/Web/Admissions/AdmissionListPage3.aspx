<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionListPage3" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:TextBox ID="ExamNumberTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
