<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.EnrollmentSearchPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<webdiyer:AspNetPager ID="pager" runat="server" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
院系 <asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
姓名或报名号 <asp:TextBox ID="EnrolleeSearchBox" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
</form>
</body>
</html>
