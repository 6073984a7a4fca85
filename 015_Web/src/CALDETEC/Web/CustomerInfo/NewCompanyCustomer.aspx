<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewCompanyCustomer_aspx" Inherits="CALDETEC.Web.CustomerInfo.NewCompanyCustomer" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblEntityTypeID" runat="server" />
<asp:DropDownList ID="ddlEntityType" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlSaleActor" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:DropDownList ID="ddlPersonSize" runat="server" />
<asp:DropDownList ID="ddlCompanyType" runat="server" />
<asp:TextBox ID="txtWorkArea" runat="server" />
<asp:TextBox ID="txtBusinessLicenseNo" runat="server" />
<asp:TextBox ID="txtRegistedMoney" runat="server" />
<asp:DropDownList ID="ddlCompanyWay" runat="server" />
<asp:TextBox ID="txtBusinessRange" runat="server" />
<asp:TextBox ID="txtsCompanyRegistedAddress" runat="server" />
<asp:DropDownList ID="ddlCompanyTurnOver" runat="server" />
<asp:TextBox ID="txtInterestRate" runat="server" />
<asp:DropDownList ID="ddlCarCount" runat="server" />
<asp:TextBox ID="txtCompanyAddr" runat="server" />
<asp:DropDownList ID="ddlHouseServiceType" runat="server" />
<asp:TextBox ID="txtHouseServiceRent" runat="server" />
<asp:TextBox ID="txtAverageArea" runat="server" />
<asp:Label ID="lblRegisteredTime" runat="server" />
<asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
<asp:TextBox ID="txtnEntityTypeID" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:TextBox ID="txtIncorporator" runat="server" />
<asp:DropDownList ID="ddlIncorporatorNational" runat="server" />
<asp:RadioButtonList ID="rblIncorporatorSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList ID="ddlIncorporatorCertificationName" runat="server" />
<asp:Label ID="lblBirthday" runat="server" />
<asp:TextBox ID="txtIncorporatorCertificationNo" runat="server" />
<asp:TextBox ID="txtIncorporatorTel" runat="server" />
<asp:Panel ID="pnlPark_Fitment" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:TextBox ID="txtsFirstTelephone" runat="server" />
<asp:TextBox ID="txtsMobile" runat="server" />
<asp:TextBox ID="txtsFamilyTelephone" runat="server" />
<asp:TextBox ID="txtsTelephone" runat="server" />
<asp:TextBox ID="txtsFax" runat="server" />
<asp:TextBox ID="txtsEmail" runat="server" />
<asp:TextBox ID="txtsAddress" runat="server" />
<asp:TextBox ID="txtsPostalNo" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblRelationFrame" runat="server" />
<asp:Panel ID="pnlRelation" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" AlternateText="选择房源" />
<asp:Label ID="lblIntentFrame" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:TextBox ID="txtSystemRole" runat="server" />
<asp:TextBox ID="txtUserID" runat="server" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtScript" runat="server" />
<asp:Image ID="Imagec1" runat="server" />
<asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
<asp:DropDownList ID="ddlPhaseID2" runat="server" />
<asp:DropDownList ID="ddlEventType" runat="server" />
<asp:TextBox ID="txtdtEventTime" runat="server" />
<asp:TextBox ID="txtsDescription" runat="server" />
<asp:Panel ID="PanelEvent" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvCustomerName" runat="server" ControlToValidate="txtCustomerName" />
<asp:RequiredFieldValidator ID="rfvFirstTelephone" runat="server" ControlToValidate="txtsFirstTelephone" />
<asp:TextBox ID="txtBirthday" runat="server" />
<asp:Label ID="lblNote" runat="server" />
<asp:ImageButton ID="ibtSureAdd" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancelAdd" runat="server" AlternateText="返回" />
<asp:Panel ID="pnlNote" runat="server" />
<asp:DropDownList ID="ddlDevelopType" runat="server" />
<asp:DropDownList ID="ddlIdentityTypeID" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<script>SetValue(0,'ddlCompanyWay','CompanyWay');SetValue(2,'ddlDevelopType','DevelopTypeID');SetValue(0,'ddlCompanyTurnOver','CompanyTurnOver');SetValue(0,'ddlCarCount','CarCount');SetValue(0,'ddlPersonSize','PersonSize');SetValue(100,'ddlIncorporatorNational','CountryID');SetValue(0,'ddlIncorporatorCertificationName','Certification');SetValue(0,'ddlCompanyType','CompanyType');SetValue(0,'ddlHouseServiceType','HouseServiceType');SetValue(0,'ddlIdentityTypeID','IdentityTypeID');</script>
</form>
</body>
</html>
