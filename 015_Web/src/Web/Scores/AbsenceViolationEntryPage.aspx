<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.AbsenceViolationEntryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:RadioButton ID="RadioAbsence" runat="server" />
<asp:RadioButton ID="RadioViolation" runat="server" />
<asp:CheckBox ID="CheckAllSubjects" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="CheckForeignLanguage1" runat="server" />
<asp:CheckBox ID="CheckForeignLanguage2" runat="server" />
<asp:TextBox ID="TxtExamineeNo" runat="server" />
<asp:Button ID="BtnConfirmMark" runat="server" />
<asp:DropDownList ID="DropCollege" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="DropMajor" runat="server" />
<asp:ImageButton ID="BtnMark" runat="server" />
<asp:CheckBox ID="CheckPoliticsSubject" runat="server" />
<asp:RadioButton ID="RadioAll" runat="server" />
<asp:RadioButton ID="RadioWithRecords" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" />
</form>
</body>
</html>
