<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.RecommendedAdmissionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" ReadOnly="true" Visible="false" />
<asp:BoundColumn DataField="sqbh" HeaderText="申请编号" SortExpression="sqbh1" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="byyx" HeaderText="毕业院校" ReadOnly="true" SortExpression="byyx" />
<asp:BoundColumn DataField="sqyx" HeaderText="申请院系" ReadOnly="true" SortExpression="sqyx" />
<asp:BoundColumn DataField="mszy" HeaderText="面试专业" ReadOnly="true" SortExpression="mszy" />
<asp:BoundColumn DataField="mssj" HeaderText="面试时间" SortExpression="mssj" ReadOnly="true" />
<asp:BoundColumn DataField="msdz" HeaderText="面试地点" ReadOnly="true" SortExpression="msdz" />
<asp:BoundColumn DataField="status" HeaderText="审核状态" ReadOnly="true" SortExpression="status" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="BachelorFeeBox" runat="server" />
笔试系数 <asp:TextBox ID="BachelorStudentCountBox" runat="server" />
面试总分 <asp:TextBox ID="MasterFeeBox" runat="server" />
面试系数 <asp:TextBox ID="MasterStudentCountBox" runat="server" />
折算分数 <asp:TextBox ID="TotalScoreBox" runat="server" />
修改口语总分 <asp:TextBox ID="ResearchFeeBox" runat="server" />
修改口语系数 <asp:TextBox ID="ResearchStudentCountBox" runat="server" />
口语总分 <asp:TextBox ID="ResearchScoreBox" runat="server" />
口语系数 <asp:TextBox ID="ResearchStudentBox" runat="server" />
修改听力系数 <asp:TextBox ID="TotalStudentCountBox" runat="server" />
修改备注 <asp:TextBox ID="StandardScoreBox" runat="server" />
听力系数 <asp:TextBox ID="TotalStudentBox" runat="server" />
备注 <asp:TextBox ID="StandardBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TotalFeeBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstOptionRadio" runat="server" />
<asp:RadioButton ID="SecondOptionRadio" runat="server" />
推免生 <asp:CheckBox ID="InterviewCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" />
<input type="image" id="Image1" runat="server" alt="确认" />
<input type="image" id="Image4" runat="server" alt="撤消" />
年度 <asp:DropDownList ID="YearList" runat="server" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
考生来源 <asp:DropDownList ID="SourceList" runat="server"><asp:ListItem Value="2">全部</asp:ListItem><asp:ListItem Value="1">本校</asp:ListItem><asp:ListItem Value="0">外校</asp:ListItem></asp:DropDownList>
申请编号或姓名 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
<asp:RadioButton ID="rdowqr" runat="server" AutoPostBack="true" GroupName="qrzt" Text="未确认" Checked="true" />
<asp:RadioButton ID="ConfirmedRadio" runat="server" AutoPostBack="true" GroupName="qrzt" Text="已确认" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
