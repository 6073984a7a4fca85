<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.SubjectScoreSummaryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
满分值 <asp:DropDownList ID="FullScoreDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
第1分数段起 <asp:TextBox ID="Band1From" runat="server" />
第1分数段止 <asp:TextBox ID="Band1To" runat="server" />
第2分数段起 <asp:TextBox ID="Band2From" runat="server" />
第3分数段起 <asp:TextBox ID="Band3From" runat="server" />
第5分数段起 <asp:TextBox ID="Band5From" runat="server" />
第4分数段起 <asp:TextBox ID="Band4From" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
第2分数段止 <asp:TextBox ID="Band2To" runat="server" />
第3分数段止 <asp:TextBox ID="Band3To" runat="server" />
第4分数段止 <asp:TextBox ID="Band4To" runat="server" />
第5分数段止 <asp:TextBox ID="Band5To" runat="server" />
</form>
</body>
</html>
