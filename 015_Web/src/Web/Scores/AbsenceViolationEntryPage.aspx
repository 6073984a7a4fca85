<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.AbsenceViolationEntryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
缺考 <asp:RadioButton ID="RadioAbsence" runat="server" />
违纪 <asp:RadioButton ID="RadioViolation" runat="server" />
全部科目 <asp:CheckBox ID="CheckAllSubjects" runat="server" AutoPostBack="true" />
业务课一 <asp:CheckBox ID="CheckForeignLanguage1" runat="server" />
业务课二 <asp:CheckBox ID="CheckForeignLanguage2" runat="server" />
考生编号 <asp:TextBox ID="TxtExamineeNo" runat="server" />
<asp:Button ID="BtnConfirmMark" runat="server" Text="确定标记" />
院系 <asp:DropDownList ID="DropCollege" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="DropMajor" runat="server" />
<asp:ImageButton ID="BtnMark" runat="server" AlternateText="标记" />
外国语 <asp:CheckBox ID="CheckPoliticsSubject" runat="server" />
全部 <asp:RadioButton ID="RadioAll" runat="server" />
有缺考违纪记录 <asp:RadioButton ID="RadioWithRecords" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
