<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.EnrollmentDashboard" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<input type="image" id="Image2" runat="server" />
<asp:TextBox ID="SupplementFeeText" runat="server" />
<asp:TextBox ID="SupplementCountText" runat="server" />
<asp:TextBox ID="InterviewFeeText" runat="server" />
<asp:TextBox ID="InterviewCountText" runat="server" />
<asp:TextBox ID="EnrollmentMethodText" runat="server" />
<asp:TextBox ID="ReserveFeeText" runat="server" />
<asp:TextBox ID="ReserveCountText" runat="server" />
<asp:TextBox ID="ReserveFeeTotalText" runat="server" />
<asp:TextBox ID="ReserveCountTotalText" runat="server" />
<asp:TextBox ID="TotalCountText" runat="server" />
<asp:TextBox ID="SupplementRemarkText" runat="server" />
<asp:TextBox ID="TotalQuantityText" runat="server" />
<asp:TextBox ID="RemarkText" runat="server" />
<asp:Button ID="btnGx" runat="server" />
<asp:TextBox ID="TotalFeeText" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="IsInterviewCheckBox" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" />
<asp:DropDownList ID="ExamMethodDropDown" runat="server" />
<asp:LinkButton ID="SubmitReviewButton" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<asp:DropDownList ID="AdmissionTypeDropDown" runat="server" AutoPostBack="true" />
<input type="image" id="Image3" runat="server" />
<asp:RadioButton ID="QualifiedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="UnqualifiedRadio" runat="server" AutoPostBack="true" />
<asp:TextBox ID="ExamNumberText" runat="server" />
</form>
</body>
</html>
