<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewPersonCustomer_aspx" Inherits="CALDETEC.Web.CustomerInfo.NewPersonCustomer" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:DropDownList ID="ddlEntityType" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlSaleActor" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:DropDownList ID="ddlNational" runat="server" />
<asp:RadioButtonList ID="rblSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList ID="ddlCertificationName" runat="server" />
<asp:TextBox ID="txtsCertificateNo" runat="server" />
<asp:DropDownList ID="ddlCertificationName2" runat="server" />
<asp:TextBox ID="txtsCertificateNo2" runat="server" />
<asp:DropDownList ID="ddlGraduate" runat="server" />
<asp:DropDownList ID="ddlDevelopType" runat="server" />
<asp:DropDownList ID="ddlAgeRange" runat="server" />
<asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
<asp:TextBox ID="txtsIDCard" runat="server" />
<asp:Label ID="lblRegisteredTime" runat="server" />
<asp:TextBox ID="txtnEntityTypeID" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtExpectBirthday" runat="server" />
<asp:Panel ID="pnlContractData" runat="server" />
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
<asp:Image ID="Image4" runat="server" />
<asp:Table ID="tabFamilyStructure" runat="server" />
<asp:DropDownList ID="ddlMarriage" runat="server" />
<asp:DropDownList ID="ddlCarCount" runat="server" />
<asp:DropDownList ID="ddlHousingType" runat="server" />
<asp:DropDownList ID="ddlHousingKind" runat="server" />
<asp:DropDownList ID="ddlHousingArea" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:DropDownList ID="ddlProfession" runat="server" />
<asp:DropDownList ID="ddlHeadShip" runat="server" />
<asp:TextBox ID="txtsGraduatedFrom" runat="server" />
<asp:TextBox ID="txtWorkShopName" runat="server" />
<asp:Panel ID="Panel4" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" AlternateText="选择房源" />
<asp:Label ID="lblIntentFrame" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Image ID="Image7" runat="server" />
<asp:DropDownList ID="ddlInfoComeType" runat="server" />
<asp:DropDownList ID="ddlCognizeMedia" runat="server" />
<asp:TextBox ID="txtTopicConcept" runat="server" />
<asp:TextBox ID="txtFeedBack" runat="server" />
<asp:TextBox ID="txtAttentionMedia" runat="server" />
<asp:Panel ID="Panel5" runat="server" />
<asp:TextBox ID="txtScript" runat="server" />
<asp:TextBox ID="txtBirthday" runat="server" />
<asp:TextBox ID="txtSystemRole" runat="server" />
<asp:TextBox ID="txtUserID" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
<uc2:County ID="UCCounty1" runat="server" />
<uc2:County ID="UCCounty2" runat="server" />
<uc2:County ID="UCCounty3" runat="server" />
<asp:TextBox ID="txtnInfoComeID" runat="server" />
<asp:Image ID="Imagec1" runat="server" />
<asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
<asp:DropDownList ID="ddlPhaseID2" runat="server" />
<asp:DropDownList ID="ddlEventType" runat="server" />
<asp:TextBox ID="txtdtEventTime" runat="server" />
<asp:RangeValidator ID="rgvEventTime" runat="server" ControlToValidate="txtdtEventTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="事件时间不是有效的日期！" />
<asp:ValidationSummary ID="vdsCustomerEvent" runat="server" />
<asp:TextBox ID="txtsDescription" runat="server" />
<asp:Panel ID="PanelEvent" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvCustomerName" runat="server" ControlToValidate="txtCustomerName" />
<asp:RequiredFieldValidator ID="rfvFirstTelephone" runat="server" ControlToValidate="txtsFirstTelephone" />
<asp:DropDownList ID="ddlHousingCount" runat="server" />
<asp:DropDownList ID="ddlFamilyMonthIncome" runat="server" />
<asp:Label ID="lblNote" runat="server" />
<asp:ImageButton ID="ibtSureAdd" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancelAdd" runat="server" AlternateText="返回" />
<asp:Panel ID="pnlNote" runat="server" />
<asp:DropDownList ID="ddlIdentityTypeID" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<script>SetValue(0,'ddlMarriage','MarriageID');SetValue(2,'ddlDevelopType','DevelopTypeID');SetValue(0,'ddlGraduate','Graduate');SetValue(0,'ddlCertificationName2','Certification');SetValue(0,'ddlCertificationName','Certification');SetValue(0,'ddlProfession','CompanyWay');SetValue(0,'ddlHeadShip','HeadShip');SetValue(100,'ddlNational','CountryID');SetValue(0,'ddlAgeRange','AgeRangeID');SetValue(0,'ddlHousingArea','HousingArea');SetValue(0,'ddlHousingKind','HousingKind');SetValue(0,'ddlHousingType','HousingType');SetValue(0,'ddlCarCount','CarCount');SetValue(0,'ddlHousingCount','HousingCount');SetValue(0,'ddlFamilyMonthIncome','FamilyMonthIncomeID');SetValue(0,'ddlIdentityTypeID','IdentityTypeID');loadInfoCome(-1);GetCognizeMedia(-1,'');</script>
</form>
</body>
</html>
