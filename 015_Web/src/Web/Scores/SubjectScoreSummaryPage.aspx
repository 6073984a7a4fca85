<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.SubjectScoreSummaryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:DropDownList ID="FullScoreDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:TextBox ID="Band1From" runat="server" />
<asp:TextBox ID="Band1To" runat="server" />
<asp:TextBox ID="Band2From" runat="server" />
<asp:TextBox ID="Band3From" runat="server" />
<asp:TextBox ID="Band5From" runat="server" />
<asp:TextBox ID="Band4From" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
<asp:TextBox ID="Band2To" runat="server" />
<asp:TextBox ID="Band3To" runat="server" />
<asp:TextBox ID="Band4To" runat="server" />
<asp:TextBox ID="Band5To" runat="server" />
</form>
</body>
</html>
