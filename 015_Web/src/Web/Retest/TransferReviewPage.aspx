<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.TransferReviewPage" %>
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
<asp:TextBox ID="WrittenScoreBox" runat="server" />
<asp:TextBox ID="WrittenWeightBox" runat="server" />
<asp:TextBox ID="InterviewScoreBox" runat="server" />
<asp:TextBox ID="InterviewWeightBox" runat="server" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="QualifyingScoreBox" runat="server" />
<asp:TextBox ID="QualifyingWeightBox" runat="server" />
<asp:TextBox ID="ComprehensiveScoreBox" runat="server" />
<asp:TextBox ID="ComprehensiveWeightBox" runat="server" />
<asp:TextBox ID="ReviewWeightBox" runat="server" />
<asp:TextBox ID="ExtraScoreBox" runat="server" />
<asp:TextBox ID="ReviewCoefficientBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" />
<asp:TextBox ID="ReviewScoreBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="ExamineeNumberBox" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="cmdExit" runat="server" />
<input type="image" id="Image1" runat="server" />
<input type="checkbox" id="SelAll" runat="server" />
<asp:ImageButton ID="ConfirmPassButton" runat="server" />
<asp:ImageButton ID="ConfirmCancelButton" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:CheckBox ID="RowSelectCheck" runat="server" />
<asp:TextBox ID="CollegeOpinionBox" runat="server" />
<asp:RadioButton ID="UnreviewedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="VoidedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="ReviewedRadio" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
