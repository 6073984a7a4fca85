<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.CollegeCandidatePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
院系 <asp:DropDownList ID="CollegeList" runat="server" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
考生编号或姓名 <asp:TextBox ID="CandidateIdBox" runat="server" />
</form>
</body>
</html>
