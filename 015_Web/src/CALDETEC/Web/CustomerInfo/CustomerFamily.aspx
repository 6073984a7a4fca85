<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerFamily_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerFamily" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Panel ID="pnlCustomerFamily" runat="server" />
<div id="Div1" runat="server"></div>
<asp:DropDownList ID="ddlHousingArea" runat="server" />
<asp:DropDownList ID="ddlHousingKind" runat="server" />
<asp:DropDownList ID="ddlHousingType" runat="server" />
<asp:DropDownList ID="ddlCarCount" runat="server" />
<asp:DropDownList ID="ddlMarriage" runat="server" />
<asp:Table ID="tabFamilyStructure" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:Label ID="lblTest" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
<asp:DropDownList ID="ddlFamilyMonthIncome" runat="server" />
<asp:DropDownList ID="ddlHousingCount" runat="server" />
<asp:TextBox ID="txtScript" runat="server" />
</form>
</body>
</html>
