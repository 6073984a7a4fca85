<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreEntryPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" />
<asp:CheckBox ID="ScoreCheckBox" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" />
<asp:DropDownList ID="SubjectDropDown" runat="server" />
</form>
</body>
</html>
