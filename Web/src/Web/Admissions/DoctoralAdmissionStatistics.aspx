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
笔试总分 <asp:TextBox ID="DoctoralProfessionalCount" runat="server" />
笔试系数 <asp:TextBox ID="DoctoralAcademicCount" runat="server" />
面试总分 <asp:TextBox ID="MasterProfessionalCount" runat="server" />
面试系数 <asp:TextBox ID="MasterAcademicCount" runat="server" />
折算分数 <asp:TextBox ID="AdmissionScoreBox" runat="server" />
修改口语总分 <asp:TextBox ID="ResearchProfessionalFeeBox" runat="server" />
修改口语系数 <asp:TextBox ID="ResearchAcademicCountBox" runat="server" />
口语总分 <asp:TextBox ID="ResearchProfessionalBox" runat="server" />
口语系数 <asp:TextBox ID="ResearchAcademicBox" runat="server" />
修改听力系数 <asp:TextBox ID="TotalAcademicCountBox" runat="server" />
修改备注 <asp:TextBox ID="RemarkTotalBox" runat="server" />
听力系数 <asp:TextBox ID="TotalAcademicBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TotalProfessionalBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
</form>
</body>
</html>
