<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTMortagageStat_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.RPTMortagageStat" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdMortagageStat" runat="server" />
<asp:ImageButton ID="ibtOutToExcel" runat="server" AlternateText="导出" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
<asp:TextBox ID="txtProject" style="display:none" runat="server" />
<asp:TextBox ID="txtTimeTo" style="display:none" runat="server" />
<asp:TextBox ID="txtTimeFm" style="display:none" runat="server" />
<asp:TextBox ID="txtBuild" style="display:none" runat="server" />
<asp:TextBox ID="txtPeriod" style="display:none" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtRegion" style="display:none" runat="server" />
</form>
</body>
</html>
