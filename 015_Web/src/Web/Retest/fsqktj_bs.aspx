<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.PhdRetestStatsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="PhdTotalScoreBox" runat="server" />
<asp:TextBox ID="PhdCountBox" runat="server" />
<asp:TextBox ID="MasterTotalScoreBox" runat="server" />
<asp:TextBox ID="MasterCountBox" runat="server" />
<asp:TextBox ID="AdmissionTotalBox" runat="server" />
<asp:TextBox ID="ResearchTotalScoreBox" runat="server" />
<asp:TextBox ID="ResearchCountBox" runat="server" />
<asp:TextBox ID="ResearchScoreBox" runat="server" />
<asp:TextBox ID="ResearchNumberBox" runat="server" />
<asp:TextBox ID="TotalCountBox" runat="server" />
<asp:TextBox ID="StandardTotalBox" runat="server" />
<asp:TextBox ID="TotalNumberBox" runat="server" />
<asp:TextBox ID="StandardBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:DropDownList ID="DepartmentList" runat="server" />
</form>
</body>
</html>
