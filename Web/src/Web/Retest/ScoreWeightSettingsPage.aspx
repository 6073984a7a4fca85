<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreWeightSettingsPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnClose" runat="server" AlternateText="关闭" />
<table id="NationalExamTable" runat="server"></table>
<table id="MbaTable" runat="server"></table>
<table id="RecommendedTable" runat="server"></table>
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<input type="image" id="Image3" runat="server" alt="查询" />
统考初试满分 <asp:TextBox ID="NationalFirstExamFullScore" runat="server" />
统考专业课系数 <asp:TextBox ID="NationalMajorTestRatio" runat="server" />
统考专业课满分 <asp:TextBox ID="NationalMajorTestFullScore" runat="server" />
统考面试系数 <asp:TextBox ID="NationalInterviewRatio" runat="server" />
统考面试满分 <asp:TextBox ID="NationalInterviewFullScore" runat="server" />
统考折算分数 <asp:TextBox ID="NationalConversionValue" runat="server" />
统考初试系数 <asp:TextBox ID="NationalFirstExamRatio" runat="server" />
MBA初试系数 <asp:TextBox ID="MbaFirstExamRatio" runat="server" />
MBA初试满分 <asp:TextBox ID="MbaFirstExamFullScore" runat="server" />
MBA初试折算比例 <asp:TextBox ID="MbaFirstExamConvertRatio" runat="server" />
MBA专业课系数 <asp:TextBox ID="MbaMajorTestRatio" runat="server" />
MBA专业课满分 <asp:TextBox ID="MbaMajorTestFullScore" runat="server" />
MBA折算分数 <asp:TextBox ID="MbaConversionValue" runat="server" />
推免专业课系数 <asp:TextBox ID="RecommendedMajorTestRatio" runat="server" />
推免专业课满分 <asp:TextBox ID="RecommendedMajorTestFullScore" runat="server" />
推免面试系数 <asp:TextBox ID="RecommendedInterviewRatio" runat="server" />
推免折算分数 <asp:TextBox ID="RecommendedConversionValue" runat="server" />
MBA面试系数 <asp:TextBox ID="MbaInterviewRatio" runat="server" />
推免面试满分 <asp:TextBox ID="RecommendedInterviewFullScore" runat="server" />
MBA面试满分 <asp:TextBox ID="MbaInterviewFullScore" runat="server" />
统考初试折算比例 <asp:TextBox ID="NationalFirstExamConvertRatio" runat="server" />
</form>
</body>
</html>
