<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.RecommendationStatistics" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="BachelorTotalBox" runat="server" />
笔试系数 <asp:TextBox ID="BachelorCountBox" runat="server" />
面试总分 <asp:TextBox ID="MasterTotalBox" runat="server" />
面试系数 <asp:TextBox ID="MasterCountBox" runat="server" />
折算分数 <asp:TextBox ID="RecruitTotalBox" runat="server" />
修改口语总分 <asp:TextBox ID="ResearchTotalFullBox" runat="server" />
修改口语系数 <asp:TextBox ID="ResearchCountFullBox" runat="server" />
口语总分 <asp:TextBox ID="ResearchTotalBox" runat="server" />
口语系数 <asp:TextBox ID="ResearchCountBox" runat="server" />
修改听力系数 <asp:TextBox ID="TeamCountFullBox" runat="server" />
修改备注 <asp:TextBox ID="StandardTotalBox" runat="server" />
听力系数 <asp:TextBox ID="TeamStudentBox" runat="server" />
备注 <asp:TextBox ID="StandardBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TeamTotalBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="ChoiceOneRadio" runat="server" />
<asp:RadioButton ID="ChoiceTwoRadio" runat="server" />
推免生 <asp:CheckBox ID="ExemptionCheck" runat="server" />
考试方式 <asp:DropDownList ID="ExamMethodDropDown" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:HyperLink ID="Hyperlink1" runat="server" />
<asp:HyperLink ID="Hyperlink3" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:Label ID="DetailCountLabel" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateBox" runat="server" />
</form>
</body>
</html>
