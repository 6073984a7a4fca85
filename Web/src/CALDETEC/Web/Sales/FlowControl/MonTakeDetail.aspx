<%@ Page Language="C#" AutoEventWireup="false" ClassName="MonTakeDetail_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.MonTakeDetail" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblMonth" runat="server" />
<asp:Label ID="lblRate" runat="server" />
<asp:Label ID="lblAmount" runat="server" />
<asp:Label ID="lblTypeName" runat="server" />
<asp:DataGrid ID="dgdDetail" runat="server" />
<asp:Label ID="lblMonthRate" runat="server" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<a id="hylRe" runat="server"></a>
<asp:Label ID="lblYear" runat="server" />
</form>
</body>
</html>
