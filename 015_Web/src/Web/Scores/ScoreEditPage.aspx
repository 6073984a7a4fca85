<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreEditPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:TextBox ID="ExamineeIdTextBox" runat="server" />
<asp:Label ID="ExamineeNameLabel" runat="server" />
<asp:Label ID="TotalScoreLabel" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" />
</form>
</body>
</html>
