<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.SpecialistScoreQueryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号 <asp:TextBox ID="examNumberBox" runat="server" />
考试科目 <asp:DropDownList ID="subjectDropDown" runat="server" />
<asp:Label ID="maxScoreLabel" runat="server" />
<asp:Label ID="minScoreLabel" runat="server" />
<asp:Label ID="averageScoreLabel" runat="server" />
年度 <asp:DropDownList ID="yearDropDown" runat="server" />
</form>
</body>
</html>
