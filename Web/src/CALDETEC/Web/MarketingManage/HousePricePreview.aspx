<%@ Page Language="C#" AutoEventWireup="false" ClassName="HousePricePreview_aspx" Inherits="CALDETEC.Web.MarketingManage.HousePricePreview" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCHouseSelect.ascx" TagName="UCHouseSelect" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGo" runat="server" AlternateText="刷新" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnBuildingRegionID" style="display:none" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtnStartType" style="display:none" runat="server" />
<asp:TextBox ID="txtnTempNo" style="display:none" runat="server" />
<asp:Label ID="lblHousePriceTab" runat="server" />
<asp:TextBox ID="txtsFixPricePlan" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPrevious" runat="server" AlternateText="上一步" />
<asp:ImageButton ID="ibtNext" runat="server" AlternateText="下一步" />
<asp:Label ID="lblFixPricePlan" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:DataGrid ID="dgdFixPricePlan" runat="server" />
<div id="Div2" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvFixPricePlan" runat="server" ControlToValidate="txtsFixPricePlan" />
<asp:ValidationSummary ID="vdsFixPricePlan" runat="server" />
<uc1:UCHouseSelect ID="myUCHouseSelect" runat="server" />
</form>
</body>
</html>
