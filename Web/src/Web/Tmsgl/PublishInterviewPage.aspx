<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.PublishInterviewPage" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Stubs.WebControls" %>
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
<asp:BoundColumn DataField="sqbh1" ReadOnly="true" Visible="false" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="sqyx" HeaderText="申请院系" ReadOnly="true" />
<asp:BoundColumn DataField="mszy" HeaderText="面试专业" ReadOnly="true" />
<asp:BoundColumn DataField="status" HeaderText="审核状态" ReadOnly="true" />
<asp:BoundColumn DataField="mssj" HeaderText="面试时间" SortExpression="mssj" ReadOnly="true" />
<asp:BoundColumn DataField="msdz" HeaderText="面试地点" ReadOnly="true" />
<asp:BoundColumn DataField="sm" HeaderText="说明" ReadOnly="true" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="WrittenTotalScore" runat="server" />
笔试系数 <asp:TextBox ID="WrittenStudentCount" runat="server" />
面试总分 <asp:TextBox ID="InterviewTotalScore" runat="server" />
面试系数 <asp:TextBox ID="InterviewStudentCount" runat="server" />
折算分数 <asp:TextBox ID="AdmissionScore" runat="server" />
修改口语总分 <asp:TextBox ID="ExamTotalScoreFilter" runat="server" />
修改口语系数 <asp:TextBox ID="ExamStudentCount" runat="server" />
口语总分 <asp:TextBox ID="ExamScore" runat="server" />
口语系数 <asp:TextBox ID="ExamStudentNumber" runat="server" />
修改听力系数 <asp:TextBox ID="TotalStudentCount" runat="server" />
修改备注 <asp:TextBox ID="BonusScore" runat="server" />
听力系数 <asp:TextBox ID="TotalStudents" runat="server" />
备注 <asp:TextBox ID="Remark" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TotalScore" runat="server" />
<asp:RadioButton ID="FilterAllRadio" runat="server" />
<asp:RadioButton ID="FilterOtherRadio" runat="server" />
推免生 <asp:CheckBox ID="IsInterviewCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDrop" runat="server" />
<input type="image" id="Image1" runat="server" alt="发布" />
年度 <asp:DropDownList ID="YearDrop" runat="server" />
院系 <asp:DropDownList ID="CollegeDrop" runat="server" />
专业 <asp:DropDownList ID="MajorDrop" runat="server" />
考生来源 <asp:DropDownList ID="SourceDrop" runat="server"><asp:ListItem Value="2">全部</asp:ListItem><asp:ListItem Value="1">本校</asp:ListItem><asp:ListItem Value="0">外校</asp:ListItem></asp:DropDownList>
申请编号或姓名 <asp:TextBox ID="ExamNumberBox" runat="server" />
<asp:RadioButton ID="UnpublishedRadio" runat="server" AutoPostBack="true" GroupName="fbzt" Text="未发布" Checked="true" />
<asp:RadioButton ID="PublishedRadio" runat="server" AutoPostBack="true" GroupName="fbzt" Text="已发布" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:HyperLink ID="lnkExit" runat="server" />
面试时间 <asp:TextBox ID="InterviewTimeBox" runat="server" />
面试地点 <asp:TextBox ID="InterviewPlaceBox" runat="server" />
面试通知 <FTB:FreeTextBox ID="txtContext" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
</form>
</body>
</html>
