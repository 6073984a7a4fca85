<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Extend_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Extend" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtAdCondition" runat="server" />
<asp:TextBox ID="txtSalePlace" runat="server" />
<asp:TextBox ID="txtTempletCondition" runat="server" />
<asp:TextBox ID="txtVisualCondition" runat="server" />
<asp:TextBox ID="txtSalesPromotion" runat="server" />
<asp:TextBox ID="txtOtherSaleCondition" runat="server" />
<asp:Panel ID="pnlExtend" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
