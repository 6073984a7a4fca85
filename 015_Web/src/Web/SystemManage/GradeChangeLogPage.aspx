<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.GradeChangeLogPage" %>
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
成绩类别 <asp:DropDownList ID="GradeTypeDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
