<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestStandardPage" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<input type="image" id="Image2" runat="server" />
<asp:TextBox ID="SupplementTotalTextBox" runat="server" />
<asp:TextBox ID="SupplementRatioTextBox" runat="server" />
<asp:TextBox ID="InterviewTotalTextBox" runat="server" />
<asp:TextBox ID="InterviewRatioTextBox" runat="server" />
<asp:TextBox ID="GrandScoreTextBox" runat="server" />
<asp:TextBox ID="AvailableTotalTextBox" runat="server" />
<asp:TextBox ID="AvailableRatioTextBox" runat="server" />
<asp:TextBox ID="AvailableScoreTextBox" runat="server" />
<asp:TextBox ID="AvailableCoefTextBox" runat="server" />
<asp:TextBox ID="AdmitRatioTextBox" runat="server" />
<asp:TextBox ID="WrittenTotalTextBox" runat="server" />
<asp:TextBox ID="AdmitCoefTextBox" runat="server" />
<asp:TextBox ID="RemarkTextBox" runat="server" />
<asp:Button ID="btnGx" runat="server" />
<asp:TextBox ID="AdmitTotalTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DropDownList ID="LineCategoryList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ExamModeList" runat="server" AutoPostBack="true" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:ImageButton ID="btnSave" runat="server" />
<input type="image" id="Image4" runat="server" />
<asp:Label ID="DeductUnitLabel" runat="server" />
<asp:TextBox ID="DeductScoreTextBox" runat="server" />
<asp:Label ID="DeductLabel" runat="server" />
<asp:Label ID="TotalScoreLabel" runat="server" />
<asp:TextBox ID="TotalScoreTextBox" runat="server" />
<asp:Label ID="EnableLabel" runat="server" />
<asp:CheckBox ID="chksel" runat="server" AutoPostBack="true" />
<asp:Button ID="Button1" runat="server" />
<uc1:SearchNd ID="SearchNd1" runat="server" />
</form>
</body>
</html>
