<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreEditPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="ExamineeNoLabel" runat="server" />
<asp:Label ID="ExamineeNameLabel" runat="server" />
笔试成绩 <asp:TextBox ID="WrittenScoreBox" runat="server" />
面试成绩 <asp:TextBox ID="InterviewScoreBox" runat="server" />
<asp:Label ID="SecondScoreLabel" runat="server" />
业务课一成绩 <asp:TextBox ID="Subject1ScoreBox" runat="server" />
初试成绩 <asp:TextBox ID="PrelimScoreBox" runat="server" />
<asp:Button ID="btnSave1" runat="server" Text="保存" />
<asp:Button ID="btnclose1" runat="server" Text="关闭" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnclose" runat="server" AlternateText="关闭" />
业务课一名称 <asp:TextBox ID="Subject1NameBox" runat="server" />
业务课二名称 <asp:TextBox ID="Subject2NameBox" runat="server" />
<table><tr id="SubjectRowSecondary" runat="server"></tr></table>
<table><tr id="SubjectRow" runat="server"></tr></table>
总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
口语成绩 <asp:TextBox ID="OralScoreBox" runat="server" />
听力成绩 <asp:TextBox ID="ListeningScoreBox" runat="server" />
业务课二成绩 <asp:TextBox ID="Subject2ScoreBox" runat="server" />
</form>
</body>
</html>
