<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Extend_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Extend" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
广告 <asp:TextBox ID="txtAdCondition" runat="server" />
售楼处 <asp:TextBox ID="txtSalePlace" runat="server" />
样板间 <asp:TextBox ID="txtTempletCondition" runat="server" />
视觉形象 <asp:TextBox ID="txtVisualCondition" runat="server" />
促销活动 <asp:TextBox ID="txtSalesPromotion" runat="server" />
其他销售情况 <asp:TextBox ID="txtOtherSaleCondition" runat="server" />
<asp:Panel ID="pnlExtend" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
