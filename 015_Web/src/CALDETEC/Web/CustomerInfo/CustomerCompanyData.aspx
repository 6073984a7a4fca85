<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerCompanyData_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerCompanyData" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProjectName" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:TextBox ID="txtWorkArea" runat="server" />
<asp:TextBox ID="txtBusinessLicenseNo" runat="server" />
<asp:TextBox ID="txtRegistedMoney" runat="server" />
<asp:TextBox ID="txtBusinessRange" runat="server" />
<asp:TextBox ID="txtsCompanyRegistedAddress" runat="server" />
<asp:TextBox ID="txtInterestRate" runat="server" />
<asp:TextBox ID="txtCompanyAddr" runat="server" />
<asp:TextBox ID="txtHouseServiceRent" runat="server" />
<asp:TextBox ID="txtAverageArea" runat="server" />
<asp:TextBox ID="txtnEntityTypeID" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:Panel ID="pnlCustomerCompany" runat="server" />
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:TextBox ID="txtRegisteredTime" runat="server" />
<asp:TextBox ID="txtEntityType" runat="server" />
<asp:TextBox ID="txtPersonSize" runat="server" />
<asp:TextBox ID="txtCompanyType" runat="server" />
<asp:TextBox ID="txtCompanyWay" runat="server" />
<asp:TextBox ID="txtHouseServiceType" runat="server" />
<asp:TextBox ID="txtCompanyTurnOver" runat="server" />
<asp:TextBox ID="txtCarCount" runat="server" />
<asp:TextBox ID="txtRegisteredAddress" runat="server" />
<asp:TextBox ID="txtCompanyWorkDistrict" runat="server" />
<asp:TextBox ID="txtnOperatorID" runat="server" />
<asp:TextBox ID="txtIdentityTypeName" runat="server" />
<asp:TextBox ID="txtSaleActor" runat="server" />
</form>
</body>
</html>
