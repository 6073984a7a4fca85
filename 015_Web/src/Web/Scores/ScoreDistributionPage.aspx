<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreDistributionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:DropDownList ID="ddlFullScore" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:DropDownList ID="ddlYear" runat="server" />
<asp:TextBox ID="rangeStart1" runat="server" />
<asp:TextBox ID="rangeEnd1" runat="server" />
<asp:TextBox ID="rangeStart2" runat="server" />
<asp:TextBox ID="rangeStart3" runat="server" />
<asp:TextBox ID="rangeStart5" runat="server" />
<asp:TextBox ID="rangeStart4" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
<asp:TextBox ID="rangeEnd2" runat="server" />
<asp:TextBox ID="rangeEnd3" runat="server" />
<asp:TextBox ID="rangeEnd4" runat="server" />
<asp:TextBox ID="rangeEnd5" runat="server" />
</form>
</body>
</html>
