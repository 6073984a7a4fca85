<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreWeightSettingsPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnClose" runat="server" AlternateText="关闭" />
<table id="NationalExamTable" runat="server"></table>
<table id="MbaTable" runat="server"></table>
<table id="RecommendedTable" runat="server"></table>
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:TextBox ID="NationalFirstExamFullScore" runat="server" />
<asp:TextBox ID="NationalMajorTestRatio" runat="server" />
<asp:TextBox ID="NationalMajorTestFullScore" runat="server" />
<asp:TextBox ID="NationalInterviewRatio" runat="server" />
<asp:TextBox ID="NationalInterviewFullScore" runat="server" />
<asp:TextBox ID="NationalConversionValue" runat="server" />
<asp:TextBox ID="NationalFirstExamRatio" runat="server" />
<asp:TextBox ID="MbaFirstExamRatio" runat="server" />
<asp:TextBox ID="MbaFirstExamFullScore" runat="server" />
<asp:TextBox ID="MbaFirstExamConvertRatio" runat="server" />
<asp:TextBox ID="MbaMajorTestRatio" runat="server" />
<asp:TextBox ID="MbaMajorTestFullScore" runat="server" />
<asp:TextBox ID="MbaConversionValue" runat="server" />
<asp:TextBox ID="RecommendedMajorTestRatio" runat="server" />
<asp:TextBox ID="RecommendedMajorTestFullScore" runat="server" />
<asp:TextBox ID="RecommendedInterviewRatio" runat="server" />
<asp:TextBox ID="RecommendedConversionValue" runat="server" />
<asp:TextBox ID="MbaInterviewRatio" runat="server" />
<asp:TextBox ID="RecommendedInterviewFullScore" runat="server" />
<asp:TextBox ID="MbaInterviewFullScore" runat="server" />
<asp:TextBox ID="NationalFirstExamConvertRatio" runat="server" />
</form>
</body>
</html>
