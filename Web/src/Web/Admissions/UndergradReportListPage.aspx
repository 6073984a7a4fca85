<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.UndergradReportListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
