<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreAbsenceListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
报名点 <asp:DropDownList ID="drpbmd" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
