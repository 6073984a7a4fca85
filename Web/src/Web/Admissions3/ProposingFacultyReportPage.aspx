<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ProposingFacultyReportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
院系 <asp:DropDownList ID="FacultyDropDown" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
