<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ScholarshipAwardPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" SortExpression="ksfs" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="zhcj" HeaderText="综合成绩" SortExpression="zhcj" />
<asp:BoundColumn DataField="jxjdj" HeaderText="奖学金等级" SortExpression="jxjdj" />
<asp:BoundColumn DataField="jxjzt" HeaderText="审核状态" SortExpression="jxjzt" />
<asp:BoundColumn DataField="jxjyj" HeaderText="审核意见" SortExpression="jxjyj" />
</Columns>
</asp:DataGrid>
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="BaseTotalScoreBox" runat="server" />
笔试系数 <asp:TextBox ID="BaseStudentCountBox" runat="server" />
面试总分 <asp:TextBox ID="MeanTotalScoreBox" runat="server" />
面试系数 <asp:TextBox ID="MeanStudentCountBox" runat="server" />
折算分数 <asp:TextBox ID="ScoreTotalBox" runat="server" />
修改口语总分 <asp:TextBox ID="ResearchTotalScoreBox" runat="server" />
修改口语系数 <asp:TextBox ID="ResearchStudentCountBox" runat="server" />
口语总分 <asp:TextBox ID="ResearchScoreBox" runat="server" />
口语系数 <asp:TextBox ID="ResearchCountBox" runat="server" />
修改听力系数 <asp:TextBox ID="TotalLevelStudentBox" runat="server" />
修改备注 <asp:TextBox ID="StandardTotalBox" runat="server" />
听力系数 <asp:TextBox ID="TotalLevelCountBox" runat="server" />
备注 <asp:TextBox ID="StandardBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TotalLevelScoreBox" runat="server" />
院系二 <asp:DropDownList ID="CollegeList2" runat="server" />
专业二 <asp:DropDownList ID="MajorList2" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
备选院系 <asp:DropDownList ID="CollegeListAlt" runat="server" />
备选专业 <asp:DropDownList ID="MajorListAlt" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:Label ID="ExamNumberLabel" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
奖学金意见 <asp:TextBox ID="ReviewOpinionBox" runat="server" />
<asp:Label ID="ReviewOpinionLabel" runat="server" />
选择 <asp:CheckBox ID="chksel" runat="server" />
<asp:ImageButton ID="AssignAwardButton" runat="server" AlternateText="确定" />
<asp:ImageButton ID="ApproveButton" runat="server" AlternateText="通过" />
<asp:ImageButton ID="RejectButton" runat="server" AlternateText="不通过" />
奖学金类别 <asp:DropDownList ID="AwardLevelList" runat="server" />
全选 <input type="checkbox" id="SelAll" runat="server" />
查询奖学金类别 <asp:DropDownList ID="AwardLevelFilterList" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<uc1:SearchNd ID="SearchNd2" runat="server" />
</form>
</body>
</html>
