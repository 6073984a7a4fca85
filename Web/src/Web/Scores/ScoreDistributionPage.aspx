<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreDistributionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
满分值 <asp:DropDownList ID="ddlFullScore" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
年度 <asp:DropDownList ID="ddlYear" runat="server" />
第1分数段起 <asp:TextBox ID="rangeStart1" runat="server" />
第1分数段止 <asp:TextBox ID="rangeEnd1" runat="server" />
第2分数段起 <asp:TextBox ID="rangeStart2" runat="server" />
第3分数段起 <asp:TextBox ID="rangeStart3" runat="server" />
第5分数段起 <asp:TextBox ID="rangeStart5" runat="server" />
第4分数段起 <asp:TextBox ID="rangeStart4" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
第2分数段止 <asp:TextBox ID="rangeEnd2" runat="server" />
第3分数段止 <asp:TextBox ID="rangeEnd3" runat="server" />
第4分数段止 <asp:TextBox ID="rangeEnd4" runat="server" />
第5分数段止 <asp:TextBox ID="rangeEnd5" runat="server" />
</form>
</body>
</html>
