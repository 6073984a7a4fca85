<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreEditPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="ExamineeNoLabel" runat="server" />
<asp:Label ID="ExamineeNameLabel" runat="server" />
<asp:TextBox ID="WrittenScoreBox" runat="server" />
<asp:TextBox ID="InterviewScoreBox" runat="server" />
<asp:Label ID="SecondScoreLabel" runat="server" />
<asp:TextBox ID="Subject1ScoreBox" runat="server" />
<asp:TextBox ID="PrelimScoreBox" runat="server" />
<asp:Button ID="btnSave1" runat="server" Text="保存" />
<asp:Button ID="btnclose1" runat="server" Text="关闭" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnclose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="Subject1NameBox" runat="server" />
<asp:TextBox ID="Subject2NameBox" runat="server" />
<table><tr id="SubjectRowSecondary" runat="server"></tr></table>
<table><tr id="SubjectRow" runat="server"></tr></table>
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="OralScoreBox" runat="server" />
<asp:TextBox ID="ListeningScoreBox" runat="server" />
<asp:TextBox ID="Subject2ScoreBox" runat="server" />
</form>
</body>
</html>
