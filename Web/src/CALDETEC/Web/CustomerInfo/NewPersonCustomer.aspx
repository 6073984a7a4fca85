<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewPersonCustomer_aspx" Inherits="CALDETEC.Web.CustomerInfo.NewPersonCustomer" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
客户类型 <asp:DropDownList ID="ddlEntityType" runat="server" AutoPostBack="true" />
业务员 <asp:DropDownList ID="ddlSaleActor" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
姓名 <asp:TextBox ID="txtCustomerName" runat="server" />
汉字拼音 <asp:TextBox ID="txtsNameSpell" runat="server" />
国籍 <asp:DropDownList ID="ddlNational" runat="server" />
性别 <asp:RadioButtonList ID="rblSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
证件类别 <asp:DropDownList ID="ddlCertificationName" runat="server" />
证件号码 <asp:TextBox ID="txtsCertificateNo" runat="server" />
第二证件类别 <asp:DropDownList ID="ddlCertificationName2" runat="server" />
第二证件号码 <asp:TextBox ID="txtsCertificateNo2" runat="server" />
最高学历 <asp:DropDownList ID="ddlGraduate" runat="server" />
发展阶段 <asp:DropDownList ID="ddlDevelopType" runat="server" />
同龄区间 <asp:DropDownList ID="ddlAgeRange" runat="server" />
登记项目 <asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
身份证 <asp:TextBox ID="txtsIDCard" runat="server" />
登记时间 <asp:Label ID="lblRegisteredTime" runat="server" />
<asp:TextBox ID="txtnEntityTypeID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
预计出生日期 <asp:TextBox ID="txtExpectBirthday" runat="server" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:Image ID="Image1" runat="server" />
第一联系电话 <asp:TextBox ID="txtsFirstTelephone" runat="server" />
移动电话 <asp:TextBox ID="txtsMobile" runat="server" />
家庭电话 <asp:TextBox ID="txtsFamilyTelephone" runat="server" />
办公电话 <asp:TextBox ID="txtsTelephone" runat="server" />
传真 <asp:TextBox ID="txtsFax" runat="server" />
电子邮件 <asp:TextBox ID="txtsEmail" runat="server" />
家庭地址 <asp:TextBox ID="txtsAddress" runat="server" />
邮编 <asp:TextBox ID="txtsPostalNo" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblRelationFrame" runat="server" />
<asp:Panel ID="pnlRelation" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Table ID="tabFamilyStructure" runat="server" />
婚姻状况 <asp:DropDownList ID="ddlMarriage" runat="server" />
家庭汽车数量 <asp:DropDownList ID="ddlCarCount" runat="server" />
房型 <asp:DropDownList ID="ddlHousingType" runat="server" />
房屋类型 <asp:DropDownList ID="ddlHousingKind" runat="server" />
面积区间 <asp:DropDownList ID="ddlHousingArea" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
<asp:Image ID="Image6" runat="server" />
职务 <asp:DropDownList ID="ddlProfession" runat="server" />
职业 <asp:DropDownList ID="ddlHeadShip" runat="server" />
毕业学校 <asp:TextBox ID="txtsGraduatedFrom" runat="server" />
工作单位 <asp:TextBox ID="txtWorkShopName" runat="server" />
<asp:Panel ID="Panel4" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="ibtnSearch" runat="server" AlternateText="选择房源" />
<asp:Label ID="lblIntentFrame" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Image ID="Image7" runat="server" />
客户来源类型 <asp:DropDownList ID="ddlInfoComeType" runat="server" />
接洽媒体 <asp:DropDownList ID="ddlCognizeMedia" runat="server" />
话题概念 <asp:TextBox ID="txtTopicConcept" runat="server" />
反馈表 <asp:TextBox ID="txtFeedBack" runat="server" />
了解媒体 <asp:TextBox ID="txtAttentionMedia" runat="server" />
<asp:Panel ID="Panel5" runat="server" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
出生日期 <asp:TextBox ID="txtBirthday" runat="server" />
<asp:TextBox ID="txtSystemRole" style="display:none" runat="server" />
<asp:TextBox ID="txtUserID" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
居住地址 <uc2:County ID="UCCounty" runat="server" />
籍贯 <uc2:County ID="UCCounty1" runat="server" />
住房区域 <uc2:County ID="UCCounty2" runat="server" />
工作区域 <uc2:County ID="UCCounty3" runat="server" />
<asp:TextBox ID="txtnInfoComeID" style="display:none" runat="server" />
<asp:Image ID="Imagec1" runat="server" />
主观机会率 <asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
机会阶段 <asp:DropDownList ID="ddlPhaseID2" runat="server" />
事件类型 <asp:DropDownList ID="ddlEventType" runat="server" />
事件时间 <asp:TextBox ID="txtdtEventTime" runat="server" />
<asp:RangeValidator ID="rgvEventTime" runat="server" ControlToValidate="txtdtEventTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="事件时间不是有效的日期！" />
<asp:ValidationSummary ID="vdsCustomerEvent" runat="server" />
备注 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:Panel ID="PanelEvent" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvCustomerName" runat="server" ControlToValidate="txtCustomerName" />
<asp:RequiredFieldValidator ID="rfvFirstTelephone" runat="server" ControlToValidate="txtsFirstTelephone" />
家庭房产数量 <asp:DropDownList ID="ddlHousingCount" runat="server" />
家庭月收入 <asp:DropDownList ID="ddlFamilyMonthIncome" runat="server" />
<asp:Label ID="lblNote" runat="server" />
<asp:ImageButton ID="ibtSureAdd" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancelAdd" runat="server" AlternateText="返回" />
<asp:Panel ID="pnlNote" runat="server" />
客户身份 <asp:DropDownList ID="ddlIdentityTypeID" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<script>SetValue(0,'ddlMarriage','MarriageID');SetValue(2,'ddlDevelopType','DevelopTypeID');SetValue(0,'ddlGraduate','Graduate');SetValue(0,'ddlCertificationName2','Certification');SetValue(0,'ddlCertificationName','Certification');SetValue(0,'ddlProfession','CompanyWay');SetValue(0,'ddlHeadShip','HeadShip');SetValue(100,'ddlNational','CountryID');SetValue(0,'ddlAgeRange','AgeRangeID');SetValue(0,'ddlHousingArea','HousingArea');SetValue(0,'ddlHousingKind','HousingKind');SetValue(0,'ddlHousingType','HousingType');SetValue(0,'ddlCarCount','CarCount');SetValue(0,'ddlHousingCount','HousingCount');SetValue(0,'ddlFamilyMonthIncome','FamilyMonthIncomeID');SetValue(0,'ddlIdentityTypeID','IdentityTypeID');loadInfoCome(-1);GetCognizeMedia(-1,'');</script>
</form>
</body>
</html>
