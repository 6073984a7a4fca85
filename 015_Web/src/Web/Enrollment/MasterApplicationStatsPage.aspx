<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.MasterApplicationStatsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" />
</form>
</body>
</html>
