<%@ Page Language="C#" AutoEventWireup="false" ClassName="SaleFlowReportMain_aspx" Inherits="CALDETEC.Web.StatisticReport.SaleFlowReport.SaleFlowReportMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="HyperLink2" runat="server" />
<asp:HyperLink ID="HyperLink3" runat="server" />
<asp:HyperLink ID="HyperLink4" runat="server" />
<asp:HyperLink ID="HyperLink5" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:LinkButton ID="LinkButton1" runat="server" Text="第一栏" />
<asp:Image ID="Image3" runat="server" />
<asp:LinkButton ID="LinkButton2" runat="server" Text="第二栏" />
<asp:Image ID="Image4" runat="server" />
<asp:LinkButton ID="LinkButton3" runat="server" Text="第三栏" />
<asp:Panel ID="Panel1" runat="server" />
<asp:HyperLink ID="HyperLink8" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:HyperLink ID="HyperLink12" runat="server" />
<asp:HyperLink ID="HyperLink13" runat="server" />
<asp:HyperLink ID="HyperLink14" runat="server" />
<asp:HyperLink ID="HyperLink15" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
<asp:HyperLink ID="HyperLink7" runat="server" />
<asp:HyperLink ID="HyperLink6" runat="server" />
<asp:HyperLink ID="Hyperlink9" runat="server" />
<asp:HyperLink ID="Hyperlink1" runat="server" />
<asp:Panel ID="Panel4" runat="server" />
</form>
</body>
</html>
