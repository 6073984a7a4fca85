<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Fitment_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Fitment" %>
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
外立面装修 <asp:TextBox ID="txtOutsideFitment" runat="server" />
公共部位装修 <asp:TextBox ID="txtCommonFitment" runat="server" />
室内装修 <asp:TextBox ID="txtInsideFitment" runat="server" />
<asp:Panel ID="pnlFitment" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
