<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRosterPage3" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchYxZy.ascx" TagName="SearchYxZy" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<input type="image" id="Image1" runat="server" alt="查询" />
考生编号或姓名 <asp:TextBox ID="ExamNoOrNameTextBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<uc1:SearchYxZy ID="SearchYxZy1" runat="server" />
</form>
</body>
</html>
