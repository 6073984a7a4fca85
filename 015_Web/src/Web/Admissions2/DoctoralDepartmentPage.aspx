<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.DoctoralDepartmentPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:TextBox ID="EnrollmentLeaderBox" runat="server" />
<asp:TextBox ID="AnnualEnrollmentBox" runat="server" />
<asp:TextBox ID="PlanNoteBox" runat="server" />
<asp:TextBox ID="ContactMethodBox" runat="server" />
<input type="image" id="btnexit" runat="server" alt="退出" />
<input type="image" id="btsave" runat="server" alt="保存" />
<asp:TextBox ID="NewPlanCountBox" runat="server" />
<asp:TextBox ID="TutorCountBox" runat="server" />
<asp:TextBox ID="PostalCodeBox" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="PostalCodeBox" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:TextBox ID="GraduateCountBox" runat="server" />
<asp:TextBox ID="AddressBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:TextBox ID="YearlyApplicantBox" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:Label ID="lblSum" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<input type="image" id="Image2" runat="server" alt="查询" />
</form>
</body>
</html>
