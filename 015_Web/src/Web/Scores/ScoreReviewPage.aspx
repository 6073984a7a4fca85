<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:Label ID="ListCountLabel" runat="server" />
<asp:Button ID="SearchButton" runat="server" Text="查询" />
<asp:Button ID="TransferButton" runat="server" Text="转入" />
<webdiyer:AspNetPager ID="pager" runat="server" />
已录入 <asp:RadioButton ID="ScoreYesRadio" runat="server" />
未录入 <asp:RadioButton ID="ScoreNoRadio" runat="server" />
考试科目 <asp:DropDownList ID="SubjectDropDown" runat="server" />
</form>
</body>
</html>
