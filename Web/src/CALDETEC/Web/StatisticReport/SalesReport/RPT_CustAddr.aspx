<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPT_CustAddr_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.RPTCustAddr" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataList ID="dltCustAddr" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DataGrid ID="dgdAddr" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sPostalNo" /><asp:BoundColumn DataField="sAddress" /></Columns></asp:DataGrid>
<asp:LinkButton ID="btnNext" runat="server" Text="下一页" />
<asp:LinkButton ID="btnLast" runat="server" Text="末页" />
<asp:LinkButton ID="btnPrior" runat="server" Text="上一页" />
<asp:LinkButton ID="btnFirst" runat="server" Text="首页" />
<asp:TextBox ID="txtnCurPageNo" style="display:none" runat="server" />
</form>
</body>
</html>
