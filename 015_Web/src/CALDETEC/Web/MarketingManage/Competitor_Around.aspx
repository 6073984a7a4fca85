<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Around_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Around" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtNatureCondition" runat="server" />
<asp:TextBox ID="txtraffic" runat="server" />
<asp:TextBox ID="txtEducation" runat="server" />
<asp:TextBox ID="txtCommerce" runat="server" />
<asp:Panel ID="pnlAround" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
