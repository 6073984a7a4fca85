<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParameterVindicate_aspx" Inherits="CALDETEC.Web.ParameterSetting.ParameterVindicate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lbtCustomerInfo" runat="server" />
<asp:LinkButton ID="lbtHouseResource" runat="server" />
<asp:LinkButton ID="lbtMarketingManage" runat="server" />
<asp:LinkButton ID="lbtFinanceManage" runat="server" />
<asp:LinkButton ID="lbtSaleFlowManage" runat="server" />
<asp:LinkButton ID="lbtClubManage" runat="server" />
<asp:LinkButton ID="lbtFitmentManage" runat="server" />
<asp:Label ID="lblFrame" runat="server" />
</form>
</body>
</html>
