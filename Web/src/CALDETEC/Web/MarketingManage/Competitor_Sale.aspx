<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Sale_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Sale" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
预售证 <asp:TextBox ID="txtCertificateCondition" runat="server" />
现售证 <asp:TextBox ID="txtSalingCondition" runat="server" />
开盘时间与房号 <asp:TextBox ID="txtSaleTime" runat="server" />
最近开盘价格 <asp:TextBox ID="txtSalePrice" runat="server" />
开盘时间 <asp:TextBox ID="txtBeginSaleDate" runat="server" />
开盘价格 <asp:TextBox ID="txtBeginSalePrice" runat="server" />
开盘价格数据来源及价格策略 <asp:TextBox ID="txtBeginSalePolicy" runat="server" />
当前价格 <asp:TextBox ID="txtCurrentSalePrice" runat="server" />
销售进度表 <asp:TextBox ID="txtSaleSchedule" runat="server" />
按揭成数 <asp:TextBox ID="txtMortgageCondition" runat="server" />
优惠 <asp:TextBox ID="txtDiscount" runat="server" />
价格构成 <asp:TextBox ID="txtPriceAnalyse" runat="server" />
<asp:Panel ID="pnlSale" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
