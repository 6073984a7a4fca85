<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_ProjectBase_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_ProjectBase" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtObjectName" runat="server" />
<asp:TextBox ID="txtTelephone" runat="server" />
<asp:DropDownList ID="ddlSaleType" runat="server"><asp:ListItem Value="1">期房</asp:ListItem><asp:ListItem Value="2">现房</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtLocation" runat="server" />
<asp:TextBox ID="txtHouseUse" runat="server" />
<asp:TextBox ID="txtDeveloper" runat="server" />
<asp:TextBox ID="txtPlaner" runat="server" />
<asp:TextBox ID="txtDesigner" runat="server" />
<asp:TextBox ID="txtBuilder" runat="server" />
<asp:TextBox ID="txtSurveillanceCompany" runat="server" />
<asp:TextBox ID="txtHouseManage" runat="server" />
<asp:TextBox ID="txtIndustryCharge" runat="server" />
<asp:TextBox ID="txtInvestigater" runat="server" />
<asp:TextBox ID="txtInvestigateDate" runat="server" />
<asp:TextBox ID="txtCustomerSource" runat="server" />
<asp:TextBox ID="txtSaleAnalyse" runat="server" />
<asp:TextBox ID="txtProjectScore" runat="server" />
<asp:TextBox ID="txtInvestigateResult" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:TextBox ID="txtnObjectID" runat="server" />
<asp:Panel ID="pnlProjectBase" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
</form>
</body>
</html>
