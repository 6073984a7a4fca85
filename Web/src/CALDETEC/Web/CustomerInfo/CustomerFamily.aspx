<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerFamily_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerFamily" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Panel ID="pnlCustomerFamily" runat="server" />
<div id="Div1" runat="server"></div>
面积区间 <asp:DropDownList ID="ddlHousingArea" runat="server" />
房屋类型 <asp:DropDownList ID="ddlHousingKind" runat="server" />
房型 <asp:DropDownList ID="ddlHousingType" runat="server" />
家庭汽车数量 <asp:DropDownList ID="ddlCarCount" runat="server" />
婚姻状况 <asp:DropDownList ID="ddlMarriage" runat="server" />
<asp:Table ID="tabFamilyStructure" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:Label ID="lblTest" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
家庭月收入 <asp:DropDownList ID="ddlFamilyMonthIncome" runat="server" />
家庭房产数量 <asp:DropDownList ID="ddlHousingCount" runat="server" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
</form>
</body>
</html>
