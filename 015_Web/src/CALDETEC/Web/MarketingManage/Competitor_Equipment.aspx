<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Equipment_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Equipment" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtHeatingType" runat="server" />
<asp:TextBox ID="txtCoolType" runat="server" />
<asp:TextBox ID="txtHotwater" runat="server" />
<asp:TextBox ID="txtDrinkingwater" runat="server" />
<asp:TextBox ID="txtTVType" runat="server" />
<asp:TextBox ID="txtCommunicationType" runat="server" />
<asp:TextBox ID="txtIntelligentize" runat="server" />
<asp:TextBox ID="txtOtherDivice" runat="server" />
<asp:Panel ID="pnlEquipment" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
