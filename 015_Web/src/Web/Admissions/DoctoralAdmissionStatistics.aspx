<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.DoctoralAdmissionStatistics" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="DoctoralProfessionalCount" runat="server" />
<asp:TextBox ID="DoctoralAcademicCount" runat="server" />
<asp:TextBox ID="MasterProfessionalCount" runat="server" />
<asp:TextBox ID="MasterAcademicCount" runat="server" />
<asp:TextBox ID="AdmissionScoreBox" runat="server" />
<asp:TextBox ID="ResearchProfessionalFeeBox" runat="server" />
<asp:TextBox ID="ResearchAcademicCountBox" runat="server" />
<asp:TextBox ID="ResearchProfessionalBox" runat="server" />
<asp:TextBox ID="ResearchAcademicBox" runat="server" />
<asp:TextBox ID="TotalAcademicCountBox" runat="server" />
<asp:TextBox ID="RemarkTotalBox" runat="server" />
<asp:TextBox ID="TotalAcademicBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TotalProfessionalBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" />
</form>
</body>
</html>
