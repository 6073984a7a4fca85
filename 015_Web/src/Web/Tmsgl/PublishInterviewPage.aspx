<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.PublishInterviewPage" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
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
<asp:TextBox ID="WrittenTotalScore" runat="server" />
<asp:TextBox ID="WrittenStudentCount" runat="server" />
<asp:TextBox ID="InterviewTotalScore" runat="server" />
<asp:TextBox ID="InterviewStudentCount" runat="server" />
<asp:TextBox ID="AdmissionScore" runat="server" />
<asp:TextBox ID="ExamTotalScoreFilter" runat="server" />
<asp:TextBox ID="ExamStudentCount" runat="server" />
<asp:TextBox ID="ExamScore" runat="server" />
<asp:TextBox ID="ExamStudentNumber" runat="server" />
<asp:TextBox ID="TotalStudentCount" runat="server" />
<asp:TextBox ID="BonusScore" runat="server" />
<asp:TextBox ID="TotalStudents" runat="server" />
<asp:TextBox ID="Remark" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TotalScore" runat="server" />
<asp:RadioButton ID="FilterAllRadio" runat="server" />
<asp:RadioButton ID="FilterOtherRadio" runat="server" />
<asp:CheckBox ID="IsInterviewCheckBox" runat="server" />
<asp:DropDownList ID="ExamTypeDrop" runat="server" />
<input type="image" id="Image1" runat="server" alt="发布" />
<asp:DropDownList ID="YearDrop" runat="server" />
<asp:DropDownList ID="CollegeDrop" runat="server" />
<asp:DropDownList ID="MajorDrop" runat="server" />
<asp:DropDownList ID="SourceDrop" runat="server"><asp:ListItem Value="2">全部</asp:ListItem><asp:ListItem Value="1">本校</asp:ListItem><asp:ListItem Value="0">外校</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="ExamNumberBox" runat="server" />
<asp:RadioButton ID="UnpublishedRadio" runat="server" AutoPostBack="true" GroupName="fbzt" Text="未发布" Checked="true" />
<asp:RadioButton ID="PublishedRadio" runat="server" AutoPostBack="true" GroupName="fbzt" Text="已发布" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="InterviewTimeBox" runat="server" />
<asp:TextBox ID="InterviewPlaceBox" runat="server" />
<FTB:FreeTextBox ID="txtContext" runat="server" />
<igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
</form>
</body>
</html>
