<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ApplicationReviewPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<input type="image" id="Image2" runat="server" />
<asp:TextBox ID="RecommendTotalScoreBox" runat="server" />
<asp:TextBox ID="RecommendCoefficientBox" runat="server" />
<asp:TextBox ID="InterviewTotalScoreBox" runat="server" />
<asp:TextBox ID="InterviewCoefficientBox" runat="server" />
<asp:TextBox ID="AdmissionScoreBox" runat="server" />
<asp:TextBox ID="ResearchTotalScoreBox" runat="server" />
<asp:TextBox ID="ResearchCoefficientBox" runat="server" />
<asp:TextBox ID="ResearchScoreBox" runat="server" />
<asp:TextBox ID="ResearchRatioBox" runat="server" />
<asp:TextBox ID="ComprehensiveCoefficientBox" runat="server" />
<asp:TextBox ID="StandardTotalBox" runat="server" />
<asp:TextBox ID="ComprehensiveRatioBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" />
<asp:TextBox ID="ComprehensiveTotalScoreBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" />
<asp:RadioButton ID="FirstChoiceRadio" runat="server" />
<asp:RadioButton ID="SecondChoiceRadio" runat="server" />
<asp:CheckBox ID="InterviewedCheckBox" runat="server" />
<asp:DropDownList ID="ExamMethodDropDown" runat="server" />
<asp:RadioButton ID="rdows" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rdoys" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" />
<asp:TextBox ID="ExamineeNumberBox" runat="server" />
<input type="image" id="Image4" runat="server" />
<input type="image" id="Image5" runat="server" />
<input type="image" id="Image6" runat="server" />
<input type="image" id="Image7" runat="server" />
<asp:DropDownList ID="ApplyStatusDropDown" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" />
<input type="image" id="Image8" runat="server" />
<asp:DropDownList ID="ClassCategoryDropDown" runat="server" />
<asp:DropDownList ID="ExamSourceDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" />
<input type="file" id="upFile" runat="server" />
<igtxt:WebDateTimeEdit ID="BirthDateBox" runat="server" />
</form>
</body>
</html>
