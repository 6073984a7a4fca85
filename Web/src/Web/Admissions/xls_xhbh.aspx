<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.StudentNumberExportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<input type="image" id="Image1" runat="server" alt="编排学号" />
<asp:LinkButton ID="ExportDataLinkButton" runat="server" Text="导出数据" />
<asp:LinkButton ID="Linkbutton1" runat="server" Text="导出照片" />
照片命名方式 <asp:DropDownList ID="ZpDropDown" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
