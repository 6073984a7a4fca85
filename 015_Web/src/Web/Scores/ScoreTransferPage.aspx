<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreTransferPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
考试科目 <asp:DropDownList ID="SubjectDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="转入" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="校验" />
</form>
</body>
</html>
