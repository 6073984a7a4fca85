<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Equipment_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Equipment" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
供热方式 <asp:TextBox ID="txtHeatingType" runat="server" />
供冷方式 <asp:TextBox ID="txtCoolType" runat="server" />
生活热水 <asp:TextBox ID="txtHotwater" runat="server" />
直饮水 <asp:TextBox ID="txtDrinkingwater" runat="server" />
电视 <asp:TextBox ID="txtTVType" runat="server" />
通信系统 <asp:TextBox ID="txtCommunicationType" runat="server" />
智能化 <asp:TextBox ID="txtIntelligentize" runat="server" />
其他 <asp:TextBox ID="txtOtherDivice" runat="server" />
<asp:Panel ID="pnlEquipment" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
