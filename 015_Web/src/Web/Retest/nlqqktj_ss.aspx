<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions4.AdmissionStatsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="BsTotalScore" runat="server" />
<asp:TextBox ID="BsScoreCount" runat="server" />
<asp:TextBox ID="MsTotalScore" runat="server" />
<asp:TextBox ID="MsScoreCount" runat="server" />
<asp:TextBox ID="EnrollmentScore" runat="server" />
<asp:TextBox ID="ResearchTotalScore" runat="server" />
<asp:TextBox ID="ResearchScoreSum" runat="server" />
<asp:TextBox ID="ResearchScore" runat="server" />
<asp:TextBox ID="ResearchScoreCount" runat="server" />
<asp:TextBox ID="ListeningScoreSum" runat="server" />
<asp:TextBox ID="RemarkTotal" runat="server" />
<asp:TextBox ID="ListeningScoreCount" runat="server" />
<asp:TextBox ID="Remark" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="ListeningTotalScore" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
