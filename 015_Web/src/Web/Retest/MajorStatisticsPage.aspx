<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.MajorStatisticsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="RecommendedTotalBox" runat="server" />
<asp:TextBox ID="RecommendedCountBox" runat="server" />
<asp:TextBox ID="InterviewTotalBox" runat="server" />
<asp:TextBox ID="InterviewCountBox" runat="server" />
<asp:TextBox ID="AdmissionScoreBox" runat="server" />
<asp:TextBox ID="PostgradTotalFinalBox" runat="server" />
<asp:TextBox ID="PostgradCutoffCountBox" runat="server" />
<asp:TextBox ID="PostgradTotalBox" runat="server" />
<asp:TextBox ID="PostgradCutoffBox" runat="server" />
<asp:TextBox ID="TotalCutoffCountBox" runat="server" />
<asp:TextBox ID="RemarkExtraBox" runat="server" />
<asp:TextBox ID="TotalCutoffBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
