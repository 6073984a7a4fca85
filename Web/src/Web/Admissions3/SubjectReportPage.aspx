<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.SubjectReportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
