<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.RecommendationStatistics" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="BachelorTotalBox" runat="server" />
<asp:TextBox ID="BachelorCountBox" runat="server" />
<asp:TextBox ID="MasterTotalBox" runat="server" />
<asp:TextBox ID="MasterCountBox" runat="server" />
<asp:TextBox ID="RecruitTotalBox" runat="server" />
<asp:TextBox ID="ResearchTotalFullBox" runat="server" />
<asp:TextBox ID="ResearchCountFullBox" runat="server" />
<asp:TextBox ID="ResearchTotalBox" runat="server" />
<asp:TextBox ID="ResearchCountBox" runat="server" />
<asp:TextBox ID="TeamCountFullBox" runat="server" />
<asp:TextBox ID="StandardTotalBox" runat="server" />
<asp:TextBox ID="TeamStudentBox" runat="server" />
<asp:TextBox ID="StandardBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TeamTotalBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="ChoiceOneRadio" runat="server" />
<asp:RadioButton ID="ChoiceTwoRadio" runat="server" />
<asp:CheckBox ID="ExemptionCheck" runat="server" />
<asp:DropDownList ID="ExamMethodDropDown" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:HyperLink ID="Hyperlink1" runat="server" />
<asp:HyperLink ID="Hyperlink3" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:Label ID="DetailCountLabel" runat="server" />
<igtxt:WebDateTimeEdit ID="BirthDateBox" runat="server" />
</form>
</body>
</html>
