<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ScholarshipAwardPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="zhcj" HeaderText="综合成绩" />
<asp:BoundColumn DataField="jxjdj" HeaderText="奖学金等级" />
<asp:BoundColumn DataField="jxjzt" HeaderText="审核状态" />
<asp:BoundColumn DataField="jxjyj" HeaderText="审核意见" />
</Columns>
</asp:DataGrid>
<asp:Label ID="lblNum" runat="server" />
<asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="BaseTotalScoreBox" runat="server" />
<asp:TextBox ID="BaseStudentCountBox" runat="server" />
<asp:TextBox ID="MeanTotalScoreBox" runat="server" />
<asp:TextBox ID="MeanStudentCountBox" runat="server" />
<asp:TextBox ID="ScoreTotalBox" runat="server" />
<asp:TextBox ID="ResearchTotalScoreBox" runat="server" />
<asp:TextBox ID="ResearchStudentCountBox" runat="server" />
<asp:TextBox ID="ResearchScoreBox" runat="server" />
<asp:TextBox ID="ResearchCountBox" runat="server" />
<asp:TextBox ID="TotalLevelStudentBox" runat="server" />
<asp:TextBox ID="StandardTotalBox" runat="server" />
<asp:TextBox ID="TotalLevelCountBox" runat="server" />
<asp:TextBox ID="StandardBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TotalLevelScoreBox" runat="server" />
<asp:DropDownList ID="CollegeList2" runat="server" />
<asp:DropDownList ID="MajorList2" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
<asp:DropDownList ID="CollegeListAlt" runat="server" />
<asp:DropDownList ID="MajorListAlt" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:Label ID="ExamNumberLabel" runat="server" />
<asp:TextBox ID="ExamNumberBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ExamTypeList" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:TextBox ID="ReviewOpinionBox" runat="server" />
<asp:Label ID="ReviewOpinionLabel" runat="server" />
<asp:CheckBox ID="chksel" runat="server" />
<asp:ImageButton ID="AssignAwardButton" runat="server" AlternateText="确定" />
<asp:ImageButton ID="ApproveButton" runat="server" AlternateText="通过" />
<asp:ImageButton ID="RejectButton" runat="server" AlternateText="不通过" />
<asp:DropDownList ID="AwardLevelList" runat="server" />
<input type="checkbox" id="SelAll" runat="server" />
<asp:DropDownList ID="AwardLevelFilterList" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<uc1:SearchNd ID="SearchNd2" runat="server" />
</form>
</body>
</html>
