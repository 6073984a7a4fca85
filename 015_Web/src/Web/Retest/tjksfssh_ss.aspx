<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestAdmissionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<asp:Label ID="lblNum" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:TextBox ID="BachelorTotalScoreBox" runat="server" />
<asp:TextBox ID="BachelorSubjectCountBox" runat="server" />
<asp:TextBox ID="MasterTotalScoreBox" runat="server" />
<asp:TextBox ID="MasterSubjectCountBox" runat="server" />
<asp:TextBox ID="ExamTotalScoreBox" runat="server" />
<asp:TextBox ID="ResearchTotalScoreBox" runat="server" />
<asp:TextBox ID="ResearchSubjectCountBox" runat="server" />
<asp:TextBox ID="ResearchScoreBox" runat="server" />
<asp:TextBox ID="ResearchSubjectBox" runat="server" />
<asp:TextBox ID="ListeningSubjectCountBox" runat="server" />
<asp:TextBox ID="StandardTotalBox" runat="server" />
<asp:TextBox ID="ListeningSubjectBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" />
<asp:TextBox ID="ListeningTotalScoreBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="ExamineeSearchBox" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="cmdExit" runat="server" />
<input type="image" id="Image1" runat="server" />
<asp:RadioButton ID="YesRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="NoRadio" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ConfirmRetestButton" runat="server" />
<asp:ImageButton ID="CancelRetestButton" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:TextBox ID="ReviewOpinionBox" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" />
<asp:CheckBox ID="chksel" runat="server" />
<asp:LinkButton ID="RetestListButton" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<input type="checkbox" id="SelAll" runat="server" />
</form>
</body>
</html>
