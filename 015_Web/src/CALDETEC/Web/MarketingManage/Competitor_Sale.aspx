<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Sale_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Sale" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtCertificateCondition" runat="server" />
<asp:TextBox ID="txtSalingCondition" runat="server" />
<asp:TextBox ID="txtSaleTime" runat="server" />
<asp:TextBox ID="txtSalePrice" runat="server" />
<asp:TextBox ID="txtBeginSaleDate" runat="server" />
<asp:TextBox ID="txtBeginSalePrice" runat="server" />
<asp:TextBox ID="txtBeginSalePolicy" runat="server" />
<asp:TextBox ID="txtCurrentSalePrice" runat="server" />
<asp:TextBox ID="txtSaleSchedule" runat="server" />
<asp:TextBox ID="txtMortgageCondition" runat="server" />
<asp:TextBox ID="txtDiscount" runat="server" />
<asp:TextBox ID="txtPriceAnalyse" runat="server" />
<asp:Panel ID="pnlSale" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
