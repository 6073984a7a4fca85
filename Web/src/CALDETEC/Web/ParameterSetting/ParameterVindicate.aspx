<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParameterVindicate_aspx" Inherits="CALDETEC.Web.ParameterSetting.ParameterVindicate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lbtCustomerInfo" runat="server" Text="客户" />
<asp:LinkButton ID="lbtHouseResource" runat="server" Text="房源" />
<asp:LinkButton ID="lbtMarketingManage" runat="server" Text="营销" />
<asp:LinkButton ID="lbtFinanceManage" runat="server" Text="财务" />
<asp:LinkButton ID="lbtSaleFlowManage" runat="server" Text="销售流程" />
<asp:LinkButton ID="lbtClubManage" runat="server" Text="俱乐部" />
<asp:LinkButton ID="lbtFitmentManage" runat="server" Text="装修" />
<asp:Label ID="lblFrame" runat="server" />
</form>
</body>
</html>
