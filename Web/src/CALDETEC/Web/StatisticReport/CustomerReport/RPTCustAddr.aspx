<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTCustAddr_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.RPTCustAddr" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:DataList ID="dltCustAddr" runat="server" />
<asp:DataGrid ID="dgdAddr" runat="server" />
<asp:TextBox ID="txtnCurPageNo" style="display:none" runat="server" />
<asp:LinkButton ID="btnFirst" runat="server" Text="首页" />
<asp:LinkButton ID="btnPrior" runat="server" Text="上一页" />
<asp:LinkButton ID="btnNext" runat="server" Text="下一页" />
<asp:LinkButton ID="lnkPrint" runat="server" Text="打印" />
<asp:LinkButton ID="btnLast" runat="server" Text="末页" />
</form>
</body>
</html>
