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
客户类型 <asp:DropDownList ID="ddlEntityType" runat="server" AutoPostBack="true" />
业务员 <asp:DropDownList ID="ddlSaleActor" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
汉字拼音 <asp:TextBox ID="txtsNameSpell" runat="server" />
人员规模 <asp:DropDownList ID="ddlPersonSize" runat="server" />
公司类型 <asp:DropDownList ID="ddlCompanyType" runat="server" />
办公面积 <asp:TextBox ID="txtWorkArea" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo" runat="server" />
注册资金 <asp:TextBox ID="txtRegistedMoney" runat="server" />
公司性质 <asp:DropDownList ID="ddlCompanyWay" runat="server" />
经营范围 <asp:TextBox ID="txtBusinessRange" runat="server" />
公司注册地址 <asp:TextBox ID="txtsCompanyRegistedAddress" runat="server" />
年营业额 <asp:DropDownList ID="ddlCompanyTurnOver" runat="server" />
利率 <asp:TextBox ID="txtInterestRate" runat="server" />
汽车数量 <asp:DropDownList ID="ddlCarCount" runat="server" />
公司地址 <asp:TextBox ID="txtCompanyAddr" runat="server" />
物业类型 <asp:DropDownList ID="ddlHouseServiceType" runat="server" />
物业租金 <asp:TextBox ID="txtHouseServiceRent" runat="server" />
人均面积 <asp:TextBox ID="txtAverageArea" runat="server" />
登记时间 <asp:Label ID="lblRegisteredTime" runat="server" />
登记项目 <asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
<asp:TextBox ID="txtnEntityTypeID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:Image ID="Image4" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator" runat="server" />
法人国籍 <asp:DropDownList ID="ddlIncorporatorNational" runat="server" />
法人性别 <asp:RadioButtonList ID="rblIncorporatorSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
法人证件类别 <asp:DropDownList ID="ddlIncorporatorCertificationName" runat="server" />
<asp:Label ID="lblBirthday" runat="server" />
法人证件号码 <asp:TextBox ID="txtIncorporatorCertificationNo" runat="server" />
法人电话 <asp:TextBox ID="txtIncorporatorTel" runat="server" />
<asp:Panel ID="pnlPark_Fitment" runat="server" />
<asp:Image ID="Image1" runat="server" />
第一联系电话 <asp:TextBox ID="txtsFirstTelephone" runat="server" />
移动电话 <asp:TextBox ID="txtsMobile" runat="server" />
家庭电话 <asp:TextBox ID="txtsFamilyTelephone" runat="server" />
电话 <asp:TextBox ID="txtsTelephone" runat="server" />
传真 <asp:TextBox ID="txtsFax" runat="server" />
电子邮件 <asp:TextBox ID="txtsEmail" runat="server" />
地址 <asp:TextBox ID="txtsAddress" runat="server" />
邮编 <asp:TextBox ID="txtsPostalNo" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblRelationFrame" runat="server" />
<asp:Panel ID="pnlRelation" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" AlternateText="选择房源" />
<asp:Label ID="lblIntentFrame" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:TextBox ID="txtSystemRole" style="display:none" runat="server" />
<asp:TextBox ID="txtUserID" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
<asp:Image ID="Imagec1" runat="server" />
主观概率 <asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
机会阶段 <asp:DropDownList ID="ddlPhaseID2" runat="server" />
事件类型 <asp:DropDownList ID="ddlEventType" runat="server" />
事件时间 <asp:TextBox ID="txtdtEventTime" runat="server" />
备注 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:Panel ID="PanelEvent" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvCustomerName" runat="server" ControlToValidate="txtCustomerName" />
<asp:RequiredFieldValidator ID="rfvFirstTelephone" runat="server" ControlToValidate="txtsFirstTelephone" />
出生日期 <asp:TextBox ID="txtBirthday" runat="server" />
<asp:Label ID="lblNote" runat="server" />
<asp:ImageButton ID="ibtSureAdd" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancelAdd" runat="server" AlternateText="返回" />
<asp:Panel ID="pnlNote" runat="server" />
发展阶段 <asp:DropDownList ID="ddlDevelopType" runat="server" />
客户身份 <asp:DropDownList ID="ddlIdentityTypeID" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<script>SetValue(0,'ddlCompanyWay','CompanyWay');SetValue(2,'ddlDevelopType','DevelopTypeID');SetValue(0,'ddlCompanyTurnOver','CompanyTurnOver');SetValue(0,'ddlCarCount','CarCount');SetValue(0,'ddlPersonSize','PersonSize');SetValue(100,'ddlIncorporatorNational','CountryID');SetValue(0,'ddlIncorporatorCertificationName','Certification');SetValue(0,'ddlCompanyType','CompanyType');SetValue(0,'ddlHouseServiceType','HouseServiceType');SetValue(0,'ddlIdentityTypeID','IdentityTypeID');</script>
</form>
</body>
</html>
