<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTMortagageStat_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.RPTMortagageStat" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdMortagageStat" runat="server" />
<asp:ImageButton ID="ibtOutToExcel" runat="server" AlternateText="导出" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:TextBox ID="txtProject" runat="server" />
<asp:TextBox ID="txtTimeTo" runat="server" />
<asp:TextBox ID="txtTimeFm" runat="server" />
<asp:TextBox ID="txtBuild" runat="server" />
<asp:TextBox ID="txtPeriod" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtRegion" runat="server" />
</form>
</body>
</html>
