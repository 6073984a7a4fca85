<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Fitment_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Fitment" %>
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
<asp:TextBox ID="txtOutsideFitment" runat="server" />
<asp:TextBox ID="txtCommonFitment" runat="server" />
<asp:TextBox ID="txtInsideFitment" runat="server" />
<asp:Panel ID="pnlFitment" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
